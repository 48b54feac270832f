// Stand-in for UniRx's DisposableExtensions.AddTo (GameObject, Component, CancellationToken) and
// UniRx.Triggers.ObservableDestroyTrigger, the component whose OnDestroy disposes what was added to its object.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UniRx.Triggers;

namespace UniRx
{
    public static class DisposableExtensions
    {
        // Disposed when the GameObject is destroyed; at once if it already is.
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            var trigger = gameObject.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null) trigger = gameObject.AddComponent<ObservableDestroyTrigger>();
            trigger.AddDisposableOnDestroy(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component gameComponent) where T : IDisposable
        {
            if (gameComponent == null) { disposable.Dispose(); return disposable; }
            return AddTo(disposable, gameComponent.gameObject);
        }

        // Disposed when the token is cancelled (at once if it already is).
        public static T AddTo<T>(this T disposable, CancellationToken cancellationToken) where T : IDisposable
        {
            cancellationToken.Register(() => disposable.Dispose());
            return disposable;
        }
    }
}

namespace UniRx.Triggers
{
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        bool awoken;
        bool monitoring;
        bool calledOnDestroy;
        List<IDisposable> disposables;

        void Awake() { awoken = true; }

        void OnDestroy() { DisposeAll(); }

        public void AddDisposableOnDestroy(IDisposable disposable)
        {
            if (calledOnDestroy) { disposable.Dispose(); return; }
            (disposables ??= new List<IDisposable>()).Add(disposable);
            // Unity sends no OnDestroy to a component that never woke (its object was inactive the whole time),
            // so until it wakes, watch each frame for the object being destroyed.
            if (!awoken && !monitoring)
            {
                monitoring = true;
                Host.AddTicker(() =>
                {
                    if (awoken || calledOnDestroy) return false;
                    if (this == null) { DisposeAll(); return false; }
                    return true;
                });
            }
        }

        void DisposeAll()
        {
            if (calledOnDestroy) return;
            calledOnDestroy = true;
            var all = disposables;
            disposables = null;
            if (all == null) return;
            foreach (var d in all) d.Dispose();
        }
    }
}
