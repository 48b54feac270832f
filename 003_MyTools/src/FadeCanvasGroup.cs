/*
 * Fades a CanvasGroup in or out with DOTween and switches whether it blocks raycasts, so it takes
 * input only once it is fully shown. Every method first kills the current tween with completion,
 * which snaps it to its end state and runs its callbacks before the new change starts.
 */
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// UGUIのCanvasGroupにフェード機能の追加
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class FadeCanvasGroup : MonoBehaviour
{
    [SerializeField] private Ease _easeIn = Ease.InQuad;
    [SerializeField] private Ease _easeOut = Ease.OutQuad;

    [SerializeField] private CanvasGroup _canvasGroup;

    [SerializeField] private bool _ignoreTimeScale;

    private Tween _tween;

    private void Reset()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OffImmediate()
    {
        _tween.Kill(true);
        _canvasGroup.OFF(0);
    }

    public void OnImmediate()
    {
        _tween.Kill(true);
        _canvasGroup.ON(1);
    }

    /// <summary>
    /// Raycasts turn on only in OnComplete. If a later call kills this fade, Kill(true) still
    /// completes it, so blocking is enabled and onComplete runs before the next change is applied.
    /// </summary>
    public void FadingInWithActivation(float duration = 0.2f, float alpha = 1, Action onComplete = null)
    {
        _tween.Kill(true);

        _tween = _canvasGroup
        .DOFade(alpha, duration)
        .SetEase(_easeIn).SetUpdate(_ignoreTimeScale)
        .OnComplete(() => { _canvasGroup.blocksRaycasts = true; onComplete?.Invoke(); });
    }

    public void FadingOutWithInActivation(float duration = 0.2f, float alpha = 0, Action onComplete = null)
    {
        _tween.Kill(true);
        // Input stops at once, before the fade begins. onComplete is attached to OnKill, which
        // fires both when the fade ends on its own and when a later call kills it.
        _canvasGroup.blocksRaycasts = false;

        _tween = _canvasGroup
        .DOFade(alpha, duration)
        .SetEase(_easeOut).SetUpdate(_ignoreTimeScale)
        .OnKill(() => { onComplete?.Invoke(); });
    }
}
