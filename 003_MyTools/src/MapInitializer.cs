/*
 * Starts the map flag checks on start, unless trial mode is on.
 */
using UnityEngine;

public class MapInitializer : MonoBehaviour
{
    [SerializeField] MapFlagChecker _mapFlagChecker;
    [SerializeField] ScriptableBool _isTrial;

    void Start()
    {
       if(!_isTrial.GetValue())
       _mapFlagChecker.Initialize();
    }
}
