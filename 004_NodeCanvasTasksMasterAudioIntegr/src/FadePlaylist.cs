/*
 * A NodeCanvas action that fades one playlist controller or every existing one to a target volume,
 * then keeps running until the fade time has passed. OnInit refuses a setup with neither target,
 * OnExecute issues the fades by controller name, and OnUpdate ends the action once elapsedTime
 * reaches fadeTime.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Playlist")]
    [Icon("MasterAudio")]
    public class FadePlaylist : ActionTask
    {
        [SliderField(0, 1)]
        public BBParameter<float> volume = 1f;
        [SliderField(0, 1)]
        public BBParameter<float> fadeTime = 0.2f;
        public bool allPlaylists = false;
        /// <summary>
        /// Shown only while allPlaylists is off, since the all mode ignores this field.
        /// </summary>
        [ShowIf("allPlaylists", 0)]
        public BBParameter<PlaylistController> playlistController;
        protected override string info {
            get { return string.Format("Fade Playlist {0} to {1}", allPlaylists ? "All" : playlistController.ToString(), volume); }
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
            if (allPlaylists)
            {
                // Instances holds the controllers present at this moment; each is addressed by its
                // object name.
                foreach (var item in PlaylistController.Instances)
                {
					MasterAudio.FadePlaylistToVolume(item.name, volume.value, fadeTime.value);
                }
            }
            else
            {
				MasterAudio.FadePlaylistToVolume(playlistController.value.name, volume.value, fadeTime.value);
            }
        }

        protected override void OnUpdate()
        {
            // With fadeTime 0.2 the action finishes on the first update at or after 0.2 s; the
            // fade itself runs independently.
            if (elapsedTime >= fadeTime.value)
            {
                EndAction();
            }
        }
    }
}
