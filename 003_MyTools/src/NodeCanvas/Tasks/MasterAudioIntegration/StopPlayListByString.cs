/*
 * Stops MasterAudio playlists, either those of every PlaylistController instance or the one named
 * by playlistController, then ends at once. When neither option is set, OnInit returns an error
 * string instead of null.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;


namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/_")]
    [Icon("MasterAudio")]
    public class StopPlaylistByString : ActionTask
    {

        public bool allPlaylists;
        public BBParameter<string> playlistController;

        protected override string info
        {
            // info shows "All" when allPlaylists is set, and the playlistController parameter
            // otherwise.
            get { return string.Format("Stop Playlist {0}", allPlaylists ? "All" : this.playlistController); }
        }

        protected override string OnInit()
        {
            // isNull is true when the parameter holds no value, so a task with allPlaylists
            // unchecked and no name fails initialization.
            if (!allPlaylists && playlistController.isNull)
            {
                return "Either check all AllPlaylists or specify a playlistController";
            }

            return null;
        }

        protected override void OnExecute()
        {
            if (this.allPlaylists)
            {
                foreach (var pl in PlaylistController.Instances)
                {
                    // The name of each controller's GameObject is passed to StopPlaylist.
                    MasterAudio.StopPlaylist(pl.name);
                }
            }
            else
            {
                MasterAudio.StopPlaylist(playlistController.value);
            }
            EndAction();

        }

    }
}
