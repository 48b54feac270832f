/*
 * Copies the current value of a generic CustomScriptable into a blackboard variable of the same
 * type and ends at once; info shows the output value and the scriptable's variable name.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UniRx;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace NodeCanvas.Tasks.Scriptables
{
    [Category("SO")]
    [Name("SOGetter")]
    public class SOGetter<T> : ActionTask
    {
        protected override string info => $"{ValueOutput.value}={_SO.name}";
        public BBParameter<CustomScriptable<T>> _SO;
        public BBParameter<T> ValueOutput;

        protected override void OnExecute()
        {
            ValueOutput.value = _SO.value.GetValue();
            EndAction();
        }
    }
}
