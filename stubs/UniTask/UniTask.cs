// Stand-in for Cysharp's UniTask core types (UniTask, UniTask<T>, UniTaskVoid and their async method
// builders). Each task wraps a System.Threading.Tasks.Task; awaiting one resumes through the frame
// loop's SynchronizationContext (UnityEngine.Host.Context), as UniTask resumes on Unity's player loop.
// Exceptions of Forget() and of async UniTaskVoid methods are logged with Debug.LogException
// (OperationCanceledException is ignored), as UniTask's default unobserved-exception handler does.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    public enum UniTaskStatus { Pending, Succeeded, Faulted, Canceled }

    static class FrameLoop
    {
        // Runs k inside the frame loop (posted to Host.Context).
        public static void Post(Action k)
        {
            var ctx = UnityEngine.Host.Context;
            // When Host.Context is set, the await continuation is handed to that context's Post
            // instead of running directly in the completing call, unlike UniTask, whose own
            // sources invoke continuations synchronously when they complete.
            if (ctx == null) k(); else ctx.Post(s => ((Action)s)(), k);
        }

        public static UniTaskStatus StatusOf(Task t) =>
            t == null ? UniTaskStatus.Succeeded : t.IsCanceled ? UniTaskStatus.Canceled
            : t.IsFaulted ? UniTaskStatus.Faulted : t.IsCompleted ? UniTaskStatus.Succeeded : UniTaskStatus.Pending;

        // ContinueWith + ExecuteSynchronously runs at the completing call (an await continuation would be
        // sent to the thread pool, as the loop's SynchronizationContext is not the default one).
        public static void OnCompleted(Task t, Action k) =>
            t.ContinueWith(_ => Post(k), CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);

        public static void CheckDone(Task t)
        {
            if (t != null && !t.IsCompleted)
                throw new InvalidOperationException("UniTask is not completed yet; await it instead of calling GetResult.");
        }

        public static void Report(Exception ex)
        {
            if (ex is AggregateException ag && ag.InnerExceptions.Count == 1) ex = ag.InnerException;
            if (ex is OperationCanceledException) return;
            UnityEngine.Debug.LogException(ex);
        }

        public static void ForgetTask(Task t)
        {
            if (t == null) return;
            t.ContinueWith(x => { if (x.IsFaulted) Report(x.Exception); }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly partial struct UniTask
    {
        internal readonly Task task; // null = already completed

        public UniTask(Task task) { this.task = task; }

        public static UniTask CompletedTask => default;

        /// <summary>
        /// FromCanceled is internal in this stub, unlike UniTask, where UniTask.FromCanceled is
        /// public.
        /// </summary>
        internal static UniTask FromCanceled(CancellationToken token) => new UniTask(Task.FromCanceled(token));

        public UniTaskStatus Status => FrameLoop.StatusOf(task);

        /// <summary>
        /// Every awaiter wraps the same Task, so a stub UniTask can be awaited several times,
        /// whereas UniTask allows the result of an async UniTask method to be awaited only once.
        /// </summary>
        public Awaiter GetAwaiter() => new Awaiter(task);

        public void Forget() => FrameLoop.ForgetTask(task);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Task task;
            public Awaiter(Task task) { this.task = task; }
            public bool IsCompleted => task == null || task.IsCompleted;
            public void GetResult()
            {
                FrameLoop.CheckDone(task);
                task?.GetAwaiter().GetResult();
            }
            public void OnCompleted(Action continuation) => FrameLoop.OnCompleted(task, continuation);
            public void UnsafeOnCompleted(Action continuation) => FrameLoop.OnCompleted(task, continuation);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        internal readonly Task<T> task; // null = completed with default(T)

        public UniTask(Task<T> task) { this.task = task; }

        public UniTaskStatus Status => FrameLoop.StatusOf(task);

        public Awaiter GetAwaiter() => new Awaiter(task);

        public void Forget() => FrameLoop.ForgetTask(task);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Task<T> task;
            public Awaiter(Task<T> task) { this.task = task; }
            public bool IsCompleted => task == null || task.IsCompleted;
            public T GetResult()
            {
                FrameLoop.CheckDone(task);
                return task == null ? default : task.GetAwaiter().GetResult();
            }
            public void OnCompleted(Action continuation) => FrameLoop.OnCompleted(task, continuation);
            public void UnsafeOnCompleted(Action continuation) => FrameLoop.OnCompleted(task, continuation);
        }
    }

    // Fire-and-forget return type: exceptions are logged when they happen.
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        AsyncTaskMethodBuilder inner;
        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { inner = AsyncTaskMethodBuilder.Create() };
        public UniTask Task => new UniTask(inner.Task);
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => inner.Start(ref sm);
        public void SetStateMachine(IAsyncStateMachine sm) => inner.SetStateMachine(sm);
        public void SetResult() => inner.SetResult();
        public void SetException(Exception ex) => inner.SetException(ex);
        public void AwaitOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitOnCompleted(ref a, ref sm);
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitUnsafeOnCompleted(ref a, ref sm);
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        AsyncTaskMethodBuilder<T> inner;
        public static AsyncUniTaskMethodBuilder<T> Create() => new AsyncUniTaskMethodBuilder<T> { inner = AsyncTaskMethodBuilder<T>.Create() };
        public UniTask<T> Task => new UniTask<T>(inner.Task);
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => inner.Start(ref sm);
        public void SetStateMachine(IAsyncStateMachine sm) => inner.SetStateMachine(sm);
        public void SetResult(T result) => inner.SetResult(result);
        public void SetException(Exception ex) => inner.SetException(ex);
        public void AwaitOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitOnCompleted(ref a, ref sm);
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitUnsafeOnCompleted(ref a, ref sm);
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        AsyncTaskMethodBuilder inner;
        public static AsyncUniTaskVoidMethodBuilder Create() => new AsyncUniTaskVoidMethodBuilder { inner = AsyncTaskMethodBuilder.Create() };
        public UniTaskVoid Task => default;
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => inner.Start(ref sm);
        public void SetStateMachine(IAsyncStateMachine sm) => inner.SetStateMachine(sm);
        public void SetResult() => inner.SetResult();
        public void SetException(Exception ex) { FrameLoop.Report(ex); inner.SetResult(); }
        public void AwaitOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitOnCompleted(ref a, ref sm);
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA a, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => inner.AwaitUnsafeOnCompleted(ref a, ref sm);
    }
}
