// Stand-in for UniTask's async pointer triggers (GetAsyncPointerEnterTrigger / GetAsyncPointerExitTrigger,
// OnPointerEnterAsync / OnPointerExitAsync): components implementing the EventSystems pointer handlers,
// so ExecuteEvents reaches them; each awaiting call completes on the next event (cancelled when the
// token is cancelled or the object is destroyed).
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Cysharp.Threading.Tasks.Triggers
{
    public abstract class AsyncPointerTriggerBase : MonoBehaviour
    {
        List<UniTaskCompletionSource<PointerEventData>> waiting = new List<UniTaskCompletionSource<PointerEventData>>();

        protected UniTask<PointerEventData> Next(CancellationToken token)
        {
            var source = new UniTaskCompletionSource<PointerEventData>();
            if (token.IsCancellationRequested) { source.TrySetCanceled(token); return source.Task; }
            if (token.CanBeCanceled) token.Register(() => source.TrySetCanceled(token));
            waiting.Add(source);
            return source.Task;
        }

        protected void Raise(PointerEventData eventData)
        {
            var now = waiting;
            waiting = new List<UniTaskCompletionSource<PointerEventData>>();
            foreach (var s in now) s.TrySetResult(eventData);
        }

        void OnDestroy()
        {
            foreach (var s in waiting) s.TrySetCanceled();
            waiting.Clear();
        }
    }

    /// <summary>
    /// Only the token-taking wait exists here, whereas UniTask's pointer triggers also have an
    /// overload with no token.
    /// </summary>
    public class AsyncPointerEnterTrigger : AsyncPointerTriggerBase, IPointerEnterHandler
    {
        public void OnPointerEnter(PointerEventData eventData) => Raise(eventData);
        public UniTask<PointerEventData> OnPointerEnterAsync(CancellationToken cancellationToken) => Next(cancellationToken);
    }

    public class AsyncPointerExitTrigger : AsyncPointerTriggerBase, IPointerExitHandler
    {
        public void OnPointerExit(PointerEventData eventData) => Raise(eventData);
        public UniTask<PointerEventData> OnPointerExitAsync(CancellationToken cancellationToken) => Next(cancellationToken);
    }

    public static class AsyncTriggerExtensions
    {
        /// <summary>
        /// Only GameObject overloads exist in this stub, whereas UniTask also offers
        /// GetAsyncPointerEnterTrigger and GetAsyncPointerExitTrigger on Component.
        /// </summary>
        public static AsyncPointerEnterTrigger GetAsyncPointerEnterTrigger(this GameObject gameObject) => GetOrAdd<AsyncPointerEnterTrigger>(gameObject);
        public static AsyncPointerExitTrigger GetAsyncPointerExitTrigger(this GameObject gameObject) => GetOrAdd<AsyncPointerExitTrigger>(gameObject);

        static T GetOrAdd<T>(GameObject gameObject) where T : Component
        {
            var t = gameObject.GetComponent<T>();
            if (t == null) t = gameObject.AddComponent<T>();
            return t;
        }
    }
}
