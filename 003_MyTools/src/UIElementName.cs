/// <summary>
/// Names UI elements, and the members take default int values starting at 0.
/// </summary>
public enum UIElementName : int
{
    Injection, Lock, Wear, SwimWear, Naked, CameraReset, Heart, HPP, Fever, Setting, Help, ScaleUp, Normal
}
