/*
 * A NodeCanvas action that starts a playlist, named as a string, on a playlist controller that is
 * also named by string, and ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class StartPlaylistByName : ActionTask
    {
        /// <summary>
        /// A name rather than a reference: the controller and playlist names are passed in that
        /// order.
        /// </summary>
        [RequiredField]
        public BBParameter<string> playlistController;
        [RequiredField]
        public BBParameter<string> playlistName;
        protected override string info {
            get { return string.Format("Start Playlist {0} in {1}", playlistName, playlistController); }
        }

        protected override void OnExecute()
        {
			MasterAudio.StartPlaylist(playlistController.value, playlistName.value);
			EndAction();
        }
    }
}
