// Stand-in for UniTask's AsyncDestroyTrigger and GetCancellationTokenOnDestroy: a small component
// whose token is cancelled in OnDestroy (or, if it never woke, when the frame loop sees it destroyed),
// added to the GameObject on first request.
using System.Threading;
using UnityEngine;
using Cysharp.Threading.Tasks.Triggers;

namespace Cysharp.Threading.Tasks.Triggers
{
    public class AsyncDestroyTrigger : MonoBehaviour
    {
        CancellationTokenSource cts;
        bool awake;

        // Unity sends no OnDestroy to a component that never woke (object inactive): poll for that case.
        public CancellationToken CancellationToken
        {
            get
            {
                if (cts != null) return cts.Token;
                cts = new CancellationTokenSource();
                if (!awake) Host.AddTicker(() => { if (this == null) { cts.Cancel(); return false; } return !awake; });
                return cts.Token;
            }
        }

        void Awake() => awake = true;

        void OnDestroy() => (cts ??= new CancellationTokenSource()).Cancel();
    }
}

namespace Cysharp.Threading.Tasks
{
    public static class UniTaskCancellationExtensions
    {
        public static CancellationToken GetCancellationTokenOnDestroy(this GameObject gameObject)
        {
            if (gameObject == null) return new CancellationToken(true);
            var trigger = gameObject.GetComponent<AsyncDestroyTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<AsyncDestroyTrigger>();
            return trigger.CancellationToken;
        }

        public static CancellationToken GetCancellationTokenOnDestroy(this Component component)
            => component == null ? new CancellationToken(true) : component.gameObject.GetCancellationTokenOnDestroy();
    }
}
