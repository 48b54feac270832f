/// <summary>
/// ボタンのコマンド（お決まりのやつ）
/// </summary>
public interface IButtonCommand
{
    /// <summary>
    /// Called with no arguments, so any data it needs must be held by the implementer.
    /// </summary>
    void Execute();
}
