/// <summary>
/// Supplies a SkillCommand to its caller through one Get method.
/// </summary>
public interface IBattleCommnad
{
    SkillCommand Get();
}
