/*
 * Two actions that call ResetValue on a shared scriptable and end at once. One works on a
 * ScriptableInt; the generic one accepts any CustomScriptable and also declares a Transform agent.
 * info names the scriptable variable being reset.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.Scriptables
{
    [Category("SO")]
    public class SOReset : ActionTask
    {
        public BBParameter<ScriptableInt> _SO;

        protected override string info => "Reset " + _SO.name;
        protected override void OnExecute()
        {
            _SO.value.ResetValue();
            EndAction();
        }
    }

    [Category("SO")]
    public class SOReset<T> : ActionTask<UnityEngine.Transform>
    {
        public BBParameter<CustomScriptable<T>> _SO;

        protected override string info => "Reset " + _SO.name;
        protected override void OnExecute()
        {
            _SO.value.ResetValue();
            EndAction();
        }
    }
}
