using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UniRx;
using Cysharp.Threading.Tasks;

namespace NodeCanvas.Tasks.Scriptables
{
    /// <summary>
    /// Keeps ValueOut in step with the shared value until the agent is destroyed or the action
    /// runs again.
    /// </summary>
    [Category("SO")]
    [Name("SOReact")]
    public class SOReact<T> : ActionTask<UnityEngine.Transform>
    {
        public BBParameter<CustomScriptable<T>> _SO;
        public BBParameter<T> ValueOut;

        protected override string info => _SO.name + "->" + ValueOut.name;

        System.IDisposable _subscription;

        protected override void OnExecute()
        {
            var token = agent.gameObject.GetCancellationTokenOnDestroy();

            // A new run replaces the previous run's subscription.
            _subscription?.Dispose();
            _subscription = _SO.value.RuntimeValue.Subscribe(x => ValueOut.value = x).AddTo(token);
            EndAction();
        }
    }
}
