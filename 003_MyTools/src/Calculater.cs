/*
 * Rolls whether a negotiation succeeds, using the enemy ID, feeling, level and flags held in
 * shared ScriptableInt and ScriptableBool assets.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;

public class Calculater : MonoBehaviour
{
    [SerializeField] ScriptableInt _ID;
    [SerializeField] ScriptableInt _feeling;
    [SerializeField] ScriptableInt _lv;
    [SerializeField] EnemySO _enemySO;
    [SerializeField] ScriptableBool _hasSeenTutorial;
    [SerializeField] ScriptableInt _counter;
    [SerializeField] ScriptableBool _G;
    //初めて商談するときは絶対成功する
    //敵のIDとそのレベルで成功確率を獲得gを獲得してるかどうか
    //1でOK 0でNGの成功率計算
    public bool Nego()
    {
        //G持ってたらno判定出さない
        if (_G.GetValue() == false && _ID.GetValue() == 6) return false;

        //G持ってたらno判定出さない
        if (_G.GetValue() == false && _ID.GetValue() == 8) return false;

        // If the tutorial is unseen, feeling is 30 or more and the counter is zero, the roll is
        // skipped and the negotiation succeeds.
        if (_hasSeenTutorial.GetValue() == false && _feeling.GetValue() >= 30 && _counter.GetValue() == 0) return true;

        float BaseProbability = _enemySO.Enemies[_ID.GetValue()].BaseProbability;
        float progress = _feeling.GetValue() * 1f / (_feeling.GetMaxValue() * 1f);
        float feel = Mathf.Clamp(1 + _lv.GetValue() * 0.02f, 1.0f, 1.5f);

        // Example: base 0.2, feeling 50 of 100 and level 10 give 0.2 + 0.5 × 1.2 = 0.8, so num is
        // 80. Level 25 or more caps the multiplier at 1.5.
        int num = Mathf.Clamp(Mathf.RoundToInt((BaseProbability + progress * feel) * 100), 0, 100);

        // Random.Range(0, 100) yields 0 to 99, so num 80 succeeds 80% of the time, 100 always
        // succeeds and 0 never does.
        if (num > Random.Range(0, 100))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
