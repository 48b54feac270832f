/*
 * Writes a blackboard value into a generic CustomScriptable through SetValue and ends at once; it
 * is the write counterpart of SOGetter, and info shows the assignment on the node.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UniRx;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace NodeCanvas.Tasks.Scriptables
{
    [Category("SO")]
    [Name("SOSetter")]
    public class SOSetter<T> : ActionTask
    {
        protected override string info => $"{_SO.name}={ValueInput.value}";
        public BBParameter<T> ValueInput;
        public BBParameter<CustomScriptable<T>> _SO;

        protected override void OnExecute()
        {
            _SO.value.SetValue(ValueInput.value);
            EndAction();
        }
    }
}
