/*
 * Copies the name that the SkillCommand in the command variable reports into commandName, then
 * finishes in the same frame so later tasks can branch on that string.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class CheckCommand : ActionTask
    {
        public BBParameter<SkillCommand> command;
        public BBParameter<string> commandName;
        protected override void OnExecute()
        {
            commandName.value = command.value.GetName();
            EndAction();
        }
    }

}
