/*
 * A NodeCanvas action that advances one playlist controller, or every existing one, to its next
 * clip and ends in the same frame. OnInit demands a controller unless allPlaylists is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class PlayNextPlaylistClip : ActionTask
    {
        public bool allPlaylists = false;
        public BBParameter<PlaylistController> playlistController;
        protected override string info {
            get {
                return string.Format("Play Next in {0}", (allPlaylists ? "All Playlists" : playlistController.ToString()));
            }
        }
        protected override string OnInit()
        {
            // Only the single-controller branch reads playlistController, so only it needs a
            // value.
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
                // Each controller in Instances at this moment is advanced once, by its object
                // name; with none, nothing happens.
                foreach (var p in PlaylistController.Instances)
                {
                    MasterAudio.TriggerNextPlaylistClip(p.name);
                }
            }
            else
            {
				MasterAudio.TriggerNextPlaylistClip(this.playlistController.value.name);
            }

            EndAction();
        }
    }
}
