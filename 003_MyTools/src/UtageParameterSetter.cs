/*
 * Mirrors scriptable values into Utage engine parameters: after SubscribePlayer, each value change
 * writes the matching parameter, named after the scriptable asset, and keeps MobName in step with
 * the enemy ID. AddTo ties every subscription to this component's lifetime.
 */
using UniRx;
using UnityEngine;
using Utage;

public class UtageParameterSetter : MonoBehaviour
{
    [SerializeField] ScriptableInt _ID;
    [SerializeField] EnemySO _enemySO;
    [SerializeField] ScriptableInt _Reward_Exp;
    [SerializeField] ScriptableInt _Reward_Money;
    [SerializeField] MapSO _MapSO;
    [SerializeField] ScriptableBool _isFirst;
    [SerializeField] ScriptableBool _G;

    public void SubscribePlayer(AdvScenarioPlayer player)
    {
        Subscribe(player.Engine);
    }

    void Subscribe(AdvEngine engine)
    {
        // On first play, MobName is set to a fixed name only for IDs of 11 or more, and an ID
        // below 11 leaves it unchanged; otherwise MobName comes from the enemy list indexed by the
        // ID.
        _isFirst.RuntimeValue.Subscribe(x =>
        {
            if (x == true)
            {
                if (_ID.GetValue() >= 11)
                {
                    engine.Param.SetParameterString("MobName", "知らないおじさん");
                }
            }
            else
            {
                engine.Param.SetParameterString("MobName", _enemySO.Enemies[_ID.GetValue()].Name);
            }
        }).AddTo(this);

        _G.RuntimeValue.Subscribe(x =>
        {
            engine.Param.SetParameterBoolean(_G.name, x);
        }).AddTo(this);


        _ID.RuntimeValue.Subscribe(x =>
        {
            // Writing the ID also refreshes MobName, except on first play with an ID of 11 or more,
            // where the fixed name set above stays.
            engine.Param.SetParameterInt(_ID.name, _ID.GetValue());
            if (_isFirst.GetValue() && _ID.GetValue() >= 11) return;
            engine.Param.SetParameterString("MobName", _enemySO.Enemies[_ID.GetValue()].Name);
        }).AddTo(this);

        // The map parameter takes GetInt() rather than the emitted value, so the map is stored as
        // an integer.
        _MapSO.RuntimeValue.Subscribe(x =>
        {
            engine.Param.SetParameterInt(_MapSO.name, _MapSO.GetInt());
        }).AddTo(this);

        _Reward_Money.RuntimeValue.Subscribe(x =>
        {
            engine.Param.SetParameterInt(_Reward_Money.name, _Reward_Money.GetValue());
        }).AddTo(this);

        _Reward_Exp.RuntimeValue.Subscribe(x =>
        {
            engine.Param.SetParameterInt(_Reward_Exp.name, _Reward_Exp.GetValue());
        }).AddTo(this);

    }
}
