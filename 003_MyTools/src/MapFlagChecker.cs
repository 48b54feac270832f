/*
 * Unlocks map flags one at a time: each flag that is still locked waits about 0.05 s, then is set
 * if its condition flag is on.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

public class MapFlagChecker : MonoBehaviour
{
    [SerializeField] ScriptableInt _level;
    [SerializeField] MapFlag[] _scriptableBools;

    /// <summary>
    /// The awaits make the checks run in array order, one after another.
    /// </summary>
    public async void Initialize()
    {
        foreach (var item in _scriptableBools)
        {
            await Check(item);
        }
    }

    private async UniTask Check(MapFlag mapFlag)
    {
        if(mapFlag.SO.GetValue())//開放済みなら処理しない
        return;
        // The delay is cancelled if this object is destroyed.
        await UniTask.Delay(System.TimeSpan.FromSeconds(0.05f), false, PlayerLoopTiming.Update, this.GetCancellationTokenOnDestroy()) ;//アップデートを待ちます
        
        if(mapFlag.ConditoinFlag.GetValue())//そのフラグがONだったら
        {
            mapFlag.SO.SetValue(true);
        }
     
    }
}
[System.Serializable]
public class MapFlag
{
    public ScriptableBool SO;
    public ScriptableBool ConditoinFlag;
}
