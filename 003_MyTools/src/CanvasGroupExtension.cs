/*
 * Shows, hides and fades CanvasGroups, switching blocksRaycasts along with visibility. All groups
 * share one static tween. Starting any fade first kills the previous tween with completion, which
 * runs its callbacks.
 */
using DG.Tweening;
using System;
using UnityEngine;

public static class CanvasGroupExtension
{
    static Tween _tween;
    public static void OFF(this CanvasGroup self, float alpha = 0.0f)
    {
        self.alpha = alpha;
        self.blocksRaycasts = false;
    }

    public static void ON(this CanvasGroup self, float alpha = 1.0f)
    {
        self.alpha = alpha;
        self.blocksRaycasts = true;
    }

    /// <summary>
    /// Raycasts are enabled only once the fade reaches full alpha.
    /// </summary>
    public static Tween FadingInWithActivation(this CanvasGroup self, float duration = 0.2f, Action onComplete = null, Ease easeOut = Ease.InQuad, bool ignoreTimeScale = false)
    {
        _tween.Kill(true);
        _tween = self.DOFade(1, duration).SetEase(easeOut).SetUpdate(ignoreTimeScale);
        _tween.OnComplete(
        () =>
        {
            self.blocksRaycasts = true;
            onComplete?.Invoke();
        });
        return _tween;
    }

    /// <summary>
    /// Input is blocked at once. The callback is attached to OnKill, so it also runs when a later
    /// fade kills this one early.
    /// </summary>
    public static Tween FadingOutWithInActivation(this CanvasGroup self, float duration = 0.2f, Action onComplete = null, Ease easeOut = Ease.OutQuad, bool ignoreTimeScale = false)
    {
        _tween.Kill(true);
        self.blocksRaycasts = false;
        _tween = self.DOFade(0, duration).SetEase(easeOut).SetUpdate(ignoreTimeScale);
        _tween.OnKill(
        () =>
        {
            onComplete?.Invoke();
        });
        return _tween;
    }
}
