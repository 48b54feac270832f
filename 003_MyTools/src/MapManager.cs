/*
 * Shows the current map's sprite and tracks how many successes remain before the boss: remaining
 * is threshold minus done, recomputed when the done count changes or the threshold is raised.
 */
using System;
using UnityEngine;
using UniRx;
using DG.Tweening;

public class MapManager : MonoBehaviour
{
    [SerializeField] MapSO _MapSO;
    [SerializeField] SpriteRenderer SpriteRenderer;
    [SerializeField] ScriptableInt _counterDone;
    [SerializeField] ScriptableInt _counterLeft;
    [SerializeField] ScriptableInt _thresholdSO;
    [SerializeField] int _additiveValue = 2;
   

    public void Initialize()
    {
        ChangeSprite(_MapSO.GetCurrentMap());
        // The threshold starts at the current map's BossThreshold and resets here on each
        // Initialize.
        _thresholdSO.SetValue(_MapSO.GetCurrentMap().BossThreshold);

         _counterDone.ResetValue();
        _counterDone.RuntimeValue
        .Subscribe(x=>{
           OnSuccess(x);

        })
        .AddTo(this);
    }
    private void ChangeSprite(Map map)
    {
       
        SpriteRenderer.sprite = _MapSO.GetCurrentMap().Sprite;
    }
    public void OnSuccess(int num)
    {
       var leftRequirement = _thresholdSO.GetValue() - num;
         _counterLeft.SetValue(leftRequirement);
    }
    /// <summary>
    /// Raises the threshold and recomputes the remainder: threshold 3, one done, additive 2 gives 5
    /// - 1 = 4 left.
    /// </summary>
    public void ResetThreshold()
    {
        _thresholdSO.AddValue(_additiveValue);
        var leftRequirement = _thresholdSO.GetValue() - _counterDone.GetValue();
         _counterLeft.SetValue(leftRequirement);
         
    }
   

}
