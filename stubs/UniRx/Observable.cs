// Stand-in for UniRx's core (namespace UniRx): Unit, Pair<T>, Disposable, Observer, Observable.Create/Empty/Merge,
// the Subscribe overloads and the operators the project uses (Where, Select, Pairwise, DistinctUntilChanged,
// AsObservable). Everything is synchronous: values flow on the caller's thread (the frame loop).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace UniRx
{
    [Serializable]
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public struct Pair<T>
    {
        public T Previous { get; }
        public T Current { get; }
        public Pair(T previous, T current) { Previous = previous; Current = current; }
    }

    public static class Disposable
    {
        public static readonly IDisposable Empty = new ActionDisposable(null);
        public static IDisposable Create(Action dispose) => new ActionDisposable(dispose);

        sealed class ActionDisposable : IDisposable
        {
            Action dispose;
            public ActionDisposable(Action dispose) { this.dispose = dispose; }
            public void Dispose()
            {
                var d = dispose;
                dispose = null;
                d?.Invoke();
            }
        }
    }

    public static class Observer
    {
        public static IObserver<T> Create<T>(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            => new AnonymousObserver<T>(onNext, onError, onCompleted);

        sealed class AnonymousObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            readonly Action<Exception> onError;
            readonly Action onCompleted;
            bool stopped;
            public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            { this.onNext = onNext; this.onError = onError; this.onCompleted = onCompleted; }
            public void OnNext(T value) { if (!stopped) onNext?.Invoke(value); }
            public void OnError(Exception error) { if (stopped) return; stopped = true; onError?.Invoke(error); }
            public void OnCompleted() { if (stopped) return; stopped = true; onCompleted?.Invoke(); }
        }
    }

    public static class Observable
    {
        // The subscribe function gets a guarded observer: nothing passes after completion, error or disposal,
        // and the upstream subscription is disposed when the stream ends.
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => new AnonymousObservable<T>(subscribe);

        public static IObservable<T> Empty<T>() => Create<T>(o => { o.OnCompleted(); return Disposable.Empty; });

        // Forwards every value of every source; completes when all sources have completed.
        public static IObservable<T> Merge<T>(this IEnumerable<IObservable<T>> sources) => Create<T>(o =>
        {
            var list = sources.ToList();
            int remaining = list.Count;
            if (remaining == 0) { o.OnCompleted(); return Disposable.Empty; }
            var subscriptions = new List<IDisposable>();
            foreach (var source in list)
                subscriptions.Add(source.Subscribe(Observer.Create<T>(o.OnNext, o.OnError, () => { if (--remaining == 0) o.OnCompleted(); })));
            return Disposable.Create(() => subscriptions.ForEach(s => s.Dispose()));
        });

        sealed class AnonymousObservable<T> : IObservable<T>
        {
            readonly Func<IObserver<T>, IDisposable> subscribe;
            public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
            public IDisposable Subscribe(IObserver<T> observer)
            {
                var sink = new Sink<T>(observer);
                sink.SetUpstream(subscribe(sink));
                return sink;
            }
        }

        sealed class Sink<T> : IObserver<T>, IDisposable
        {
            readonly IObserver<T> downstream;
            IDisposable upstream;
            bool stopped;
            public Sink(IObserver<T> downstream) { this.downstream = downstream; }
            public void SetUpstream(IDisposable d) { if (stopped) d?.Dispose(); else upstream = d; }
            public void OnNext(T value) { if (!stopped) downstream.OnNext(value); }
            public void OnError(Exception error)
            {
                if (stopped) return;
                stopped = true;
                try { downstream.OnError(error); } finally { DisposeUpstream(); }
            }
            public void OnCompleted()
            {
                if (stopped) return;
                stopped = true;
                try { downstream.OnCompleted(); } finally { DisposeUpstream(); }
            }
            public void Dispose() { stopped = true; DisposeUpstream(); }
            void DisposeUpstream() { var u = upstream; upstream = null; u?.Dispose(); }
        }
    }

    public static class ObservableExtensions
    {
        // Without an onError handler an error is rethrown to whoever pushed it, as UniRx does.
        static readonly Action<Exception> Throw = e => ExceptionDispatchInfo.Capture(e).Throw();

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
            => source.Subscribe(Observer.Create(onNext, Throw, null));

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
            => source.Subscribe(Observer.Create(onNext, Throw, onCompleted));

        /// <summary>
        /// An exception thrown by the predicate goes straight back to whoever pushed the value in
        /// this stub, whereas UniRx catches it, sends it to OnError and disposes the subscription.
        /// </summary>
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => Observable.Create<T>(o => source.Subscribe(Observer.Create<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted)));

        /// <summary>
        /// As with Where, an exception thrown by the selector is rethrown to the pusher here,
        /// whereas UniRx routes it to OnError and ends the subscription.
        /// </summary>
        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector)
            => Observable.Create<TResult>(o => source.Subscribe(Observer.Create<T>(x => o.OnNext(selector(x)), o.OnError, o.OnCompleted)));

        // First value is only remembered; every later value is sent with the one before it.
        public static IObservable<Pair<T>> Pairwise<T>(this IObservable<T> source) => Observable.Create<Pair<T>>(o =>
        {
            bool hasPrevious = false;
            T previous = default;
            return source.Subscribe(Observer.Create<T>(x =>
            {
                if (!hasPrevious) { hasPrevious = true; previous = x; return; }
                var pair = new Pair<T>(previous, x);
                previous = x;
                o.OnNext(pair);
            }, o.OnError, o.OnCompleted));
        });

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Observable.Create<T>(o =>
        {
            bool hasLast = false;
            T last = default;
            var comparer = EqualityComparer<T>.Default;
            return source.Subscribe(Observer.Create<T>(x =>
            {
                if (hasLast && comparer.Equals(last, x)) return;
                hasLast = true;
                last = x;
                o.OnNext(x);
            }, o.OnError, o.OnCompleted));
        });

        // Hides the source's identity (a caller can no longer cast it back to a subject or property).
        public static IObservable<T> AsObservable<T>(this IObservable<T> source)
            => Observable.Create<T>(o => source.Subscribe(o));
    }
}
