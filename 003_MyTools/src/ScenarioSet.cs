/*
 * Stores the chosen scenario in _SOScenario, along with the follow-up command when one is set. It
 * then loads ADVScene unless _jumpToADV is off.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UnityEngine;

public class ScenarioSet : IButtonCommand
{
    [SerializeField] private ScenarioName _scenarioName;
    [SerializeField] private SOScenario _SOScenario;
    [SerializeReference,SubclassSelector] IButtonCommand _setCommand;
    [SerializeField] bool _jumpToADV = true;

    public void Execute()
    {
        _SOScenario.SetValue(_scenarioName);

        if (_setCommand != null) _SOScenario.SetCommand(_setCommand);

        if (_jumpToADV) SceneChanger.LoadAsync(SceneName.ADVScene).Forget();
    }
}
