// Stand-in for UniRx's subjects and reactive properties (namespace UniRx): Subject<T>, BehaviorSubject<T>,
// ReactiveProperty<T> (+ Bool/Int), IReadOnlyReactiveProperty<T> and MessageBroker.Default.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    // Observers in subscription order; a notification goes to a snapshot, skipping observers that were
    // removed while it was running.
    public sealed class ObserverList<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public IDisposable Add(IObserver<T> observer)
        {
            observers.Add(observer);
            return Disposable.Create(() => observers.Remove(observer));
        }

        public void OnNext(T value)
        {
            foreach (var o in observers.ToArray())
                if (observers.Contains(o)) o.OnNext(value);
        }

        public void Stop(Exception error)
        {
            var all = observers.ToArray();
            observers.Clear();
            foreach (var o in all)
                if (error != null) o.OnError(error); else o.OnCompleted();
        }
    }

    public class Subject<T> : IObserver<T>, IObservable<T>
    {
        readonly ObserverList<T> observers = new ObserverList<T>();
        private protected bool stopped;
        Exception error;

        public virtual void OnNext(T value) { if (!stopped) observers.OnNext(value); }
        public void OnError(Exception e) { if (stopped) return; stopped = true; error = e; observers.Stop(e); }
        public void OnCompleted() { if (stopped) return; stopped = true; observers.Stop(null); }

        public virtual IDisposable Subscribe(IObserver<T> observer)
        {
            if (stopped)
            {
                if (error != null) observer.OnError(error); else observer.OnCompleted();
                return Disposable.Empty;
            }
            return observers.Add(observer);
        }
    }

    // Like Subject, but keeps the latest value and sends it to each new subscriber first.
    public class BehaviorSubject<T> : Subject<T>
    {
        T value;

        public BehaviorSubject(T defaultValue) { value = defaultValue; }

        public override void OnNext(T v) { if (stopped) return; value = v; base.OnNext(v); }

        public override IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = base.Subscribe(observer);
            if (!stopped) observer.OnNext(value);
            return subscription;
        }
    }

    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    // Sends its current value to each new subscriber, then every change (equal values are not sent).
    // The value lives in the serialized field "value" so cloning and asset loading keep it; observers do not.
    [Serializable]
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        [SerializeField] T value;
        [NonSerialized] ObserverList<T> observers;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        ObserverList<T> Observers => observers ??= new ObserverList<T>();

        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                Observers.OnNext(value);
            }
        }

        public void SetValueAndForceNotify(T value)
        {
            this.value = value;
            Observers.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(value);
            return Observers.Add(observer);
        }
    }

    [Serializable]
    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty() { }
        public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
    }

    [Serializable]
    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty() { }
        public IntReactiveProperty(int initialValue) : base(initialValue) { }
    }

    // In-process pub/sub keyed by the message's static type. Default is replaced on Host.Reset.
    public class MessageBroker
    {
        public static MessageBroker Default { get; private set; } = new MessageBroker();

        static MessageBroker() { Host.OnReset += () => Default = new MessageBroker(); }

        readonly Dictionary<Type, object> subjects = new Dictionary<Type, object>();

        public void Publish<T>(T message)
        {
            if (subjects.TryGetValue(typeof(T), out var s)) ((Subject<T>)s).OnNext(message);
        }

        public IObservable<T> Receive<T>()
        {
            if (!subjects.TryGetValue(typeof(T), out var s)) subjects[typeof(T)] = s = new Subject<T>();
            return ((Subject<T>)s).AsObservable();
        }
    }
}
