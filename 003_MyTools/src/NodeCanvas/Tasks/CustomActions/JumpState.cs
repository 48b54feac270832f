/*
 * Makes the FSMOwner agent trigger the state whose name is held in state, which defaults to
 * "Start", then finishes at once; info shows the target state on the node.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.CustomActions
{
    [Category("CustomActions")]
    public class JumpState: ActionTask<FSMOwner>
    {
        protected override string info => "Jump -> [" + state + "]";
        public string state = "Start";
        protected override void OnExecute()
        {
            agent.TriggerState(state);
            EndAction();
        }
    }
}
