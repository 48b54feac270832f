/*
 * Combines several ScriptableBool assets into one boolean: GetValue reduces the members by the
 * configured CheckType, either any-true or all-true, and the setters push one value to every
 * member. Each member keeps its own lock, so a locked member ignores SetAllFlags and
 * ReverseAllFlags.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System.Linq;

[CreateAssetMenu(menuName = "Scriptable/BoolList")]
public class ScriptableBoolList : ScriptableObject, IScriptableBool
{
    public enum CheckType
    {
        AnyTrue_AllFalse,
        AllTrue_AnyFalse,
    }

    [SerializeField] private List<ScriptableBool> _scriptableBools = new List<ScriptableBool>();
    [SerializeField] private CheckType _checkType = CheckType.AnyTrue_AllFalse;
    [SerializeField] bool _setFlagsOnEnable = false;
    [SerializeField] bool _boolOnEnable = false;

    public List<ScriptableBool> ScriptableBools => _scriptableBools;

    public void Initialize()
    {
        foreach (var script in _scriptableBools)
        {
            script.Initialize();
        }

    }

    public bool GetValue()
    {
        // Example: members [true, false] give true under AnyTrue_AllFalse and false under
        // AllTrue_AnyFalse.
        if (_checkType == CheckType.AnyTrue_AllFalse)
        {
            return IsAnyTrue();
        }
        else
        {
            return IsAllTrue();
        }
    }

    public bool GetValue(CheckType checkType)
    {
        if (checkType == CheckType.AnyTrue_AllFalse)
        {
            return IsAnyTrue();
        }
        else
        {
            return IsAllTrue();
        }
    }

    public bool IsAnyTrue()
    {
        return _scriptableBools.Where(a => a.GetValue()).Any();
    }

    public bool IsAnyFalse()
    {
        return _scriptableBools.Where(a => !a.GetValue()).Any();
    }

    public bool IsAllTrue()
    {
        // An empty list has no false member, so it counts as all true, while IsAnyTrue returns
        // false for it.
        return !IsAnyFalse();
    }

    public int CountTrue()
    {
        return _scriptableBools.Where(a => a.GetValue()).Count();
    }


    public void SetAllFlags(bool check)
    {
        _scriptableBools.ForEach(x => { x.SetValue(check); });
    }

    public void ReverseAllFlags()
    {
        // Each member is flipped on its own, so [true, false] becomes [false, true] rather than
        // one shared value.
        _scriptableBools.ForEach(x => { x.ReverseValue(); });
    }

    public void SetValue(bool check)
    {
        SetAllFlags(check);
    }

    void OnEnable()
    {
        if (_setFlagsOnEnable)
        {
            SetAllFlags(_boolOnEnable);
        }
    }
}
