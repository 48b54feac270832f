// Stand-in for UniTask's factory waits (UniTask.Delay, UniTask.WaitUntil, UniTask.WhenAll) and
// PlayerLoopTiming. Waits are checked once per frame at the frame loop's ticker step
// (UnityEngine.Host.AddTicker), never in real time; a cancelled token ends the wait cancelled.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming { Update }

    public readonly partial struct UniTask
    {
        // Counts Time.deltaTime (or unscaledDeltaTime when ignoreTimeScale) from the frame after the call.
        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false,
            PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            float seconds = (float)delayTimeSpan.TotalSeconds;
            int startFrame = Host.FrameCount;
            float elapsed = 0f;
            return PollEachFrame(() =>
            {
                if (Host.FrameCount == startFrame) return false;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                return elapsed >= seconds;
            }, cancellationToken);
        }

        // The predicate is first checked at the next ticker step, then once every frame.
        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update,
            CancellationToken cancellationToken = default)
            => PollEachFrame(predicate, cancellationToken);

        public static UniTask<T[]> WhenAll<T>(params UniTask<T>[] tasks)
            => new UniTask<T[]>(Task.WhenAll(tasks.Select(t => t.task ?? Task.FromResult(default(T)))));

        static UniTask PollEachFrame(Func<bool> done, CancellationToken token)
        {
            if (token.IsCancellationRequested) return FromCanceled(token);
            var source = new UniTaskCompletionSource();
            var reg = token.Register(() => source.TrySetCanceled(token));
            Host.AddTicker(() =>
            {
                if (source.Task.Status != UniTaskStatus.Pending) return false;
                try
                {
                    if (!done()) return true;
                    source.TrySetResult();
                }
                catch (Exception ex) { source.TrySetException(ex); }
                reg.Dispose();
                return false;
            });
            return source.Task;
        }
    }
}
