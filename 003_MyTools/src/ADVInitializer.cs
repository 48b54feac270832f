/*
 * On start, hands the scenario value to the Utage initializer, then runs the scenario's command,
 * if set, whenever _AfterEventCommon fires.
 */
using UnityEngine;
using UtageIntegration;

public class ADVInitializer : MonoBehaviour
{
    [SerializeField] UtageInitializer UtageInitializer;
    [SerializeField] SOScenario SOScenario;

    void Start()
    {
        UtageInitializer.Initialize(SOScenario.GetValue());
        UtageInitializer._AfterEventCommon += () => SOScenario.Command?.Execute();
    }
}
