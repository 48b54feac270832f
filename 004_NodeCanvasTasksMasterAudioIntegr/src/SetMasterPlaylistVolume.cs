using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio")]
    [Icon("MasterAudio")]
    public class SetMasterPlaylistVolume : ActionTask
    {
        private float original;
        [SliderField(0, 1)]
        public BBParameter<float> volume = 1f;
        [SliderField(0, 1)]
        public BBParameter<float> time = 0.2f;
        protected override string info {
            get { return string.Format("Master Playlist Volume = {0}", volume); }
        }

        /// <summary>
        /// The start level is captured once here, so each frame lerps from it rather than from the
        /// value set on the previous frame.
        /// </summary>
        protected override void OnExecute()
        {
            original = MasterAudio.PlaylistMasterVolume;
        }

        protected override void OnUpdate()
        {
            // For example, going from 1 to 0.4 over 0.2 s gives 0.7 at 0.1 s. Lerp clamps t, so
            // the last frame lands on the target; a time of 0 sets the target at once.
            MasterAudio.PlaylistMasterVolume = Mathf.Lerp(original, volume.value, time.value > 0 ? elapsedTime / time.value : 1f);

            if (elapsedTime >= time.value)
            {
                EndAction();
            }
        }
    }
}
