/*
 * Answers intermission progress questions by reading stored flag assets.
 */
using UnityEngine;

public class IntermissionFlagChecker : MonoBehaviour
{
    [SerializeField] ScriptableBool _hasSeenOPEvent;
    [SerializeField] ScriptableBool _hasSeenTutorial;
    [SerializeField] ScriptableBoolList _allHFlags;
    [SerializeField] ScriptableBoolList _allHFlagsOption;
    [SerializeField] ScriptableBool _hasSeenEDEvent;

    public bool HasSeenOP() => _hasSeenOPEvent.GetValue();
    /// <summary>
    /// The tutorial counts as seen only if the opening event has also been seen.
    /// </summary>
    public bool HasSeenTutorial() => _hasSeenOPEvent.GetValue() && _hasSeenTutorial.GetValue();
    /// <summary>
    /// True only when both flag lists pass the AllTrue_AnyFalse check.
    /// </summary>
    public bool AllEvent() => _allHFlags.GetValue(ScriptableBoolList.CheckType.AllTrue_AnyFalse) && _allHFlagsOption.GetValue(ScriptableBoolList.CheckType.AllTrue_AnyFalse);
    public bool HasSeenED() => _hasSeenEDEvent.GetValue();

}
