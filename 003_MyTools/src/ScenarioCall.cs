/*
 * Publishes a ScenarioPlayMessage naming _scenarioName on UniRx's default MessageBroker, for any
 * subscriber to handle.
 */
using UniRx;
using UnityEngine;
using UtageIntegration;

public class ScenarioCall : IButtonCommand
{
    [SerializeField] private ScenarioName _scenarioName;

    public void Execute()
    {
        MessageBroker.Default.Publish(new ScenarioPlayMessage {scenarioName = _scenarioName});
    }
}
