/*
 * Turns a DOTween tween into a UniTask that is cancelled when the given GameObject is destroyed.
 */
using DG.Tweening;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using UniRx;
using UnityEngine;

//Dotweenに対する拡張メソッド定義クラス
public static class TweenAsUnitaskExtension
{
    public static UniTask WithCancel(this Tween tween, GameObject obj)
    {
        return tween.WithCancellation(obj.GetCancellationTokenOnDestroy());
    }
}
