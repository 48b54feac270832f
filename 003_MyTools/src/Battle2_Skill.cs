/*
 * Runs the battle command chosen on this clickable area: each click sends a "Skill" event to the
 * state machine, carrying a new SkillCommand from the configured command, which only holds a name.
 */
using UnityEngine;
using MyTools;
using NodeCanvas.StateMachines;
using ReactiveUI;

public class Skill : MonoBehaviour, IPointerClickArea
{
    [SubclassSelector,SerializeReference] IBattleCommnad command;

    [SerializeField] NodeCanvas.StateMachines.FSMOwner FSMOwner;
    public void OnClickArea()
    {
        CommandSelect();
    }

    public void CommandSelect()
    {
        FSMOwner.SendEvent<SkillCommand>("Skill", command.Get(), this);
    }

  

}


public class SkillCommand
{
    string _name;

    public SkillCommand(string name = "")
    {
        _name = name;
    }
    public string GetName()
    {
       return _name;
    }
}
