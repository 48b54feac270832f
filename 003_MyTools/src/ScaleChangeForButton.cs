/*
 * Scales a serialized Transform toward a configured scale when the button is pressed or
 * highlighted, and back to its starting scale otherwise, with settings from a ScriptableObject.
 * Unlike the effects built on BaseForButton, it gets its target only from the inspector field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ReactiveUI;

using ReactiveUIIntergration;

    public class ScaleChangeForButton : MonoBehaviour, ICustomButtonCompont
    {
        [SerializeField] Transform _targetTransform;
        [SerializeField] ScaleChangerSO _setting;
        Vector3 _initialScale;
        Tween _tw = null;

        public void Initialize()
        {
            // The scale is captured once here. OnNormalBack and OnDisableEvent both return to it.
            _initialScale = _targetTransform.localScale;
        }
        public void OnStateChanged()
        {
            _tw.Kill(true);
        }
        public void OnNormalBack()
        {
            _tw = _targetTransform.transform.DOScale(_initialScale, _setting.Duration).SetEase(_setting.EaseOut)
            .SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnPress()
        {
            _tw = _targetTransform.transform.DOScale(_setting.ScaleOnEnd, _setting.Duration)
            .SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnHighlighted()
        {
            // -1 makes DOTween loop forever, and with Yoyo the scale goes out to ScaleOnEnd and
            // back again and again. With 1 the tween runs once and stays at ScaleOnEnd.
            int _loop = _setting.IsLoopOnHighlight ? -1 : 1;
            _tw = _targetTransform.transform.DOScale(_setting.ScaleOnEnd, _setting.Duration)
            .SetLoops(_loop, LoopType.Yoyo).SetEase(_setting.EaseIn).SetUpdate(_setting.IgnoreTimeScale);
        }
        public void OnDisableEvent()
        {
            // The scale is set directly, without touching _tw.
            _targetTransform.transform.localScale = _initialScale;
        }
        public void OnClickEvent()
        {
            
        }
    }
