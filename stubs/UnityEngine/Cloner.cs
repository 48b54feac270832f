// Stand-in for Unity's serializer as Instantiate uses it: copies serialized fields (public or
// [SerializeField]/[SerializeReference], not [NonSerialized]/static/readonly) by reflection; lists,
// arrays, [Serializable] classes and any value held in a [SerializeReference] field deep; Objects
// inside the cloned hierarchy, and delegates (persistent calls) whose target is one, re-pointed to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        internal readonly Dictionary<object, object> Map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        internal readonly List<(Component, Component)> Components = new List<(Component, Component)>();

        internal static object NewInstance(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        internal GameObject CloneGameObject(GameObject src)
        {
            var go = new GameObject(src.name, true);
            Map[src] = go;
            go.activeSelfField = src.activeSelf;
            foreach (var c in src.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    if (t is RectTransform) go.ReplaceTransform(new RectTransform());
                    go.transform.CopyFrom(t);
                    copy = go.transform;
                }
                else
                {
                    copy = (Component)NewInstance(c.GetType());
                    copy.gameObject = go;
                    if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
                    go.components.Add(copy);
                    Components.Add((c, copy));
                }
                Map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CloneGameObject(child.gameObject).transform.SetParentInternal(go.transform);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Only fields declared on types from this same assembly are copied (the walk stops at
            // the built-in base classes), whereas Unity serializes script fields whatever assembly
            // declares the script.
            for (var t = type; t != null && t.Assembly == typeof(Object).Assembly && !IsCoreBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference))))
                        yield return f;
        }

        static bool IsCoreBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);

        /// <summary>
        /// Only classes from this assembly count as serializable here; Unity also deep-copies
        /// [Serializable] classes from other assemblies.
        /// </summary>
        static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);

        // As Unity's serializer does: null serialized fields of lists, arrays and [Serializable] classes
        // of this assembly get empty instances ([SerializeReference] fields stay null).
        internal static void FillNulls(object o, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var f in SerializedFields(o.GetType()))
            {
                var ft = f.FieldType;
                if (f.IsDefined(typeof(SerializeReference)) || f.GetValue(o) != null) continue;
                if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                else if (IsSerializableClass(ft))
                {
                    var v = NewInstance(ft);
                    FillNulls(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        internal void CopyFields(object src, object dst)
        {
            (src as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, Copy(f.GetValue(src), f.GetValue(dst), f.IsDefined(typeof(SerializeReference))));
            FillNulls(dst);
            (dst as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        object Copy(object v, object fresh, bool byReference = false)
        {
            if (v == null) return null;
            if (v is Object o) return Map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // Delegate fields are copied here, with targets inside the hierarchy re-pointed; Unity
            // does not serialize plain delegate fields, so in Unity the clone keeps its own
            // initial value.
            if (v is Delegate d) return Delegate.Combine(d.GetInvocationList().Select(call => call.Target is Object target
                && Map.TryGetValue(target, out var clone) ? Delegate.CreateDelegate(t, clone, call.Method) : call).ToArray());
            // Every struct and any Type is copied as it stands, whereas Unity serializes only
            // primitives, enums, its own structs and [Serializable] structs, and no Type fields.
            if (t.IsValueType || v is string || v is Type) return v;
            if (Map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var arr = Array.CreateInstance(t.GetElementType(), a.Length);
                Map[v] = arr;
                for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), null, byReference), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)(Map[v] = Activator.CreateInstance(t));
                foreach (var item in (IList)v) list.Add(Copy(item, null, byReference));
                return list;
            }
            if (!byReference && !IsSerializableClass(t)) return fresh; // Unity does not serialize it: the new instance keeps its own
            var copy = Map[v] = NewInstance(t);
            CopyFields(v, copy);
            return copy;
        }
    }
}
