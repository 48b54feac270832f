/*
 * On click, if the target has an Enemy component, stores the enemy's ID as an int, passes its
 * model to the battle manager and sends "BattleStart".
 */
using UnityEngine;
using MyTools;
using NodeCanvas.StateMachines;
using ReactiveUI;

public class Talk : MonoBehaviour,IPointerClickArea
{
    [SerializeField] GameObject _target;
    [SerializeField] BattleManager BattleManager;
    [SerializeField] ScriptableInt ID;
    Enemy _enemy;
    [SerializeField] FSMOwner owner;

    public void OnClickArea()
    {
         _enemy = _target.GetComponent<Enemy>();
        if(_enemy)
        {
            int id;
            // If the ID is not numeric, the parse fails and 0 is stored.
            int.TryParse(_enemy.EnemyParameter.ID,out id);
            ID.SetValue(id);
            BattleManager.SetEnemyModel(_enemy.EnemyParameter);
            owner.SendEvent("BattleStart");
        }
    }

}
