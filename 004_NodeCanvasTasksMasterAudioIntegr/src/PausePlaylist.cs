/*
 * A NodeCanvas action that pauses one playlist controller or every existing one, by name, and ends
 * in the same frame. OnInit requires a controller unless allPlaylists is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class PausePlaylist : ActionTask
    {
        public bool allPlaylists = false;
        public BBParameter<PlaylistController> playlistController;
        protected override string info {
            get {
                return string.Format("Pause Playlist {0}", (allPlaylists ? "All" : playlistController.ToString()));
            }
        }
        protected override string OnInit()
        {
            // The controller is only read when allPlaylists is off, so only that mode needs it.
            if (allPlaylists == false && playlistController.isNull)
            {
                return "Either check all AllPlaylists or specify a playlistController";
            }

            return null;
        }

        protected override void OnExecute()
        {
            if (this.allPlaylists)
            {
                // Covers the controllers that exist when the action runs; with none, nothing is
                // paused.
                foreach (var p in PlaylistController.Instances)
                {
					MasterAudio.PausePlaylist(p.name);
                }
            }
            else
            {
				MasterAudio.PausePlaylist(this.playlistController.value.name);
            }

            EndAction();
        }
    }
}
