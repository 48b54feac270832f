/*
 * Boolean shared value asset: writes and flips are dropped while the lock is set, and Adapter
 * exposes the runtime value as an observable for subscribers.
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

[CreateAssetMenu(menuName = "Scriptable/Bool")]
public class ScriptableBool : CustomScriptable<bool>, ISavable, IPersistSO, IScriptableBool

{
    public System.IObservable<bool> Adapter => RuntimeValue;

    public override void SetValue(bool val)
    {
        if (_lock.Value) { return; }
        _runtimeValue.Value = val;
    }

    public void ReverseValue()
    {
        if (IsLocked())
        {
            return;
        }
        // Flips the stored runtime value, so repeated calls alternate between true and false.
        _runtimeValue.Value = !_runtimeValue.Value;
    }

    public override string SaveKeyPrefix => "Bool_";
}
