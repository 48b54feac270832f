// Stand-in for Unity's UnityEngine.ResourceManagement: AsyncOperationHandle<T> (Status, Result, IsDone,
// OperationException, Completed, WaitForCompletion) over an operation that does its work when the frame
// loop reaches it (a Host ticker) or at once on WaitForCompletion; and SceneInstance (the loaded Scene).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public class AsyncOperationBase<TObject>
    {
        readonly Func<TObject> _work;
        Action<AsyncOperationHandle<TObject>> _completed;

        public TObject Result;
        public AsyncOperationStatus Status;
        public Exception OperationException;
        public bool IsDone => Status != AsyncOperationStatus.None;

        public AsyncOperationBase(Func<TObject> work)
        {
            _work = work;
            Host.AddTicker(() => { Complete(); return false; });
        }

        public void Complete()
        {
            if (IsDone) return;
            try { Result = _work(); Status = AsyncOperationStatus.Succeeded; }
            catch (Exception e) { OperationException = e; Status = AsyncOperationStatus.Failed; Debug.LogError($"{e.GetType().Name}: {e.Message}"); }
            var done = _completed;
            _completed = null;
            done?.Invoke(new AsyncOperationHandle<TObject>(this));
        }

        // As in Addressables, a handler added after completion is called at once.
        public void AddCompleted(Action<AsyncOperationHandle<TObject>> handler)
        {
            if (IsDone) handler?.Invoke(new AsyncOperationHandle<TObject>(this));
            else _completed += handler;
        }

        public void RemoveCompleted(Action<AsyncOperationHandle<TObject>> handler) => _completed -= handler;
    }

    public struct AsyncOperationHandle<TObject>
    {
        readonly AsyncOperationBase<TObject> _op;
        public AsyncOperationHandle(AsyncOperationBase<TObject> op) { _op = op; }

        /// <summary>
        /// For a handle with no operation, Result gives default and Status gives None in this stub,
        /// whereas Addressables throws for an invalid handle.
        /// </summary>
        public TObject Result => _op != null ? _op.Result : default;
        public AsyncOperationStatus Status => _op?.Status ?? AsyncOperationStatus.None;
        public bool IsDone => _op != null && _op.IsDone;
        public Exception OperationException => _op?.OperationException;

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => (_op ?? throw new InvalidOperationException("Invalid handle")).AddCompleted(value);
            remove => _op?.RemoveCompleted(value);
        }

        public TObject WaitForCompletion()
        {
            _op?.Complete();
            return Result;
        }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        public Scene Scene { get; set; }
    }
}
