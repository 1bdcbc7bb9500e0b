/*
 * Holds the static match setup that the game scene reads. Two PlayerInfo slots are indexed by
 * SIDE, alongside the game mode, both sides, the match id and a server address. Setting fills in
 * the mode, the sides and the id, and SettingPVP also stores the IP and port.
 */
using System;
using game;

public static class MatchInfo
{
    static PlayerInfo[] _infos = new PlayerInfo[2] { new PlayerInfo(), new PlayerInfo() };

    static public GAME_MODE _gameMode;
    static public game.SIDE _mySide;
    static public game.SIDE _oppSide;

    static public int _matchid;
    static public string _gameIp;
    static public int _gamePort;

    /// <summary>
    /// The array index is the SIDE's integer value, so SIDE values must be 0 or 1.
    /// </summary>
    static public PlayerInfo Info(game.SIDE side) { return _infos[(int)side]; }
    static public PlayerInfo Me { get { return _infos[(int)_mySide]; } }
    static public PlayerInfo Opponent { get { return _infos[(int)_oppSide]; } }
    static public PlayerInfo Down { get { return _infos[(int)SIDE.DOWN]; } }

    static public PlayerInfo Up { get { return _infos[(int)SIDE.UP]; } }

    static Random _rand = new Random();

    static public void Setting(GAME_MODE gameMode, game.SIDE mySide)
    {
        // The random id lies in [1, int.MaxValue), so it is never 0 or negative.
        Setting(gameMode, mySide, _rand.Next(1, int.MaxValue));
    }

    static public void Setting(GAME_MODE gameMode, game.SIDE mySide, int matchid)
    {
        _gameMode = gameMode;
        _mySide = mySide;
        // Any side other than DOWN gives DOWN as the opponent.
        _oppSide = (SIDE)((_mySide == SIDE.DOWN) ? SIDE.UP : SIDE.DOWN);
        _matchid = matchid;
    }

    static public void SettingPVP(GAME_MODE gameMode, game.SIDE mySide, int matchid,
                                    string gameIp, int gamePort)
    {
        Setting(gameMode, mySide, matchid);
        _gameIp = gameIp;
        _gamePort = gamePort;
    }
}
