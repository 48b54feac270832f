/*
 * Maps enemy ID strings to slots in an array of boolean flags, then reads or sets first-view and
 * second-view flags.
 */
using UnityEngine;
public class FlagChecker : MonoBehaviour
{
    [SerializeField] ScriptableBool[] _Hflags;

    /// <summary>
    /// Returns the inverse of the stored flag, so true means the flag is off.
    /// </summary>
    public bool HasSeenThatH(string id)
    {
        var num = IDToFlag(id);
        return !_Hflags[num].GetValue();   
    }
    
    public void SetHSeenFlag(string id, bool check)
    {
        var num = IDToFlag(id);
         _Hflags[num].SetValue(check);    
    }
    public void SetHSeenScondFlag(string id, bool check)
    {
        var num = IDToSecondFlag(id);
         _Hflags[num].SetValue(check);    
    }
    
    int IDToFlag(string id) => id switch
    {
        "10"=> 0,
        "11"=> 1,
        "12"=> 2,
        "13"=> 3,
        "14"=> 4,
        "15"=> 5,
        "16"=> 6,
        _=>13,
    };
     /// <summary>
     /// IDs "11" to "16" map to slots 7 to 12, "10" uses slot 0 as in IDToFlag, and any other ID
     /// maps to slot 13 in both switches.
     /// </summary>
     int IDToSecondFlag(string id) => id switch
    {
        "10"=> 0,
        "11"=> 7,
        "12"=> 8,
        "13"=> 9,
        "14"=> 10,
        "15"=> 11,
        "16"=> 12,
        _=>13,
    };
}
