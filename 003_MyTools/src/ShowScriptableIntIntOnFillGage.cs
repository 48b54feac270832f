/*
 * Mirrors a ScriptableInt on an Image's fillAmount. Start finds an optional IValueChangedEvent on
 * the same object and subscribes to the value. Each change maps the value between the cached
 * bounds onto the fill, either at once or by a DOTween tween. The listener gets BeforeChange and
 * AfterChanged with the difference between the new and old values, and AfterChanged waits for the
 * tween to end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using UniRx;
using Cysharp.Threading.Tasks;

public class ShowScriptableIntIntOnFillGage : MonoBehaviour
{
    [SerializeField] Image _fill = null;

    [SerializeField] ScriptableInt _scriptableInt = null;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] Ease _ease = Ease.InQuad;
    [SerializeField] bool _isGradual = false;
    [SerializeField] bool _isPresetValue = true;

    float _max = 100;
    float _min = 0;

    Tween _TW = null;

    IValueChangedEvent _events;

    void Start()
    {
        _events = GetComponent<IValueChangedEvent>();
        Subscribe(_scriptableInt);
    }

    void Subscribe(ISliderAdapter ivalue)
    {
        // The bounds are read once here, so later SetMax or SetMin calls on the asset do not
        // rescale the gauge.
        _max = ivalue.GetMaxValue();
        _min = ivalue.GetMinValue();
        if (_isPresetValue)
        {
            //初期化
            Reflesh(ivalue.GetValue(), 0, false, false);
        }
        //購読
        ivalue.Adapter.Pairwise().Subscribe(x =>
        {
            // Pairwise emits only after two values, and the preset fill above passes no callbacks,
            // so the first events come with the first pair.
            Reflesh(x.Current, x.Previous, _isGradual, true);
        })
        .AddTo(this);

    }

    async UniTaskVoid Reflesh(float current, float previous, bool isGradual, bool enableCallBack)
    {
        if (enableCallBack)
        {
            BeforeEventInvoke(current, previous);
        }
        if (isGradual)
        {
            // Killing with complete set snaps an unfinished fill to its target before the new
            // tween starts from there.
            _TW.Kill(true);
            //0 ~ 1
            var fillAmount = MathUtility.Normalize(current * 1f, _max * 1f, _min * 1f, 1, 0);
            _TW = _fill.DOFillAmount(fillAmount, _duration).SetEase(_ease);
            await _TW.WithCancellation(this.GetCancellationTokenOnDestroy());
            if (enableCallBack)
            {
                AfterEventInvoke(current, previous);
            }
        }
        else
        {
            _fill.fillAmount = MathUtility.Normalize(current * 1f, _max * 1f, _min * 1f, 1, 0);
            if (enableCallBack)
            {
                AfterEventInvoke(current, previous);
            }
        }
    }

    void BeforeEventInvoke(float current, float previous)
    {
        _events?.BeforeChange(current - previous);
    }

    void AfterEventInvoke(float current, float previous)
    {
        _events?.AfterChanged(current - previous);
    }

}
