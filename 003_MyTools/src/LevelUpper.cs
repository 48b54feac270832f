/*
 * Turns surplus experience into levels and, if any level was gained, raises the talk limit by that
 * many and plays a pop-up and a sound.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class LevelUpper : MonoBehaviour
{
    [SerializeField] ScriptableInt _lv;
    [SerializeField] ScriptableInt _exp;
    [SerializeField] ScriptableInt _expLimit;
    [SerializeField] ScriptableInt _talkLimit;
    [SerializeField] PopUpNumberEffect _popUpNumberEffect;

    public void OnExpFull()
    {
        var counter = 0;
        // Each pass spends one limit's worth of EXP: with exp 250 and limit 100, two levels are
        // gained and 50 is left, unless the level reaches max first.
        while(_exp.GetValue() >= _expLimit.GetValue())
        {
            if(_lv.IsMax()) break;
            _exp.AddValue(-_expLimit.GetValue());
            _lv.AddValue(1);
            counter+=1;
        }
        if(counter > 0)
        OnLevelUp(counter);
    }
    public void OnLevelUp(int counter)
    {
        _talkLimit.AddValue(counter);
        _popUpNumberEffect.AfterChanged(counter);
        MasterAudio.PlaySound(BUSGroup.SE.ToString(), 1f, null, 0f, PostionTagName.Get.ToString());
    }
}
