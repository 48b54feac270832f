// Stand-in for Unity's coroutine types: Coroutine (a stack of IEnumerators stepped by the frame
// loop), YieldInstruction, WaitForSeconds (scaled time), WaitForSecondsRealtime, WaitUntil,
// WaitWhile, CustomYieldInstruction and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Coroutine waiter; // a coroutine that yielded this one resumes as soon as this one ends
        bool waiting;
        object wait;
        int waitFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        /// <summary>
        /// Any yielded value not matched here, null included, resumes on the next frame; nothing
        /// here gives WaitForEndOfFrame or WaitForFixedUpdate their own timing.
        /// </summary>
        bool Ready() => wait switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            WaitForSeconds _ => Time.frameCount > waitFrame && Time.timeD >= resumeAt - 1e-6,
            _ => Time.frameCount > waitFrame,
        };

        internal void Tick()
        {
            if (done || Step()) return;
            done = true;
            if (waiter != null && !waiter.done) waiter.Tick();
        }

        // Runs until the next yield; false when the coroutine has finished (or was stopped).
        internal bool Step()
        {
            while (true)
            {
                if (done || owner == null) return false;
                if (waiting)
                {
                    if (!Ready()) return true;
                    waiting = false;
                }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); return false; }
                if (done) return false;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) return false;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator inner) { stack.Push(inner); continue; }
                waiting = true;
                wait = current;
                waitFrame = Time.frameCount;
                if (current is WaitForSeconds w) resumeAt = Time.timeD + w.seconds;
                if (current is Coroutine c) c.waiter = this;
                return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        double until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.unscaledTimeD + waitTime;
                if (Time.unscaledTimeD < until - 1e-6) return true;
                until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>
    /// Only isDone is offered, unlike Unity's AsyncOperation, which also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        internal void Complete() => isDone = true;
    }
}
