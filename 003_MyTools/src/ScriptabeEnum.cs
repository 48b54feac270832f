/*
 * Enum-valued ScriptableObject holding a reactive current value and a serialized initial value. It
 * resets to the initial value after each deserialization and joins ScriptablePersistanceList on
 * enable when isPersist is set. Unlike CustomScriptable, it has no lock and no save key, and
 * SetValue always assigns.
 */
using MyTools.SaveManager;
using System;
using UniRx;
using UnityEngine;

public class ScriptabeEnum<T> : ScriptableObject, ISerializationCallbackReceiver ,IPersistSO where T : Enum
{
    [SerializeField] protected ReactiveProperty<T> _runtimeValue = new ReactiveProperty<T>();
    [SerializeField] protected T InitialValue;
    public IObservable<T> RuntimeValue;
    [SerializeField] protected bool isPersist;
    public virtual T GetT() => _runtimeValue.Value;

    public virtual void SetValue(T state)
    {
        _runtimeValue.Value = state;
    }

    public virtual void OnBeforeSerialize()
    {

    }
    public virtual void OnEnable()
    {
        if (isPersist)
        ScriptablePersistanceList.AddList(this);
    }


    public virtual void ResetValue()
    {
        SetValue(InitialValue);
    }

    public virtual void Initialize()
    {
        ResetValue();
    }

    public virtual void OnAfterDeserialize()
    {
        Initialize();
    }



}
