namespace Gamestrap
{
    /// <summary>
    /// The game's scenes; each name is the scene's own.
    /// </summary>
    public enum ESceneNames
    {
        Home,
        Level,
        Lobby,
        Game,
        Stat,
        TestLobby
    }
}
