/*
 * Writes the product of two integer blackboard values into a third and finishes at once; for
 * example, ValueA 3 and ValueB 4 store 12 in ValueOut.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.CustomActions

{
    [Category("CustomActions")]
    public class Multipler : ActionTask
    {
        public BBParameter<int> ValueA;
        public BBParameter<int> ValueB;
        public BBParameter<int> ValueOut;

        protected override void OnExecute()
        {
            ValueOut.value = ValueA.value * ValueB.value;
            EndAction();
        }
    }
}
