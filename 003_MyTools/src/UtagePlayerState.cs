/// <summary>
/// Playback state: stopped, playing or paused.
/// </summary>
public enum UtagePlayerState : int
{
    Stop, Playing, Pause
}
