/// <summary>
/// Reads and writes a single boolean value through a get method and a set method.
/// </summary>
public interface IScriptableBool
{
    bool GetValue();
    void SetValue(bool check);
}
