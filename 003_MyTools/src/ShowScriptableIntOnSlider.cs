/*
 * Mirrors a ScriptableInt on a UI Slider whose range is copied from the asset once at start,
 * moving the handle either at once or by a DOTween tween on each new value.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System;
using UniRx;

//DOTweenのTween
public class ShowScriptableIntOnSlider : MonoBehaviour
{
    [SerializeField] Slider _slider = null;
    [SerializeField] ScriptableInt _scriptableInt = null;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] Ease _ease = Ease.InQuad;
    [SerializeField] bool _isGradual = false;
    [SerializeField] bool _isPresetValue = true;
    Tween _TW = null;

    void Start()
    {
        Subscribe(_scriptableInt);
    }

    void Subscribe(ISliderAdapter ivalue)
    {
        // Whole-number mode keeps the slider on integer steps, matching the integer source.
        _slider.wholeNumbers = true;
        _slider.maxValue = ivalue.GetMaxValue();
        _slider.minValue = ivalue.GetMinValue();
        if (_isPresetValue)
        {
            //初期化
            RefleshValue(ivalue.GetValue(), false);
        }
        //購読
        ivalue.Adapter
                .Subscribe(x => RefleshValue(x, _isGradual)).AddTo(this);
    }

    void RefleshValue(float x, bool isGradual = true)
    {
        if (isGradual)
        {
            // Completing the previous tween first leaves the slider at its last target before it
            // tweens to the new one.
            _TW.Kill(true);
            _TW = _slider.DOValue(x, _duration, false).SetEase(_ease);
        }
        else
        {
            _slider.value = x;
        }
    }

}
