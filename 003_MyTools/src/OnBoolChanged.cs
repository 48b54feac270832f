/*
 * Mirrors a ScriptableBool into two UnityEvents: each emitted value fires _onTrue or _onFalse.
 * Nothing subscribes if no asset is assigned, and the subscription ends when this object is
 * destroyed.
 */
using UnityEngine;
using UniRx;
using UnityEngine.Events;

public class OnBoolChanged : MonoBehaviour
{
    [SerializeField] UnityEvent _onTrue;
    [SerializeField] UnityEvent _onFalse;
    [SerializeField] ScriptableBool _scriptableBool;

    void Start()
    {
        _scriptableBool?.RuntimeValue.Subscribe(x => {
            if (x) _onTrue.Invoke();
            else _onFalse.Invoke();
        }).AddTo(this);
    }
}
