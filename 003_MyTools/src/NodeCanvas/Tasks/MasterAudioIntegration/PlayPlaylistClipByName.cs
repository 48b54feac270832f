/*
 * Tells MasterAudio to start the named playlist on the named clip and ends at once; both names are
 * marked as required fields on the node.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;


namespace NodeCanvas.Tasks.MasterAudioIntegration {
	[Category("Third Party/MasterAudio/_")]
    [Icon("MasterAudio")]
	public class PlayPlaylistClipByName : ActionTask {

		[RequiredField]
		public BBParameter<string> playlist;
		[RequiredField]
		public BBParameter<string> clipName;

        protected override string info => $"Play Clip {clipName} in {playlist}";

		protected override void OnExecute() {
			MasterAudio.StartPlaylistOnClip (playlist.value, clipName.value);
			EndAction();

		}
	}
}
