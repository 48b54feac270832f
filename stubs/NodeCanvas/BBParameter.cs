// Stand-in for NodeCanvas's BBParameter / BBParameter<T>: a task field holding either a direct value
// or, when `name` is set, a reference to the Blackboard variable of that name (bound when the task runs).
using System;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class BBParameter
    {
        public string name { get; set; }
        public IBlackboard bb { get; set; }
        public bool useBlackboard => !string.IsNullOrEmpty(name);
        public abstract object objectValue { get; set; }

        public bool isNull
        {
            get { var v = objectValue; return v == null || (v is UnityEngine.Object o && o == null); }
        }

        public void SetValue(object value) { objectValue = value; }
    }

    public class BBParameter<T> : BBParameter
    {
        T _value;

        public BBParameter() { }
        public BBParameter(T value) { _value = value; }

        // Bound: reads/writes the blackboard variable (default when there is no blackboard; a write
        // without a blackboard is lost). Not bound: the direct value.
        public T value
        {
            get => !useBlackboard ? _value : bb != null ? bb.GetVariableValue<T>(name) : default;
            set
            {
                if (!useBlackboard) _value = value;
                else bb?.SetVariableValue(name, value);
            }
        }

        public override object objectValue
        {
            get => value;
            set => this.value = value == null ? default : value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
        }

        public static implicit operator BBParameter<T>(T value) => new BBParameter<T>(value);

        public override string ToString()
        {
            if (useBlackboard) return "$" + name;
            if (isNull) return "NULL";
            object v = value;
            return v is UnityEngine.Object o ? o.name : v.ToString();
        }
    }
}
