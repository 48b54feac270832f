/*
 * Tweens a ProceduralImage's falloff distance toward per-state values from a settings asset. Each
 * tween starts from the distance the image has at that moment.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI.ProceduralImage;
using ReactiveUI;

using ReactiveUIIntergration;

    public class FallOffForButton : BaseForButton<ProceduralImage>, ICustomButtonCompont
    {
        [SerializeField] FallOffSO _setting;
        float _defaultFallOff;
        Tween _tw;

        public void Initialize()
        {
            // The distance in place at Initialize becomes the value OnNormalBack returns to and
            // OnDisableEvent restores.
            _defaultFallOff = _target.FalloffDistance;
        }
        public void OnHighlighted()
        {
            // Killing with completion first jumps the old tween to its end, so the new one starts
            // from there. For example, a press from 2 to 4 cut short starts the next tween at 4.
            _tw.Kill(true);
            _tw = DOVirtual.Float(_target.FalloffDistance, _setting.HighlightFallOff, _setting.Duration, value => _target.FalloffDistance = value);
            _tw.SetEase(_setting.EaseOut);
        }
        public void OnNormalBack()
        {
            _tw.Kill(true);
            _tw = DOVirtual.Float(_target.FalloffDistance, _defaultFallOff, _setting.Duration, value => _target.FalloffDistance = value);
            _tw.SetEase(_setting.EaseIn);
        }
        public void OnPress()
        {
            _tw.Kill(true);
            _tw = DOVirtual.Float(_target.FalloffDistance, _setting.PressedFallOff, _setting.Duration, value => _target.FalloffDistance = value);
            _tw.SetEase(_setting.EaseIn);
        }
        public void OnStateChanged()
        {

        }
        public void OnDisableEvent()
        {
            // The tween is killed without completion so its target value is not applied, then the
            // default distance is set directly.
            _tw.Kill();
            _target.FalloffDistance = _defaultFallOff;
        }
    }
