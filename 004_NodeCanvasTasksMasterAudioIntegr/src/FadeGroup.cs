/*
 * A NodeCanvas action that starts a MasterAudio volume fade on one sound group or on every runtime
 * group, then keeps running until the fade time has passed. OnInit rejects a setup that has
 * neither target, OnExecute starts the fades once, and OnUpdate ends the action by elapsed time
 * alone.
 */
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Group")]
    [Icon("MasterAudio")]
    public class FadeGroup : ActionTask
    {
        [SliderField(0, 1)]
        public BBParameter<float> volume = 1f;

        [SliderField(0, 1)]
        public BBParameter<float> fadeTime = 0.2f;

        public bool allGroups = false;
        public BBParameter<MasterAudioGroup> soundGroup;

        protected override string info {
            get { return string.Format("Fade Group {0} to {1}", allGroups ? "All" : soundGroup.ToString(), volume); }
        }

        protected override string OnInit()
        {
            // Only the single-group mode needs soundGroup; with allGroups on it is never read.
            if (allGroups == false && soundGroup.isNull)
            {
                return "Either check all allGroups or specify a Group";
            }

            return null;
        }

        protected override void OnExecute()
        {
            if (this.allGroups)
            {
                // If no groups exist at runtime the loop does nothing, but the action still waits
                // out fadeTime.
                foreach (var g in MasterAudio.RuntimeSoundGroupNames)
                {
                    MasterAudio.FadeSoundGroupToVolume(g, volume.value, fadeTime.value, null);
                }
            }
            else
            {
                MasterAudio.FadeSoundGroupToVolume(this.soundGroup.value.name, volume.value, fadeTime.value, null);
            }
        }

        protected override void OnUpdate()
        {
            // The action ends on the first update where elapsedTime reaches fadeTime, so with 0.2
            // it runs about 0.2 s; a fadeTime of 0 ends it on the first update.
            if (elapsedTime >= fadeTime.value)
            {
                EndAction();
            }
        }
    }

}
