/// <summary>
/// Fixed group-name strings, each equal to its field name, kept in one place.
/// </summary>
public static class GROUPNAME
{
    public static readonly string SE = "SE";
    public static readonly string BGM = "BGM";
    public static readonly string Voice = "Voice";
    public static readonly string Ambience = "Ambience";
    public static readonly string HSE = "HSE";
}
