// Stand-in for NodeCanvas's IBlackboard / Blackboard: a component holding named variables
// (name -> value) that BBParameters bound by name read and write.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public interface IBlackboard
    {
        T GetVariableValue<T>(string varName);
        void SetVariableValue(string varName, object value);
    }

    public class Blackboard : MonoBehaviour, IBlackboard
    {
        public readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void AddVariable(string varName, object value) { variables[varName] = value; }

        // A missing variable (or null) reads as default; other types are converted when possible (int -> float).
        public T GetVariableValue<T>(string varName)
        {
            if (!variables.TryGetValue(varName, out var v) || v == null) return default;
            if (v is T t) return t;
            return (T)Convert.ChangeType(v, typeof(T));
        }

        // Writing a variable that does not exist adds it.
        public void SetVariableValue(string varName, object value) { variables[varName] = value; }
    }
}
