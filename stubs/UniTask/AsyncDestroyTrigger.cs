// Stand-in for UniTask's AsyncDestroyTrigger and GetCancellationTokenOnDestroy: a small component
// whose token is cancelled in OnDestroy, added to the GameObject on first request.
using System.Threading;
using UnityEngine;
using Cysharp.Threading.Tasks.Triggers;

namespace Cysharp.Threading.Tasks.Triggers
{
    public class AsyncDestroyTrigger : MonoBehaviour
    {
        CancellationTokenSource cts;

        public CancellationToken CancellationToken => (cts ??= new CancellationTokenSource()).Token;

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
