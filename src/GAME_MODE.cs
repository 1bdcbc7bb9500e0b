/// <summary>
/// Match modes; only a win in LEVEL mode unlocks the next level.
/// </summary>
public enum GAME_MODE
{
    LEVEL,
    CUSTOM
}
