// Stand-in for DOTween's Tween / Tweener, LoopType, the callbacks and the setting/control extensions
// (SetEase, SetLoops, SetRelative, SetLink, SetUpdate, OnStart/OnUpdate/OnComplete/OnKill, Kill,
// IsActive). Each tween is advanced once per frame by the frame loop (UnityEngine.Host.AddTicker) by
// Time.deltaTime, or Time.unscaledDeltaTime after SetUpdate(true). Start values are read when the tween
// starts (its first frame). Completing kills the tween (DOTween's autoKill). As in DOTween's safe mode,
// a tween whose target or linked GameObject was destroyed is killed, and callback exceptions are logged.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public object target;
        public float Duration;
        public float Elapsed;          // time into the current loop
        public int Loops = 1;          // -1 = endless
        public int CompletedLoops;
        public LoopType LoopType;
        public Ease EaseType = Ease.OutQuad;
        public bool IsRelative;
        public bool IgnoreTimeScale;
        public bool IsStarted, IsComplete, IsKilled;
        public GameObject LinkTarget;
        internal bool hasLink;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;
        Action killListeners;
        readonly Func<Tween, Action<float>> setup;
        Action<float> apply;

        // setup runs when the tween starts: it reads the start value and returns the setter of eased progress.
        protected Tween(object target, float duration, Func<Tween, Action<float>> setup)
        {
            this.target = target;
            Duration = duration;
            this.setup = setup;
            Host.AddTicker(Tick);
        }

        // For awaiters: called once when the tween is killed (after OnComplete/OnKill).
        public void AddKillListener(Action listener)
        {
            if (IsKilled) listener(); else killListeners += listener;
        }

        bool Tick()
        {
            if (IsKilled) return false;
            if ((hasLink && LinkTarget == null) || (target is UnityEngine.Object o && o == null)) { DoKill(); return false; }
            Advance(IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
            return !IsKilled;
        }

        void EnsureStarted()
        {
            if (IsStarted) return;
            IsStarted = true;
            apply = setup(this);
            Call(onStart);
        }

        void Advance(float dt)
        {
            EnsureStarted();
            if (IsKilled) return;
            Elapsed += dt;
            bool finished = false;
            while (Elapsed >= Duration)
            {
                if (Loops >= 0 && CompletedLoops + 1 >= Loops) { Elapsed = Duration; finished = true; break; }
                if (Duration <= 0) break;
                Elapsed -= Duration;
                CompletedLoops++;
            }
            Render();
            Call(onUpdate);
            if (finished && !IsKilled) Finish();
        }

        void Render()
        {
            float t = Duration > 0 ? Math.Clamp(Elapsed / Duration, 0f, 1f) : 1f;
            if (LoopType == LoopType.Yoyo && CompletedLoops % 2 == 1) t = 1 - t;
            apply(EaseCurves.Evaluate(EaseType, t));
        }

        void Finish()
        {
            IsComplete = true;
            Call(onComplete);
            DoKill();
        }

        internal void DoKill()
        {
            if (IsKilled) return;
            IsKilled = true;
            Call(onKill);
            var k = killListeners;
            killListeners = null;
            k?.Invoke();
        }

        // Kill(true): jump to the end (finite loops only), fire OnUpdate and OnComplete, then kill.
        internal void KillOrComplete(bool complete)
        {
            if (IsKilled) return;
            if (complete && !IsComplete && Loops >= 0)
            {
                EnsureStarted();
                if (IsKilled) return;
                Elapsed = Duration;
                CompletedLoops = Math.Max(Loops, 1) - 1;
                Render();
                Call(onUpdate);
                if (!IsKilled) Finish();
            }
            else DoKill();
        }

        static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception ex) { Debug.LogException(ex); }
        }
    }

    public class Tweener : Tween
    {
        public Tweener(object target, float duration, Func<Tween, Action<float>> setup) : base(target, duration, setup) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.EaseType = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, LoopType.Restart);

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return t;
            t.Loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.LoopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null) t.IsRelative = isRelative; return t; }

        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            if (t != null) { t.LinkTarget = gameObject; t.hasLink = true; }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.IgnoreTimeScale = isIndependentUpdate; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
    }

    public static class TweenExtensions
    {
        // Safe on null and on already-killed tweens.
        public static void Kill(this Tween t, bool complete = false) => t?.KillOrComplete(complete);

        public static bool IsActive(this Tween t) => t != null && !t.IsKilled;
    }
}
