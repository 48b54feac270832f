// Stand-in for Unity's UnityEngine.Object: name, "destroyed equals null", Destroy at the end of the
// frame, Instantiate as a reflection deep clone, DontDestroyOnLoad and FindObjectOfType(s).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        static int nextId;
        readonly int id = ++nextId;

        // As on Unity's main thread, code that makes objects runs with the loop's context current,
        // so its async void methods and awaits resume inside the loop.
        public Object() => Host.UseContext();

        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => $"{name} ({GetType().FullName})";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- destroy ----
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            float at = Time.time + t;
            if (t > 0f) Host.AddTicker(() => { if (Time.time < at) return true; Destroy(obj); return false; });
            else if (!Host.PendingDestroy.Contains(obj)) Host.PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    go.transform.SetParentInternal(null);
                    go.RefreshActive();
                    foreach (var g in go.Hierarchy())
                        foreach (var c in g.components.ToArray())
                            if (c is MonoBehaviour b && b.awoken) Messages.Send(b, "OnDestroy");
                    foreach (var g in go.Hierarchy())
                    {
                        foreach (var c in g.components) c.destroyed = true;
                        g.destroyed = true;
                    }
                    break;
                case Transform _:
                    Debug.LogError("Can't destroy Transform component of " + obj.name);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        mb.SetLive(false);
                        mb.StopAllCoroutines();
                        if (mb.awoken) Messages.Send(mb, "OnDestroy");
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                case ScriptableObject so:
                    Messages.Send(so, "OnDisable");
                    Messages.Send(so, "OnDestroy");
                    so.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go) || go.sceneData == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.sceneData.Roots.Remove(go);
            go.sceneData = Host.DontDestroyScene;
            Host.DontDestroyScene.Roots.Add(go);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>
        /// Only GameObjects and components in loaded scenes are searched, so a loaded
        /// ScriptableObject is never found, whereas Unity's FindObjectsOfType also returns loaded
        /// ScriptableObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var s in Host.Scenes.Append(Host.DontDestroyScene))
                if (s.loaded)
                    foreach (var root in s.Roots)
                        foreach (var go in root.Hierarchy())
                            if (go.activeInHierarchy)
                            {
                                if (type.IsInstanceOfType(go)) list.Add(go);
                                list.AddRange(go.components.Where(type.IsInstanceOfType));
                            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var cloner = new Cloner();
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Cloner.NewInstance(so.GetType());
                cloner.Map[so] = copy;
                cloner.CopyFields(so, copy);
                copy.name = so.name + "(Clone)";
                Messages.Send(copy, "Awake");
                Messages.Send(copy, "OnEnable");
                return copy;
            }
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject, a component nor a ScriptableObject throws
            // here, whereas Unity can instantiate any Object, such as a material.
            if (srcGo == null) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            var clone = cloner.CloneGameObject(srcGo);
            clone.name = srcGo.name + "(Clone)";
            foreach (var (from, to) in cloner.Components) cloner.CopyFields(from, to);
            if (parent != null) { clone.transform.SetParentInternal(parent); }
            else { clone.sceneData = Host.ActiveScene; Host.ActiveScene.Roots.Add(clone); }
            clone.RefreshActive();
            return (Object)cloner.Map[original];
        }
    }
}
