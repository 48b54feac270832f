/*
 * Fades a button's CanvasGroup to the alpha set for each button state, taking duration, ease,
 * update mode and alphas from a shared settings asset. Each fade is kept in _tw so OnStateChanged
 * can stop it.
 */
using DG.Tweening;
using UnityEngine;
using ReactiveUI;

using ReactiveUIIntergration;

    public class AlphaChangerForButton : BaseForButton<CanvasGroup>, ICustomButtonCompont
    {
        [SerializeField] CanvasAlphaChangerSO _setting;
        float _defaultAlpha;
        Tween _tw = null;
        public void Initialize()
        {
            // Only DefaultAlpha is cached here. The other alphas are read from the settings on
            // every call, so edits to the asset after Initialize still affect them.
            _defaultAlpha = _setting.DefaultAlpha;
        }
        public void OnStateChanged()
        {
            _tw.Kill();
        }
        public void OnNormalBack()
        {
            _tw = _target.DOFade(_defaultAlpha, _setting.Duration).SetEase(_setting.EaseIn)
            .SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnHighlighted()
        {
            _tw = _target.DOFade(_setting.AlphaOnHighLight, _setting.Duration)
            .SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnPress()
        {
            _tw = _target.DOFade(_setting.AlphaOnClick, _setting.Duration)
            .SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnDisableEvent()
        {
            // The disabled alpha is applied at once rather than tweened, and the stored fade is
            // not stopped here.
            _target.alpha = _setting.AlphaDisabled;
        }
    }
