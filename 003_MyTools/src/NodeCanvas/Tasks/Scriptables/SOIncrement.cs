/*
 * Adds AddValue to a ScriptableInt through its AddValue method and ends at once; a negative amount
 * lowers the value, just as SODecrement does.
 */
using NodeCanvas.Framework;

namespace NodeCanvas.Tasks.Scriptables
{
    [ParadoxNotion.Design.Category("SO")]
    public class SOIncrement : ActionTask
    {
        protected override string info => $"{_SO.name}+{AddValue.value}";
        public BBParameter<ScriptableInt> _SO;
        public BBParameter<int> AddValue;

        protected override void OnExecute()
        {
            _SO.value.AddValue(AddValue.value);
            EndAction();
        }
    }
}
