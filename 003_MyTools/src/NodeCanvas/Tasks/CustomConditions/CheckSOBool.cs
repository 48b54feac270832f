/*
 * A condition that passes when the ScriptableBool's current value equals flag, so setting flag to
 * false checks for a false value; info shows both on the node.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.CustomConditions
{
    [Category("SO")]
    public class CheckSOBool : ConditionTask<Transform>
    {
        public BBParameter<ScriptableBool> SO;
        public bool flag;

        protected override string info => $"{SO} {flag}";

        protected override bool OnCheck()
        {
            return SO.value.GetValue() == flag;
        }
    }
}
