/*
 * A NodeCanvas action that unsolos one MasterAudio sound group or every runtime group and ends in
 * the same frame. OnInit requires a group unless allGroups is set.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;

namespace NodeCanvas.Tasks.MasterAudioIntegration
{
    [Category("Third Party/MasterAudio/Group")]
    [Icon("MasterAudio")]
    public class UnsoloGroup : ActionTask
    {
        public bool allGroups = false;
        public BBParameter<MasterAudioGroup> soundGroup;
        protected override string info {
            get {
                return string.Format("Unsolo Group {0}", (allGroups ? "All" : soundGroup.ToString()));
            }
        }
        protected override string OnInit()
        {
            // soundGroup is only read when allGroups is off, so that is the one case that needs
            // it.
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
                // Each runtime group name gets its own unsolo call with the same true flag; an
                // empty list does nothing and the action still ends.
                foreach (var g in MasterAudio.RuntimeSoundGroupNames)
                {
					MasterAudio.UnsoloGroup(g, true);
                }
            }
            else
            {
				MasterAudio.UnsoloGroup(this.soundGroup.value.name, true);
            }

            EndAction();
            
        }
    }

}
