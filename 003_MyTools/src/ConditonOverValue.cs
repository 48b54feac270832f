using System;
using UniRx;
using UnityEngine;

public class ConditonOverValue : ICondition
{
    [SerializeField] ScriptableInt _scriptable;
    [SerializeField] int _targetValue = 1;
    int _counter;
    IDisposable _subscription;
    public IObservable<Unit> BiginCheck(GameObject addTo)
    {
       
        // Resets both the counter and the value each time a check begins, and ends the previous
        // check's subscription.
        _counter = 0;
        _subscription?.Dispose();
        _scriptable.ResetValue();
        var subject = new Subject<Unit>();
        _subscription = _scriptable.RuntimeValue
        .Subscribe(x =>{
           CheckValue(subject, x);
        })
        .AddTo(addTo);
        return subject;
    }
    /// <summary>
    /// Sums every emitted value, including the first one on subscribe, and completes only when the
    /// sum is strictly greater than _targetValue.
    /// </summary>
    public void CheckValue(Subject<Unit> subject,int value)
    {
        _counter += value;
        if(_counter > _targetValue)
        {
            subject.OnCompleted();
        }
    }

  
}
