/*
 * A NodeCanvas action that fires a named MasterAudio custom event from an optional origin
 * Transform and ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{

    [Category("Third Party/MasterAudio")]
    [Icon("MasterAudio")]
    public class FireCustomEvent : ActionTask
    {
        [RequiredField]
        public BBParameter<string> customEventName;
        public BBParameter<UnityEngine.Transform> originObject;

        protected override string info {
            get { return string.Format("Fire {0} Event at {1}", customEventName, originObject); }
        }

        protected override void OnExecute()
        {
			// originObject is not a required field, so whatever it holds, null included, is passed
			// as the origin.
			MasterAudio.FireCustomEvent(customEventName.value, originObject.value, true);
            EndAction();
        }
    }
}
