/// <summary>
/// Callbacks before and after a float value changes, plus hooks for reaching the maximum or
/// minimum.
/// </summary>
public interface IValueChangedEvent
{
    void BeforeChange(float value);
    void AfterChanged(float value);
    void OnMax(float value);
    void OnMin(float value);
}
