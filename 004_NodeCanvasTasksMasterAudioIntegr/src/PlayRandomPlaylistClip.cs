/*
 * A NodeCanvas action that starts a random clip on one playlist controller or on every existing
 * one, and ends in the same frame. OnInit requires a controller unless allPlaylists is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class PlayRandomPlaylistClip : ActionTask
    {
        public bool allPlaylists = false;
        public BBParameter<PlaylistController> playlistController;
        protected override string info {
            get {
                return string.Format("PlayRandom in {0}", (allPlaylists ? "All Playlists" : playlistController.ToString()));
            }
        }
        protected override string OnInit()
        {
            // Only the single-controller path reads playlistController, so only it needs a value.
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
                // Each controller present now gets its own random pick by its object name; with
                // none, nothing plays.
                foreach (var p in PlaylistController.Instances)
                {
					MasterAudio.TriggerRandomPlaylistClip(p.name);
                }
            }
            else
            {
				MasterAudio.TriggerRandomPlaylistClip(this.playlistController.value.name);
            }

            EndAction();
        }

    }
}
