// Stand-in for Unity's UnityEngine.GameObject: a named list of components with a Transform, active
// state over the hierarchy (Awake/OnEnable/OnDisable follow it), component lookup and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's GameObject, there is no tag, layer, CompareTag, Find or other static lookup
    /// here.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal SceneData sceneData; // set on roots only; null for prefabs and detached objects
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true)
        {
            sceneData = Host.ActiveScene;
            sceneData.Roots.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Scene scene => new Scene(RootScene);
        internal SceneData RootScene => transform.root.gameObject.sceneData;
        // Active in a loaded scene: the state in which a MonoBehaviour is awake and enabled.
        internal bool Live => !destroyed && activeInHierarchy && RootScene != null && RootScene.loaded;

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            RefreshActive();
        }

        internal List<GameObject> Hierarchy()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(c => c.gameObject));
            return list;
        }

        // Brings every MonoBehaviour below this object in line with its active state (Awake, OnEnable, OnDisable).
        internal void RefreshActive()
        {
            foreach (var g in Hierarchy())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject == g) mb.SetLive(g.Live);
        }

        internal void ReplaceTransform(Transform t)
        {
            var old = transform;
            t.gameObject = this;
            t.parentField = old.parentField;
            t.CopyFrom(old);
            if (old.parentField != null) old.parentField.children[old.parentField.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (var c in t.children) c.parentField = t;
            components[0] = t;
            transform = t;
            old.destroyed = true;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillNulls(c);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) mb.SetLive(Live);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        IEnumerable<GameObject> Below(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var g in Hierarchy())
                if (includeInactive || g.activeInHierarchy) yield return g;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        // ---- messages ----
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = Messages.Find(c.GetType(), methodName, 1);
                object[] args = { value };
                if (m == null || value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                {
                    m = Messages.Find(c.GetType(), methodName, 0);
                    args = null;
                }
                if (m == null) continue;
                received = true;
                Host.Safe(() => m.Invoke(c, args));
            }
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }
}
