/// <summary>
/// Selects whether a save screen or slot performs a save or a load.
/// </summary>
public enum SaveLoad : int
{
    Save, Load
}
