// Stand-in for UniTask's DOTween integration: awaiting a tween (await tween / WithCancellation)
// completes when the tween completes or is killed; a cancelled token kills the tween and ends the
// UniTask cancelled. A null or inactive tween completes at once.
using System.Threading;
using DG.Tweening;

namespace Cysharp.Threading.Tasks
{
    public static class DOTweenAsyncExtensions
    {
        public static UniTask.Awaiter GetAwaiter(this Tween tween) => tween.WithCancellation(CancellationToken.None).GetAwaiter();

        public static UniTask WithCancellation(this Tween tween, CancellationToken cancellationToken)
        {
            if (!tween.IsActive()) return UniTask.CompletedTask;
            if (cancellationToken.IsCancellationRequested) { tween.Kill(); return UniTask.FromCanceled(cancellationToken); }
            var source = new UniTaskCompletionSource();
            var reg = cancellationToken.Register(() => { source.TrySetCanceled(cancellationToken); tween.Kill(); });
            tween.AddKillListener(() => { reg.Dispose(); source.TrySetResult(); });
            return source.Task;
        }
    }
}
