// Stand-in for UniTask's UniTaskCompletionSource / UniTaskCompletionSource<T>: a promise completed by
// hand (TrySetResult / TrySetCanceled / TrySetException); awaiting its Task resumes in the frame loop.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    public class UniTaskCompletionSource
    {
        readonly TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
        public UniTask Task => new UniTask(tcs.Task);
        /// <summary>
        /// UniTask runs awaiting continuations inside this call, while this stub routes them
        /// through FrameLoop.Post.
        /// </summary>
        public bool TrySetResult() => tcs.TrySetResult(true);
        public bool TrySetCanceled(CancellationToken cancellationToken = default) => tcs.TrySetCanceled(cancellationToken);
        public bool TrySetException(Exception exception) => tcs.TrySetException(exception);
    }

    public class UniTaskCompletionSource<T>
    {
        readonly TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();
        public UniTask<T> Task => new UniTask<T>(tcs.Task);
        public bool TrySetResult(T result) => tcs.TrySetResult(result);
        public bool TrySetCanceled(CancellationToken cancellationToken = default) => tcs.TrySetCanceled(cancellationToken);
        public bool TrySetException(Exception exception) => tcs.TrySetException(exception);
    }
}
