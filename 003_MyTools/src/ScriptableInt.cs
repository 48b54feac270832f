/*
 * Integer shared value asset kept inside a min-max range, with float overloads that round before
 * use. Additions go through CheckOverflow, so a sum past the int range saturates before the clamp
 * instead of wrapping. The explicit ISliderAdapter members widen the value and bounds to float for
 * slider and gauge displays.
 */
using UnityEngine;
using UniRx;
using ParadoxNotion.Serialization;
using MyTools.SaveManager;
using Cysharp.Threading.Tasks;

// Scriptable Object
// ● 推奨できる使い方
// 　○ 基本的には定数と共通で使うことを推測に入れて変数名は定数ぽく
// ●できない使い方（しないべき）
// 　×Scriptable Objectを参照でイベントを登録する
// 　×デシリアライズの初期化時に呼ばれるイベントを登録する
// 　→外から値を変化させること自体は有りだが、同じインスタンスを書き換えるような行為は避ける

[CreateAssetMenu(menuName = "Scriptable/Int")]
public class ScriptableInt : CustomScriptable<int>, ISavable, IPersistSO, ISliderAdapter
{
    [SerializeField] int _maxValue;
    [SerializeField] int _minValue = 0;

    public int GetMaxValue() => _maxValue;
    public int GetMinValue() => _minValue;

    public override void SetValue(int val)
    {
        if (_lock.Value) { return; }
        _runtimeValue.Value = Mathf.Clamp(val, _minValue, _maxValue);
    }

    /// <summary>
    /// Like the int overload, a locked value ignores the write.
    /// </summary>
    public void SetValue(float val)
    {
        if (_lock.Value) { return; }
        // Mathf.RoundToInt rounds halves to the even integer, so 2.5 becomes 2 and 3.5 becomes 4
        // before the clamp.
        _runtimeValue.Value = Mathf.Clamp(Mathf.RoundToInt(val), _minValue, _maxValue);
    }

    public void AddValue(int val)
    {
        if (_lock.Value) { return; }
        // Example: value 7, range 0 to 10, AddValue(-9) gives -2, stored as 0.
        var temp = CheckOverflow(_runtimeValue.Value, val);
        _runtimeValue.Value = Mathf.Clamp(temp, _minValue, _maxValue);
    }

    public void AddValue(float val)
    {
        if (_lock.Value) { return; }
        var temp = CheckOverflow(_runtimeValue.Value, Mathf.RoundToInt(val));
        _runtimeValue.Value = Mathf.Clamp(temp, _minValue, _maxValue);
    }

    /// <summary>
    /// An overflowing sum returns int.MaxValue (int.MinValue below), which the caller's clamp
    /// then cuts to _maxValue (_minValue).
    /// </summary>
    int CheckOverflow(int a, int b)
    {
        try
        {
            var ret = checked(a + b);
            return ret;
        }
        catch (System.OverflowException) // exception
        {
            // Only operands of the same sign can overflow, so the sign of b tells which end was
            // passed.
            return b < 0 ? int.MinValue : int.MaxValue;
        }
    }

    public void SetMax(int value)
    {
        _maxValue = value;
        // Bound changes skip the lock check and re-clamp the stored value right away.
        _runtimeValue.Value = Mathf.Clamp(_runtimeValue.Value, _minValue, _maxValue);
    }

    public void SetMin(int value)
    {
        _minValue = value;
        _runtimeValue.Value = Mathf.Clamp(_runtimeValue.Value, _minValue, _maxValue);
    }

    public override string SaveKeyPrefix => "Int_";

    /// <summary>
    /// Each int emission is converted to float for consumers that read the value as a slider
    /// amount.
    /// </summary>
    System.IObservable<float> ISliderAdapter.Adapter => _runtimeValue.Select(a => a * 1f);

    float ISliderAdapter.GetValue()
    {
        return GetValue();
    }

    float ISliderAdapter.GetMaxValue()
    {
        return GetMaxValue();
    }

    float ISliderAdapter.GetMinValue()
    {
        return GetMinValue();
    }
}
