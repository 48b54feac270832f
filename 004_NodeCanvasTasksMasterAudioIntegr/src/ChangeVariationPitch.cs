/*
 * A NodeCanvas action that sets the pitch of a MasterAudio sound group's variations in one call
 * and ends in the same frame.
 */
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Group")]
    [Icon("MasterAudio")]
    public class ChangeVariationPitch : ActionTask
    {
        [RequiredField]
        public BBParameter<MasterAudioGroup> soundGroup;
        public BBParameter<string> variationName;
        public BBParameter<bool> changeAll = false;
        [SliderField(0, 2)]
        public BBParameter<float> pitch = 1f;

        protected override void OnExecute()
        {
			// The group is identified by its object name, and changeAll, variationName and pitch
			// are all read from the blackboard at this moment.
			MasterAudio.ChangeVariationPitch(soundGroup.value.name, changeAll.value, variationName.value, pitch.value);
            EndAction();
        }

    }
}
