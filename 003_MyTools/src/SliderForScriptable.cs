/*
 * Binds a Slider two ways to a ScriptableInt. The slider first takes the asset's range and value,
 * and after that each side follows the other.
 */
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

using ReactiveUI; using ReactiveUIIntergration;

public class SliderForScriptable : MonoBehaviour
{
    [SerializeField] private ScriptableInt _so;
    [SerializeField] private Slider _slider;

    private void Start()
    {
        SliderSet(_so);
    }

    protected void SliderSet(ScriptableInt Volume)
    {
        _slider.wholeNumbers = true;

        // The range is set before the value so the value is not clamped to the slider's old range.
        _slider.maxValue = Volume.GetMaxValue();
        _slider.minValue = Volume.GetMinValue();
        _slider.value = Volume.GetValue();

        // Writing back a value the slider already has does not raise its change event, which stops
        // the round trip.
        Volume.RuntimeValue.Subscribe(x => _slider.value = x).AddTo(this);
        _slider.OnValueChangedAsObservable().Subscribe(sliderValue => Volume.SetValue(sliderValue)).AddTo(this);
    }
}
