/*
 * Holds the current battle's enemy and turns its data into rewards stored in shared ScriptableInt
 * assets. SetEnemyModel must run before any method that reads _enemy. Experience and money first
 * pile up in Reward_Exp and Reward_Money, and SetRewardExp scales the experience by _Feeling.
 * GainExp and GainResultMoney then add those totals to _exp and _money without clearing them. The
 * voice methods map a scene ID to the keys that BGVControll watches.
 */
using System;
using NodeCanvas.Framework;
using UnityEngine;

public class BattleManager : MonoBehaviour
{  
    [SerializeField] ScriptableInt _success;
    [SerializeField] ScriptableInt _money;
    [SerializeField] ScriptableInt _exp;
    [SerializeField] ScriptableInt Reward_Exp;
    [SerializeField] ScriptableInt Reward_Money;
    [SerializeField] RandomUniqueValues RandomUniqueValues;

    [SerializeField] ScriptableInt _Feeling;

    EnemyModel _enemy;

    //G
    [SerializeField] ScriptableBool FlagG; 

    public void Initialize()
    {
  
    }

    public void SetEnemyModel(EnemyModel enemyModel)
    {
        _enemy = enemyModel;
    }

    /// <summary>
    /// Formidable enemies ignore max and always pass the fixed range 1 to 4 to SetRandom.
    /// </summary>
    public void SetFixedRandomValues(int max)
    {
        if (_enemy.Formidable)
        {
            //３択選ばせる
            RandomUniqueValues.SetRandom(3, 1, 4);
        }
        else
        {
            RandomUniqueValues.SetRandom(3, 1, max);
        }
    }

    public void GainCoutner()
    {
        _success.AddValue(1);
    }

    public void GainTalkExp()
    {
       Reward_Exp.AddValue(_enemy.EXP);
    }

    /// <summary>
    /// Negotiation grants twice the enemy's EXP, while talking grants it once.
    /// </summary>
    public void GainNegoExp()
    {
        Reward_Exp.AddValue(_enemy.EXP * 2);
    }

    /// <summary>
    /// Each point of feeling adds one percent. With feeling 50 and 100 stored experience, the bonus
    /// is 1.5 and the stored value becomes 150.
    /// </summary>
    public void SetRewardExp()
    {
        float bonus = 1 + (_Feeling.GetValue() * 0.01f);
        float buf = Reward_Exp.GetValue() * 1 * bonus;
        Reward_Exp.SetValue(buf);
    }

    /// <summary>
    /// Reward is always added, and OptionalReward is added only when isFirst is false.
    /// </summary>
    public void SetRewardMoney(bool isFirst = false)
    {
        Reward_Money.AddValue(_enemy.Reward);

        if (!isFirst)
        {
        Reward_Money.AddValue(_enemy.OptionalReward);
        }
    }

    public void GainExp()
    {
        _exp.AddValue(Reward_Exp.GetValue());
    }

    public void GainResultMoney()
    {
        _money.AddValue(Reward_Money.GetValue());
    }

    /// <summary>
    /// Scene IDs 10 to 16 map to keys ending in F here and in T in GetVoicePrefabSecond. ID 10 is
    /// the exception and gives "AT" in both. Any other ID throws InvalidOperationException.
    /// </summary>
    public string GetVoicePrefabFirst(int id)
    {
        switch (id)
        {
            //ラスボス
            case 10:
                return "AT";

            //シーン１
            case 11:
                return "BF";

            //シーン２
            case 12:
                return "CF";

            //シーン３
            case 13:
                return "DF";

            //シーン４
            case 14:
                return "EF";

            //シーン５
            case 15:
                return "FF";

            //シーン居眠り
            case 16:
                return "XF";

            default:
                throw new InvalidOperationException();
        }
    }

    public string GetVoicePrefabSecond(int id)
    {
        switch (id)
        {
            //ラスボス
            case 10:
                return "AT";

            //シーン１
            case 11:
                return "BT";

            //シーン２
            case 12:
                return "CT";

            //シーン３
            case 13:
                return "DT";

            //シーン４
            case 14:
                return "ET";

            //シーン５
            case 15:
                return "FT";

            //シーン居眠り
            case 16:
                return "XT";

            default:
                throw new InvalidOperationException();
        }
    }

    public ScenarioName GetAfterScenario()
    {
        return _enemy.AfterScenario;
    }

    public bool IsBoss()
    {
        return _enemy.IsBoss;
    }

    /// <summary>
    /// Fails only for a formidable enemy while FlagG is false. Every other case succeeds.
    /// </summary>
    public Status UseItem()
    {
        if(_enemy.Formidable && FlagG.GetValue() == false)
        {
            return Status.Failure;
        }
        
        return Status.Success;
    }
}
