/*
 * A NodeCanvas action that plays a sound from a MasterAudio group through one of three
 * fire-and-forget calls, using the agent's Transform for position when asked. OnExecute reads
 * every blackboard value once, turns the optional pitch and variation into nullable arguments,
 * picks the call from the attachSound and useLocation flags, and ends the action in the same frame
 * without waiting for the sound.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;


namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio")]
    [Icon("MasterAudio")]
    public class PlaySound : ActionTask<UnityEngine.Transform>
    {
        [RequiredField]
        public BBParameter<MasterAudioGroup> soundGroup;
        /// <summary>
        /// Optional; left null or empty, it is passed on as null.
        /// </summary>
        public BBParameter<string> variationName;

        [SliderField(0, 1)]
        public BBParameter<float> volume = 1f;
        [SliderField(0, 10)]
        public BBParameter<float> delay = 0f;
        /// <summary>
        /// Ignored unless useFixedPitch is true.
        /// </summary>
        [SliderField(-3, 3)]
        public BBParameter<float> fixedPitch;

        public BBParameter<bool> useLocation = true;
        public BBParameter<bool> attachSound = false;

        
        public BBParameter<bool> useFixedPitch = false;

        protected override string info {
            get { return string.Format("Play {0},{1} Sound", soundGroup, variationName); }
        }

        protected override void OnExecute()
        {
            // The group's object name is the key handed to MasterAudio; soundGroup is a required
            // field.
            string soundName = soundGroup.value.name;
            string variation = this.variationName.value;

            bool useTransform = this.attachSound.value;
            bool useLoc = this.useLocation.value;
            float newVolume = this.volume.value;
            float time = this.delay.value;

            // pitch stays null unless useFixedPitch is on, so by default the fixedPitch slider has
            // no effect.
            float? pitch = null;
            if (useFixedPitch.value)
            {
                pitch = fixedPitch.value;
            }


            // Null and empty variation names both become null, so the two cases reach MasterAudio
            // identically.
            if (string.IsNullOrEmpty(variation))
            {
                variation = null;
            }

            // The position-less call is used only when both flags are off. attachSound makes the
            // sound follow the agent; useLocation alone plays it where the agent is.
            if (!useLoc && !useTransform)
            {
                MasterAudio.PlaySoundAndForget(soundName,
                                        newVolume,
                                        pitch,
                                        time,
                                        variation);
            }
            else if (useTransform)
            {
                // Chosen whenever attachSound is on, even if useLocation is also on.
                MasterAudio.PlaySound3DFollowTransformAndForget(soundName,
                                                     agent,
                                                     newVolume,
                                                     pitch,
                                                     time,
                                                     variation);
            }
            else
            {
                MasterAudio.PlaySound3DAtTransformAndForget(soundName,
                                                     agent,
                                                     newVolume,
                                                     pitch,
                                                     time,
                                                     variation);
            }
            // The action ends as soon as the play request is made, even with a non-zero delay.
            EndAction();
        }
    }
}
