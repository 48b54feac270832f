/// <summary>
/// Enums naming BGM tracks, sound effects, audio bus groups and a position tag.
/// </summary>
public enum BGM : int
{
    None, Title, Fank, Urban, Battle, Cafe, Relax, Day
}





public enum SE : int
{
    Enter, Click, Cancel, None, Jingle, Up, Hit
}

public enum BUSGroup : int
{
    BGV, SE, BGM, Voice, HSE
}

public enum PostionTagName : int
{
    Get
}
