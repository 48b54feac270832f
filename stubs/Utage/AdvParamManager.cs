// Stand-in for Utage's AdvParamManager: named parameters declared by the scenario data (int, float,
// bool or string, typed by their default value). Setting an undeclared name or an unconvertible
// value fails (the Set* calls log an error, TrySetParameter returns false).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Utage
{
    public class AdvParamManager
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public IReadOnlyDictionary<string, object> Values => values;

        public void Define(List<AdvImportParameter> parameters)
        {
            values.Clear();
            foreach (var p in parameters) values[p.Name] = p.Value ?? "";
        }

        public bool TrySetParameter(string name, object value)
        {
            if (name == null || !values.TryGetValue(name, out var old)) return false;
            try
            {
                values[name] = Convert.ChangeType(value ?? "", old.GetType(), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception) { return false; }
        }

        public void SetParameter(string name, object value)
        {
            if (!TrySetParameter(name, value)) Debug.LogError("Utage: cannot set parameter " + name + " = " + value);
        }

        public void SetParameterInt(string name, int value) => SetParameter(name, value);
        public void SetParameterString(string name, string value) => SetParameter(name, value);
        public void SetParameterBoolean(string name, bool value) => SetParameter(name, value);

        public object GetParameter(string name)
        {
            return name != null && values.TryGetValue(name, out var v) ? v : null;
        }
    }
}
