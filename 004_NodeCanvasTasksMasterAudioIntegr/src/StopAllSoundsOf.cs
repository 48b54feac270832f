/*
 * A NodeCanvas action that stops every playing sound of one MasterAudio group, or of every runtime
 * group, and ends in the same frame. OnInit requires a group unless allGroups is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Group")]
    [Icon("MasterAudio")]
    public class StopAllSoundsOf : ActionTask
    {
        public bool allGroups = false;
        public BBParameter<MasterAudioGroup> soundGroup;
        protected override string info {
            get {
                return string.Format("Stop Sounds of {0}", (allGroups ? "All Groups" : soundGroup.ToString()));
            }
        }


        protected override string OnInit()
        {
            // soundGroup is only read in single-group mode, so only that mode needs it.
            if (allGroups == false && soundGroup.isNull)
            {
                return "Either check all allGroups or specify a Group";
            }

            return null;
        }


        protected override void OnExecute()
        {
            if (this.allGroups)
            {
                // Each runtime group name gets its own stop call; an empty list stops nothing.
                foreach (var g in MasterAudio.RuntimeSoundGroupNames)
                {
					MasterAudio.StopAllOfSound(g);
                }
            }
            else
            {
				MasterAudio.StopAllOfSound(this.soundGroup.value.name);
            }
            EndAction();
        }
    }

}
