/*
 * On a click-area event, sends the FSM event "Run" with the value "CheckMap" to FSMOwner.
 */
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ReactiveUI;
using UnityEngine;

public class CheckMap : MonoBehaviour,IPointerClickArea
{
    [SerializeField] FSMOwner FSMOwner;

    public void OnClickArea()
    {
        FSMOwner.SendEvent("Run","CheckMap", this);
    }
}
