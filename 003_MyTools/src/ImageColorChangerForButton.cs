/*
 * Tweens an Image's colour toward per-state colours from a settings asset, using blendable colour
 * tweens. The latest tween is kept so OnStateChanged can finish it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ReactiveUI;

using ReactiveUIIntergration;

    public class ImageColorChangerForButton : BaseForButton<Image>, ICustomButtonCompont
    {
        [SerializeField] ColorChangerSO _setting;
        /// <summary>
        /// Stored as Color32, so the captured colour is rounded to 8 bits per channel before
        /// OnNormalBack restores it.
        /// </summary>
        Color32 _defaultColor = Color.white;
        Tween _tw;

        public void Initialize()
        {
            _defaultColor = _target.color;
        }
        public void OnStateChanged()
        {
            _tw.Kill(true);
        }
        public void OnPress()
        {
            _tw = _target.DOBlendableColor(_setting.PressedColor, _setting.Duration).SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnHighlighted()
        {
            _tw = _target.DOBlendableColor(_setting.HighlightColor, _setting.Duration).SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnNormalBack()
        {
            _tw = _target.DOBlendableColor(_defaultColor, _setting.Duration).SetEase(_setting.EaseOut).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnDisableEvent()
        {
            // A zero duration makes the disabled colour apply straight away. No ease or update
            // mode is set for this tween.
            _tw = _target.DOBlendableColor(_setting.DisableColor, 0);
        }
    }
