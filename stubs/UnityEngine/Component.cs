// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: lookups forwarded to the
// GameObject, the enabled flag, the Awake/OnEnable/Start bookkeeping and StartCoroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        /// <summary>
        /// There is no SendMessageOptions overload, so a message with no receiver always logs an
        /// error; that error is Unity's default behaviour.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && !destroyed) mb.SetLive(value && gameObject.Live);
            }
        }
        public bool isActiveAndEnabled => enabledField && !destroyed && gameObject != null && gameObject.Live;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;

        // goLive: the GameObject is active in a loaded scene. Runs Awake once, then OnEnable/OnDisable.
        internal void SetLive(bool goLive)
        {
            if (goLive)
            {
                if (!awoken) { awoken = true; Messages.Send(this, "Awake"); }
                if (enabledField && !enableCalled && !destroyed && gameObject.Live) { enableCalled = true; Messages.Send(this, "OnEnable"); }
            }
            else
            {
                if (enableCalled) { enableCalled = false; Messages.Send(this, "OnDisable"); }
                if (!gameObject.Live) StopAllCoroutines();
            }
        }

        /// <summary>
        /// Only the IEnumerator overload is given; Unity's MonoBehaviour also starts a coroutine
        /// from a method name.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.Live)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            if (c.Step()) Host.Coroutines.Add(c); else c.done = true;
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.Coroutines) if (c.owner == (object)this) c.done = true;
        }
    }
}
