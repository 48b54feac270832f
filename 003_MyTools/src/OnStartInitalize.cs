/*
 * Calls Initialize on every configured int, bool and bool-list scriptable at Start; OnStart is
 * public, so it can also be called directly to reinitialize them.
 */
using UnityEngine;

public class OnStartInitalize : MonoBehaviour
{
    [SerializeField] private CustomScriptable<int>[] Ints;
    [SerializeField] private CustomScriptable<bool>[] Bools;
    [SerializeField] private ScriptableBoolList[] BoolLists;

    public void Start()
    {
        OnStart();
    }

    public void OnStart()
    {
        foreach (var i in Ints) { i.Initialize(); }
        foreach (var i in Bools) { i.Initialize(); }
        foreach (var i in BoolLists) { i.Initialize(); }
    }
}
