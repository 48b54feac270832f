/// <summary>
/// Playlist name strings passed to MasterAudio, each equal to its field name.
/// </summary>
public static class PLAYLIST
{
    public static readonly string BGM = "BGM";
    public static readonly string Battle = "Battle";
}
