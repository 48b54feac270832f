/*
 * A condition that becomes true once the scriptable's RuntimeValue emits any value while
 * subscribed. OnEnable clears the flag and subscribes, tying the subscription to the token
 * GameObject's lifetime; OnDisable disposes it, and OnCheck reports whether a value has arrived.
 */
using UniRx;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using UnityEngine;

namespace NodeCanvas.Tasks.CustomConditions
{
    [Category("SO")]
    public class CheckSO<T> : ConditionTask
    {
        public BBParameter<CustomScriptable<T>> SO;
        public BBParameter<GameObject> token;
        bool flag;
        IDisposable disposable;

        protected override void OnEnable()
        {
            flag = false;
            disposable = SO.value.RuntimeValue.Subscribe(_ => flag = true).AddTo(token.value);
        }
        protected override void OnDisable()
        {
            disposable.Dispose();
        }

        protected override bool OnCheck()
        {
            return flag;
        }
    }
}
