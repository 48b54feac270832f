using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    /// <summary>
    /// A NodeCanvas action that unpauses one playlist controller or every existing one, by name,
    /// and ends in the same frame. OnInit requires a controller unless allPlaylists is set.
    /// </summary>
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class UnpausePlaylist : ActionTask
    {
        public bool allPlaylists = false;
        /// <summary>
        /// Shown only while allPlaylists is off, since the all mode ignores this field.
        /// </summary>
        [ShowIf("allPlaylists", 0)]
        public BBParameter<PlaylistController> playlistController;
        protected override string info {
            get {
                return string.Format("Unpause Playlist {0}", (allPlaylists ? "All" : playlistController.ToString()));
            }
        }

        protected override string OnInit()
        {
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
                // Covers the controllers present now, each by its object name; with none, nothing
                // is unpaused.
                foreach (var p in PlaylistController.Instances) MasterAudio.UnpausePlaylist(p.name);
        }
            else
            {
				MasterAudio.UnpausePlaylist(this.playlistController.value.name);
            }
            EndAction();
        }
    }
}
