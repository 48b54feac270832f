/*
 * Drives the enemy slots in _target, adding an Enemy component to any slot that lacks one. Set
 * shows enemies drawn from the current map's shuffled mob list. SetBoss hides every slot and shows
 * only the map's boss in the middle slot.
 */
using System.Linq;
using UnityEngine;

public class EnemySetter : MonoBehaviour
{
    [SerializeField] GameObject[] _target = new GameObject[3];
    [SerializeField] EnemySO EnemySO;
    [SerializeField] MapSO MapSO;
    [SerializeField] FlagChecker  FlagChecker;

    public void Initialize()
    {
        DismissAll();
    }

    public void Set()
    {
        //マップの敵のIDをシャッフルして配列に放り込む
        int[] result = MapSO.GetCurrentMap().Mobs.OrderBy(_ => System.Guid.NewGuid()).ToArray();

        // Slot i gets the i-th shuffled mob ID, so the mob list needs at least as many entries as
        // there are slots.
        foreach ((GameObject item, int index) in _target.Select((item, index) => (item, index)))
        {
            var obj = item.GetComponent<Enemy>() ?? item.AddComponent<Enemy>();
            //1. 消す
            obj.Dismiss();

            //2. 要素を更新
            obj.Initialize(EnemySO.Enemies[result[index]]);
        }
    }

    public void DismissAll()
    {
        foreach (GameObject elem in _target)
        {
            var obj = elem.GetComponent<Enemy>() ?? elem.AddComponent<Enemy>();
            obj.Dismiss();
        }
    }

    public void SetBoss()
    {
        DismissAll();
        var obj = _target[1].GetComponent<Enemy>();
        if (obj == null)
        {
            obj = _target[1].AddComponent<Enemy>();
        }

        var id = MapSO.GetCurrentMap().BossID;
        // Passes as isFirst whether FlagChecker reports this boss ID as seen, which chooses the
        // placeholder label.
        var isFirst = FlagChecker.HasSeenThatH(id.ToString());
        obj.BossInitialize(EnemySO.Enemies[id], isFirst);
    }
}
