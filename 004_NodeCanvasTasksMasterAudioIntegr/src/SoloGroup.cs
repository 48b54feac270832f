/*
 * A NodeCanvas action that solos one MasterAudio sound group by its object name and ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Group")]
    [Icon("MasterAudio")]
    public class SoloGroup : ActionTask
    {

        [RequiredField]
        public BBParameter<MasterAudioGroup> soundGroup;
        protected override string info {
            get { return string.Format("Solo Group {0}", soundGroup); }
        }

        protected override void OnExecute()
        {
			// soundGroup is a required field, and its name is read only at execution time.
			MasterAudio.SoloGroup(this.soundGroup.value.name, true);
            EndAction();
        }
    }

}
