// Stand-in for UniTask's await support for coroutines (IEnumerator.WithCancellation): the enumerator
// runs as a coroutine on a hidden runner MonoBehaviour (kept across scene loads) and the UniTask
// completes when it ends; a cancelled token ends the UniTask cancelled and stops the enumerator.
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public class UniTaskCoroutineRunner : MonoBehaviour
    {
        static UniTaskCoroutineRunner instance;

        static UniTaskCoroutineRunner() { Host.OnReset += () => instance = null; }

        public static UniTaskCoroutineRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("UniTaskCoroutineRunner");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<UniTaskCoroutineRunner>();
                }
                return instance;
            }
        }
    }

    public static class EnumeratorAsyncExtensions
    {
        public static UniTask WithCancellation(this IEnumerator enumerator, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return UniTask.FromCanceled(cancellationToken);
            var source = new UniTaskCompletionSource();
            var reg = cancellationToken.Register(() => source.TrySetCanceled(cancellationToken));
            UniTaskCoroutineRunner.Instance.StartCoroutine(Run(enumerator, source, reg));
            return source.Task;
        }

        static IEnumerator Run(IEnumerator e, UniTaskCompletionSource source, CancellationTokenRegistration reg)
        {
            while (source.Task.Status == UniTaskStatus.Pending)
            {
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { source.TrySetException(ex); break; }
                if (!moved) { source.TrySetResult(); break; }
                yield return e.Current;
            }
            reg.Dispose();
        }
    }
}
