/// <summary>
/// Who controls a side of a match; AI is its only mode.
/// </summary>
public enum PLAYER_MODE
{
    AI
}
