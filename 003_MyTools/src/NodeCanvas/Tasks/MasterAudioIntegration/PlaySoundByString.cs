/*
 * Plays a MasterAudio sound group with a volume, a delay, an optional fixed pitch and an optional
 * variation. It chooses between a non-positional play, a 3D sound that follows the agent, and a 3D
 * sound placed at the agent, then ends at once. The blackboard values are read into locals first.
 */
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using MyTools.CustomLocalizer;
using DarkTonic.MasterAudio;


namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	[Category("Third Party/MasterAudio/_")]
    [Icon("MasterAudio")]
	public class PlaySoundByString : ActionTask<UnityEngine.Transform> {

		[RequiredField]
		public BBParameter<string> soundGroup;
		public BBParameter<string> variationName;
        [SliderField(0, 1f)]
        public BBParameter<float> volume = 1f;
        [SliderField(0, 10f)]
        public BBParameter<float> delay = 0;
        public BBParameter<bool> useLocation = true;
        public BBParameter<bool> attachSound = false;
        public BBParameter<bool> useFixedPitch = false;
        [SliderField(-3, 3)]
        public BBParameter<float> fixedPitch;

        protected override string info => $"Play {soundGroup},{variationName} Sound";
		protected override void OnExecute()
        {
            var sounds = soundGroup.value;
            var variations = variationName.value;
            var attach = attachSound.value;
            var location = useLocation.value;
            var vol = volume.value;
            var d = delay.value;
            var p = fixedPitch.value;

            // The pitch is passed as a nullable value and is set to null unless useFixedPitch is
            // on, so fixedPitch has no effect while that option is off.
            float? maybeNullPitch = new float?(p);

			if (!useFixedPitch.value) {
				maybeNullPitch = null;
			}

			// An empty variation name becomes null, so an unset field is passed as no variation at
			// all.
			if (string.IsNullOrEmpty(variations)) {
				variations = null;
			}

			// With attach the sound follows the agent; with location alone it plays where the agent is.
			if (!location && !attach) {
				// attach takes priority over useLocation: with attach true the sound follows the
				// agent even when useLocation is false, and only when both flags are false is the
				// play non-positional.
				MasterAudio.PlaySoundAndForget(sounds, vol, maybeNullPitch, d, variations);
			} else if (attach) {
				MasterAudio.PlaySound3DFollowTransformAndForget(sounds, agent, vol, maybeNullPitch, d, variations);
			} else {
				MasterAudio.PlaySound3DAtTransformAndForget(sounds, agent, vol, maybeNullPitch, d, variations);
			}

			EndAction();

		}
	}
}
