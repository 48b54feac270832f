/// <summary>
/// Marks an asset that is kept in ScriptablePersistanceList for the whole run.
/// </summary>
public interface IPersistSO
{
}
