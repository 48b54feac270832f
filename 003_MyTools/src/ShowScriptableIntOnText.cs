/*
 * Writes a ScriptableInt to a TextMeshPro label, optionally with thousands separators and a
 * suffix, either at once or as a DOTween counter from the previous value to the new one. An
 * optional IValueChangedEvent on the same object gets BeforeChange and AfterChanged with the
 * value's difference.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using System;
using Cysharp.Threading.Tasks;
using UniRx;

//DOTweenのTween
public class ShowScriptableIntOnText : MonoBehaviour
{
    [SerializeField] ScriptableInt _scriptableInt = null;
    [SerializeField] TextMeshProUGUI _text = null;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] Ease _ease = Ease.InQuad;
    [SerializeField] bool _isGradual = false;
    [SerializeField] bool _isPresetValue = true;
    [SerializeField] bool _addThousandsSeparator = true;
    [SerializeField] string _suffix = "";

    IValueChangedEvent _events;
    Tween _TW = null;

    void Start()
    {
        _events = GetComponent<IValueChangedEvent>();
        Subscribe(_scriptableInt);
    }

    void Subscribe(ISliderAdapter ivalue)
    {
        if (_isPresetValue)
        {
            // Passing 0 as previous makes the preset report the whole current value as the change,
            // and the preset always skips the gradual path.
            UnGradateChange(ivalue.GetValue(), 0);
        }

        ivalue.Adapter.Pairwise().Subscribe(x =>
        {
            Reflesh(x.Current, x.Previous);
        })
        .AddTo(this);

    }

    public void Reflesh(float current, float previous)
    {
        if (_isGradual)
        {
            GradateChange(current, previous);
        }
        else
        {
            UnGradateChange(current, previous);
        }
    }

    void UnGradateChange(float current, float previous)
    {
        _events?.BeforeChange(current - previous);
        _text.text = _addThousandsSeparator ? current.ToStringWithSeparator() + _suffix : $"{current}{_suffix}";
        _events?.AfterChanged(current - previous);
    }

    async void GradateChange(float current, float previous)
    {
        _events?.BeforeChange(current - previous);
        _TW.Kill(true);
        // The counter works on integers, so both ends are rounded, and the separator flag is
        // passed on to its formatting.
        _TW = _text.DOCounter(Mathf.RoundToInt(previous), Mathf.RoundToInt(current), _duration, _addThousandsSeparator)
                    .OnUpdate(() =>
                    {
                        // The counter rewrites the number each frame, and this callback then
                        // appends the suffix to that fresh text.
                        _text.text = _text.text + _suffix;
                    })
                    .SetEase(_ease);
        await _TW.WithCancellation(this.GetCancellationTokenOnDestroy());
        _events?.AfterChanged(current - previous);
    }

}
