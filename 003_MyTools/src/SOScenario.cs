/*
 * Stores a pending scenario name and a button command, and adds itself to the persistence list
 * when enabled.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/SOScenario")]
public class SOScenario : ScriptableObject, IPersistSO
{
    [SerializeField] ScenarioName currentScenarioName;

    [SubclassSelector,SerializeReference] IButtonCommand _command;
    public ScenarioName GetValue()
    {
        return currentScenarioName;
    }

    private void OnEnable() {
        ScriptablePersistanceList.AddList(this);
    }

    public void SetValue(ScenarioName scenarioName)
    {
        currentScenarioName =scenarioName;
    }
    /// <summary>
    /// Passing true returns the name and then resets it to None, so a queued scenario is used once.
    /// </summary>
    public ScenarioName GetValue(bool erase = false)
    {
        var result = currentScenarioName;
        if(erase)
        {
            currentScenarioName = ScenarioName.None;
        }

        return result;
    }

    public void SetCommand(IButtonCommand command)
    {
        _command = command;
    }
    public IButtonCommand Command => _command;
   

 
}
