// Stand-in for Easy Save's ES3Types.ES3Type base class and ES3Internal (ES3TypeMgr: finds every ES3Type
// subclass by reflection over the loaded assemblies, as Easy Save does; ES3Prefab: the prefab marker component).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ES3Types
{
    public abstract class ES3Type
    {
        public Type type;
        public ES3Type(Type type) { this.type = type; }
        public abstract void Write(object obj, ES3Writer writer);
        public abstract object Read<T>(ES3Reader reader);
    }
}

namespace ES3Internal
{
    public class ES3Prefab : MonoBehaviour { }

    public static class ES3TypeMgr
    {
        static Dictionary<Type, ES3Types.ES3Type> _types;

        public static ES3Types.ES3Type GetES3Type(Type type)
        {
            if (_types == null)
            {
                _types = new Dictionary<Type, ES3Types.ES3Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all)
                    {
                        if (t.IsAbstract || t.ContainsGenericParameters || !typeof(ES3Types.ES3Type).IsAssignableFrom(t)) continue;
                        if (t.GetConstructor(Type.EmptyTypes) == null) continue;
                        var instance = (ES3Types.ES3Type)Activator.CreateInstance(t);
                        if (instance.type != null) _types[instance.type] = instance;
                    }
                }
            }
            return type != null && _types.TryGetValue(type, out var found) ? found : null;
        }
    }
}
