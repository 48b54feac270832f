/*
 * Sets up the scenario player when the intermission starts, then plays at most one scenario,
 * choosing the opening first, then the ending, then a queued one. The UI canvas stays hidden while
 * a scenario runs and is shown right away if none is chosen.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UtageIntegration;
using UniRx;

public class IntermissionInitializer : MonoBehaviour
{
    [SerializeField] UtageInitializer _utageInitializer;
    [SerializeField] CanvasGroup uiCanvas;
    [SerializeField] IntermissionFlagChecker _flagChecker;
    [SerializeField] ScriptableBool _op;
    [SerializeField] ScriptableBool _ed;
    [SerializeField] SOScenario _SOScenario;

    void Start()
    {
       Initialize().Forget();
    }

    private async UniTaskVoid Initialize()
    {
        uiCanvas.OFF();
        // These handlers hide the UI before each scenario event and show it after, so once a
        // scenario is published, its end brings the UI back.
        _utageInitializer._BeforeEventCommon += ()=> uiCanvas.OFF();
        _utageInitializer._AfterEventCommon += ()=> uiCanvas.ON();
        _utageInitializer.Initialize(ScenarioName.None);

        // The flag checks below wait until the scenario player has finished initializing.
        await _utageInitializer.InitializingTask;

        if(!_flagChecker.HasSeenOP())
        {
            MessageBroker.Default.Publish(new ScenarioPlayMessage()
            {
                scenarioName = ScenarioName.OP1,
                afterEvent = () => _op.SetValue(true)
            });
            return;
        }
        // The ending plays only if it has not been seen and every event flag is set.
        if(!_flagChecker.HasSeenED() && _flagChecker.AllEvent())
        {
            MessageBroker.Default.Publish(new ScenarioPlayMessage()
            {
                scenarioName = ScenarioName.ED,
                afterEvent = () => _ed.SetValue(true)
            });
            return;
        }
        // A queued scenario is checked only after the OP and ED checks. Reading it with true
        // clears it, so it plays once.
        if(_SOScenario.GetValue() != ScenarioName.None)
        {
            MessageBroker.Default.Publish(new ScenarioPlayMessage()
            {
                scenarioName = _SOScenario.GetValue(true)
            });
            return;
        }

        uiCanvas.ON();

    }
}
