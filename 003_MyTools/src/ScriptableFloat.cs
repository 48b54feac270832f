/*
 * Float shared value asset kept inside a min-max range: every write and addition is clamped unless
 * the lock is set, and Adapter exposes the value as an observable for slider displays.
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

[CreateAssetMenu(menuName = "Scriptable/Float")]
public class ScriptableFloat : CustomScriptable<float>, ISavable, IPersistSO, ISliderAdapter
{
    [SerializeField] float _maxValue;
    [SerializeField] float _minValue = 0;

    public float GetMaxValue() => _maxValue;
    public float GetMinValue() => _minValue;
    public System.IObservable<float> Adapter => RuntimeValue;

    public override void SetValue(float val)
    {
        if (_lock.Value) { return; }
        // With both bounds left at 0, every write clamps to 0, so the max must be set for the
        // value to move.
        _runtimeValue.Value = Mathf.Clamp(val, _minValue, _maxValue);
    }

    public void AddValue(float val)
    {
        if (_lock.Value) { return; }
        var temp = _runtimeValue.Value + val;
        // Example: value 8, range 0 to 10, AddValue(5) gives 13, stored as 10.
        _runtimeValue.Value = Mathf.Clamp(temp, _minValue, _maxValue);
    }

    public void SetMax(float value)
    {
        _maxValue = value;
        // Bound changes skip the lock check and re-clamp the stored value at once, so lowering the
        // max below it pulls it down.
        _runtimeValue.Value = Mathf.Clamp(_runtimeValue.Value, _minValue, _maxValue);
    }

    public void SetMin(float value)
    {
        _minValue = value;
        _runtimeValue.Value = Mathf.Clamp(_runtimeValue.Value, _minValue, _maxValue);
    }

    public override string SaveKeyPrefix => "Float_";
}
