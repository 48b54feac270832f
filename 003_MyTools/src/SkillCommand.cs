/*
 * Defines five battle commands, each returning a new SkillCommand with its own fixed name, for a
 * Skill component to pick through its serialized command field.
 */
using UnityEngine;

public class CommandTalk : IBattleCommnad
{
    public SkillCommand Get()=>new SkillCommand("Talk");
   
}

public class CommandNegotiate : IBattleCommnad
{
   public SkillCommand Get()=>new SkillCommand("Nego");
}

public class CommandHeal : IBattleCommnad
{
   public SkillCommand Get()=>new SkillCommand("Heal");

}

public class CommandUp : IBattleCommnad
{
   public SkillCommand Get()=> new SkillCommand("Up");

}

public class CommandCancel: IBattleCommnad
{
    public SkillCommand Get()=> new SkillCommand("Cancel");
}
