/*
 * A NodeCanvas action that plays a named clip from a named playlist through MasterAudio and ends
 * at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class PlayPlaylistClip : ActionTask
    {
        [RequiredField]
        public BBParameter<string> playlist;
        [RequiredField]
        public BBParameter<string> clipName;
        protected override string info {
            get { return string.Format("Play Clip {0} in {1}", clipName, playlist); }
        }

        protected override void OnExecute()
        {
			// Both values are plain strings taken from the blackboard, passed with the playlist
			// first and the clip second.
			MasterAudio.TriggerPlaylistClip(playlist.value, clipName.value);
			EndAction();
        }
    }
}
