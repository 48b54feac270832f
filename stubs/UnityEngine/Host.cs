// Stand-in for Unity's player loop and main thread: the host (a test or the example) drives frames on
// one thread; messages, coroutines, tickers and posted continuations run inside Frame().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        sealed class LoopContext : SynchronizationContext
        {
            internal readonly Queue<(SendOrPostCallback, object)> Queue = new Queue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { lock (Queue) Queue.Enqueue((d, state)); }
            /// <summary>
            /// Send runs the callback at once on the calling thread, even off the main thread;
            /// Unity's context instead queues it and blocks until the main thread has run it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
        }

        static LoopContext context;
        static List<Func<bool>> tickers;
        internal static List<Coroutine> Coroutines;
        internal static List<Object> PendingDestroy;
        internal static List<SceneData> Scenes;
        internal static SceneData ActiveScene, DontDestroyScene;
        internal static int NextHandle;

        public static event Action OnReset;
        public static SynchronizationContext Context => context;
        public static int FrameCount => Time.frameCount;

        static Host() { Init("Main"); }

        static void Init(string firstSceneName)
        {
            context = new LoopContext();
            SynchronizationContext.SetSynchronizationContext(context);
            tickers = new List<Func<bool>>();
            Coroutines = new List<Coroutine>();
            PendingDestroy = new List<Object>();
            Scenes = new List<SceneData>();
            DontDestroyScene = new SceneData("DontDestroyOnLoad");
            ActiveScene = SceneManager.CreateScene(firstSceneName).Data;
            Time.ResetState(); Input.ResetState(); Debug.ResetState();
            Screen.ResetState(); Application.ResetState(); AudioListener.ResetState(); Random.InitState(Environment.TickCount);
        }

        public static void Reset(string firstSceneName = "Main")
        {
            Init(firstSceneName);
            OnReset?.Invoke();
        }

        public static void Boot()
        {
            Reset();
            var methods = typeof(Host).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.a != null && !x.m.ContainsGenericParameters)
                .OrderBy(x => x.a.loadType).ToList();
            foreach (var (m, _) in methods) Safe(() => m.Invoke(null, null));
            RunPosted();
        }

        internal static void UseContext()
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>
        /// Unlike Unity's player loop, a frame here has no FixedUpdate, OnGUI, end-of-frame or
        /// rendering phase, and its deltaTime is given by the caller instead of being measured.
        /// </summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            UseContext();
            Time.Advance(deltaTime);
            Input.NextFrame();
            RunStarts();
            foreach (var mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "Update");
            RunPosted();
            foreach (var c in Coroutines.ToArray()) c.Tick();
            Coroutines.RemoveAll(c => c.done);
            foreach (var t in tickers.ToArray())
            {
                bool keep = false;
                Safe(() => keep = t());
                if (!keep) tickers.Remove(t);
            }
            RunPosted();
            foreach (var mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "LateUpdate");
            RunDestroys();
            RunPosted();
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void RunFor(float seconds, float deltaTime = 1f / 60f)
        {
            double end = Time.unscaledTimeD + seconds - 1e-6;
            while (Time.unscaledTimeD < end) Frame(deltaTime);
        }

        public static void Quit()
        {
            foreach (var mb in AllBehaviours(false)) if (mb.awoken) Messages.Send(mb, "OnApplicationQuit");
            RunPosted();
            foreach (var s in Scenes.Append(DontDestroyScene).ToArray())
                foreach (var go in s.Roots.ToArray()) Object.DestroyNow(go);
            RunPosted();
        }

        public static void AddTicker(Func<bool> tick) => tickers.Add(tick);

        public static void CallEditor(object target, string method)
        {
            var m = Messages.Find(target.GetType(), method);
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // A prefab: a GameObject outside every scene; it and its components get no messages.
        public static GameObject CreatePrefab(string name) => MakePrefab(new GameObject(name));

        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null);
            go.sceneData?.Roots.Remove(go);
            go.sceneData = null;
            go.RefreshActive();
            return go;
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void RunPosted()
        {
            int n;
            lock (context.Queue) n = context.Queue.Count;
            for (int i = 0; i < n; i++)
            {
                (SendOrPostCallback d, object s) item;
                lock (context.Queue) { if (context.Queue.Count == 0) return; item = context.Queue.Dequeue(); }
                Safe(() => item.d(item.s));
            }
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100; round++)
            {
                var todo = LiveBehaviours().Where(mb => !mb.started && mb.isActiveAndEnabled).ToList();
                if (todo.Count == 0) return;
                foreach (var mb in todo)
                {
                    if (mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    var m = Messages.Find(mb.GetType(), "Start");
                    if (m == null) continue;
                    object result = null;
                    Safe(() => result = m.Invoke(mb, null));
                    if (result is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void RunDestroys()
        {
            while (PendingDestroy.Count > 0)
            {
                var o = PendingDestroy[0];
                PendingDestroy.RemoveAt(0);
                Object.DestroyNow(o);
            }
        }

        // Every MonoBehaviour in the loaded scenes (and the DontDestroyOnLoad scene), in hierarchy order.
        internal static List<MonoBehaviour> AllBehaviours(bool activeOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (var s in Scenes.Append(DontDestroyScene).ToArray())
                if (s.loaded)
                    foreach (var go in s.Roots.ToArray()) Collect(go, list, activeOnly);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) return;
            foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, list, activeOnly);
        }

        static List<MonoBehaviour> LiveBehaviours() => AllBehaviours(true);
    }

    // Finds Unity messages by name on the whole type hierarchy, private ones too, and calls them.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args = 0)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name + args), out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.ContainsGenericParameters);
                return cache[(type, name + args)] = m;
            }
        }

        internal static void Send(object target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m != null) Host.Safe(() => m.Invoke(target, null));
        }
    }
}
