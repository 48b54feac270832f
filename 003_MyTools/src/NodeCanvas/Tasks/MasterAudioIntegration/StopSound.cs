/*
 * Stops every playing instance of the sound group named in soundGroup through MasterAudio and ends
 * at once; info shows the group name on the node.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;


namespace NodeCanvas.Tasks.MasterAudioIntegration {
	[Category("Third Party/MasterAudio")]
	[Icon("MasterAudio")]
	public class StopSound : ActionTask {

		public BBParameter<string> soundGroup;

        protected override string info => "Stop Sound " + soundGroup.value;

		protected override void OnExecute() {
			MasterAudio.StopAllOfSound (soundGroup.value);
			EndAction();

		}
	}
}
