/*
 * Sends the FSM event "Play", carrying _scenarioName, to _FSMOwner when executed.
 */
using NodeCanvas.StateMachines;
using UnityEngine;

public class SendFSMEvent_Scenaro : IButtonCommand
{
    [SerializeField] FSMOwner _FSMOwner;
    [SerializeField] ScenarioName _scenarioName;

    public void Execute()
    {
        _FSMOwner.SendEvent("Play", _scenarioName, this);
    }
}
