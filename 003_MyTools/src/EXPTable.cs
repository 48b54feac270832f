/*
 * Whenever the level changes while below its maximum, looks up that level's value in the XP graph
 * _graphName and stores it as the experience limit.
 */
using ReactiveUI;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EXPTable : MonoBehaviour
{
    [SerializeField] string _graphName = "EXPTable";
    [SerializeField] XpManager _xpManager;
    [SerializeField] ScriptableInt _LV;
    [SerializeField] ScriptableInt _expLimit;
    

    void Start()
    {
        //Lvが最大じゃないときだけ購読
        _LV.RuntimeValue.Where(_ => (!_LV.IsMax())).Subscribe(x => OnLevelUp(x)).AddTo(this);
    }
    void OnLevelUp(int val)
    {
        // The int cast drops any fraction, so 149.7 becomes 149.
        var nowEXP = (int)_xpManager.GetXPValue(_graphName,val);
        _expLimit.SetValue(nowEXP);
    }
}
