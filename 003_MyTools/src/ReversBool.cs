/*
 * Button command that flips the stored value of _scriptableBool each time it runs.
 */
using UnityEngine;

public class ReversBool : IButtonCommand
{
    [SerializeField] ScriptableBool _scriptableBool;
    public void Execute()
    {
        _scriptableBool.ReverseValue();
    }
}
