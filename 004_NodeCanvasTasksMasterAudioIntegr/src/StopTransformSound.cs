/*
 * A NodeCanvas action that stops sounds played on the agent's own Transform, either for every
 * group or for one chosen group, and ends in the same frame. OnInit requires a group unless
 * allGroups is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio")]
    [Icon("MasterAudio")]
    public class StopTransformSound : ActionTask<UnityEngine.Transform>
    {
        public bool allGroups = false;
        public BBParameter<MasterAudioGroup> soundGroup;
        protected override string info {
            get {
                return string.Format("Stop Transform Sound {0}", (allGroups ? "All" : soundGroup.ToString()));
            }
        }
        protected override string OnInit()
        {
            if (allGroups == false && soundGroup.isNull)
            {
                return "Either check all allGroups or specify a Group Name";
            }

            return null;
        }

        protected override void OnExecute()
        {
            if (this.allGroups)
            {
				// The all mode stops every group's sounds on the agent and never reads soundGroup.
				MasterAudio.StopAllSoundsOfTransform(agent);
            }
            else
            {
				// Only this group's sounds on this agent stop; the same group playing on other
				// Transforms is untouched.
				MasterAudio.StopSoundGroupOfTransform(this.agent, this.soundGroup.value.name);
            }

            EndAction();
        }
    }
}
