/*
 * Drives an Image fill from an ISliderAdapter value, scaled by MathUtility.Normalize against the
 * adapter's minimum and a serialized maximum. Start subscribes to the assigned ScriptableInt only
 * when manual is set. Changes arrive as current/previous pairs from Pairwise, so the first
 * emission alone triggers no update. An optional IValueChangedEvent on the same object receives
 * the difference before and after each fill change.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ShowEXPGage : MonoBehaviour
{
    [SerializeField] Image _fill;
    [SerializeField] ScriptableInt _scriptableInt ;
    [SerializeField] float _duration = 0.2f;
    [SerializeField] Ease _ease = Ease.InQuad;
    [SerializeField] bool _isGradual;
    [SerializeField] bool _isPresetValue = true;
    [SerializeField] float _max = 100f;
    [SerializeField] bool manual;
    
    float _min;
    Tween _TW ;
    IValueChangedEvent _events;

    void Start()
    {
        _events = GetComponent<IValueChangedEvent>();

        if(manual)
        {
            Subscribe(_scriptableInt);
        }

    }

    void Subscribe(ISliderAdapter ivalue)
    {
        _min = ivalue.GetMinValue();

        if (_isPresetValue)
        {
            // The preset draw uses previous 0 and no tween, and skips both callbacks.
            Reflesh(ivalue.GetValue(), 0f, false,false);
        }

        ivalue.Adapter
            .Pairwise()
            .Subscribe(x => Reflesh(x.Current, x.Previous, _isGradual))
            .AddTo(this);
    }

    async UniTaskVoid Reflesh(float current, float previous, bool isGradual,bool enableCallBack = true)
    {
        if(enableCallBack) BeforeEventInvoke(current , previous);
        
        if (isGradual)
        {
            // Kill(true) completes the running tween at its end value before a new one starts, so
            // rapid changes do not stack tweens.
            _TW.Kill(true);
            float result = MathUtility.Normalize(current * 1f, _max * 1f, _min * 1f, 1f, 0f);
            _TW = _fill.DOFillAmount(result, _duration).SetEase(_ease);
            // If this object is destroyed before the tween ends, the token cancels and
            // AfterChanged does not fire.
            await _TW.WithCancellation(this.GetCancellationTokenOnDestroy());
            if(enableCallBack) AfterEventInvoke(current , previous);
        }
        else
        {
            _fill.fillAmount = MathUtility.Normalize(current * 1f, _max * 1f, _min * 1f, 1f, 0f);
            if(enableCallBack) AfterEventInvoke(current , previous);
        }

    }

    void BeforeEventInvoke(float current, float previous)
    {
        // Listeners get the delta, e.g. current 30 after previous 20 gives 10.
        _events?.BeforeChange(current - previous);
    }

    void AfterEventInvoke(float current, float previous)
    {
        _events?.AfterChanged(current - previous);
    }
}
