/*
 * In Awake, calls Initialize on each listed int and bool asset, so they are reset before any
 * component's Start runs.
 */
using UnityEngine;

public class SOInitializer : MonoBehaviour
{
    [SerializeField] ScriptableInt[] _scriptableInts;
    [SerializeField] ScriptableBool[] _scriptableBools;
    void Awake()
    {
        Initialize();
    }
    public void Initialize()
    {
        foreach (var item in _scriptableInts)
        {
            item.Initialize();
        }
        foreach (var item in _scriptableBools)
        {
            item.Initialize();
        }
    }
}
