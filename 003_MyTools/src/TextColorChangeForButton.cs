/*
 * Tweens a TextMeshPro text's colour toward per-state colours from a settings asset, like the
 * image version. It sets no ease and tweens the disabled colour over the full duration.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using ReactiveUI;

using ReactiveUIIntergration;

    public class TextColorChangeForButton : BaseForButton<TextMeshProUGUI>, ICustomButtonCompont
    {
        [SerializeField] ColorChangerSO _setting;
        Color _defaultColor = Color.white;
        Tween _tw;

        public void Initialize()
        {
            // The text's colour at Initialize is the colour OnNormalBack fades back to.
            _defaultColor = _target.color;
        }        
        public void OnStateChanged()
        {
            // Completing the old tween puts its end colour in place before the next state's tween
            // blends from it.
            _tw.Kill(true);
        }
        public void OnNormalBack()
        {
            _tw = _target.DOBlendableColor(_defaultColor, _setting.Duration).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnPress()
        {
            _tw = _target.DOBlendableColor(_setting.PressedColor, _setting.Duration).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnHighlighted()
        {
            _tw = _target.DOBlendableColor(_setting.HighlightColor, _setting.Duration).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnDisableEvent()
        {
            _tw = _target.DOBlendableColor(_setting.DisableColor, _setting.Duration).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnClickEvent()
        {
            
        }
    }
