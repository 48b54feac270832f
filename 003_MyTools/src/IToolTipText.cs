/// <summary>
/// Fills a tooltip with up to three optional strings, each defaulting to null.
/// </summary>
public interface IToolTipText
{
    void SetText(string A = null, string B = null, string C = null);
}
