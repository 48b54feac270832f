// Stand-in for UniTask's Addressables support: awaiting an AsyncOperationHandle<T> (GetAwaiter) and
// WithCancellation, built on UniTaskCompletionSource<T>. A failed handle ends the task with its exception.
using System;
using System.Threading;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Cysharp.Threading.Tasks
{
    public static class AddressablesAsyncExtensions
    {
        public static UniTask<T>.Awaiter GetAwaiter<T>(this AsyncOperationHandle<T> handle) =>
            handle.WithCancellation(CancellationToken.None).GetAwaiter();

        public static UniTask<T> WithCancellation<T>(this AsyncOperationHandle<T> handle, CancellationToken cancellationToken)
        {
            var source = new UniTaskCompletionSource<T>();
            if (cancellationToken.IsCancellationRequested)
            {
                source.TrySetCanceled();
                return source.Task;
            }
            var registration = cancellationToken.Register(() => source.TrySetCanceled());
            // A default handle with no operation throws here when Completed is added, whereas
            // UniTask returns such a handle's Result as a finished task.
            handle.Completed += h =>
            {
                registration.Dispose();
                if (h.Status == AsyncOperationStatus.Succeeded) source.TrySetResult(h.Result);
                else source.TrySetException(h.OperationException ?? new Exception("Addressables operation failed"));
            };
            return source.Task;
        }
    }
}
