/*
 * Lowers a ScriptableInt by passing the negated Value to AddValue, then ends at once; for example,
 * Value 3 calls AddValue(-3).
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.Scriptables
{
    [Category("SO")]
    public class SODecrement : ActionTask
    {
        public BBParameter<ScriptableInt> _SO;
        public BBParameter<int> Value;
        protected override string info => $"{_SO.name}-{Value.value}";

        protected override void OnExecute()
        {
            _SO.value.AddValue(-Value.value);
            EndAction();
        }
    }
}
