using UnityEngine;
using game;
using beltezo;

/// <summary>
/// Runs a match in the Game scene: builds both armies from MatchInfo, steps the game logic once a
/// fixed update (so a time scale of 0 pauses it), keeps the score, and ends the match when a side
/// is wiped out or the time limit passes (a draw). It is also the factory of the unit views.
/// </summary>
public class GameManager : SceneSingleton<GameManager>, IUnitViewFactory
{
    /// <summary>
    /// Three minutes of logic frames, 25 a second.
    /// </summary>
    private const int TIME_LIMIT_FRAME = 25 * 180;
    /// <summary>
    /// Frames between the deciding moment and the end, so the last shots land.
    /// </summary>
    private const int END_DELAY_FRAME = 50;

    public GameObject _winPopup;

    private SIDE _winSide = SIDE.NONE;
    private IGameTask _endTask;
    private int _endFrame;
    private bool _matchEnd;

    public SIDE WinSide { get { return _winSide; } }

    private void Awake()
    {
        Initializer.Awake();
        Initializer.Init();
    }

    private void Start()
    {
        GameLogic.Init(this, MatchInfo._matchid);
        CreateArmy(SIDE.DOWN, 1);
        // The stage stores the enemy as if placed below; it fights from the mirrored side.
        CreateArmy(SIDE.UP, -1);
        GameLogic.Start();
    }

    private void CreateArmy(SIDE side, int sign)
    {
        foreach (UnitInfo info in MatchInfo.Info(side)._unitInfos)
            GameLogic.CreateUnit(info.uid, side, Stat.Get(info.uid), new Vector(info.pos._x * sign, info.pos._y * sign));
    }

    public IUnitView OnCreate(UID uid)
    {
        return MyPool.Instantiate(Res.GetPrefab(uid)).GetComponent<UnitController>();
    }

    private void FixedUpdate()
    {
        if (_matchEnd) return;

        // The UI has started by the first step.
        if (GameLogic.Frame == 0)
            GameUI.Instance.SetNation(MatchInfo.Down._nation, MatchInfo.Up._nation);

        GameLogic.Update();

        int down = GameLogic.GetUnitCount(SIDE.DOWN);
        int up = GameLogic.GetUnitCount(SIDE.UP);
        GameUI.Instance.SetScore(down, up);

        if (_endTask == null && (down == 0 || up == 0 || GameLogic.Frame >= TIME_LIMIT_FRAME))
        {
            if (down > 0 && up == 0)
                _winSide = SIDE.DOWN;
            else if (up > 0 && down == 0)
                _winSide = SIDE.UP;
            _endTask = new GameTaskEnd();
            _endFrame = GameLogic.Frame + END_DELAY_FRAME;
        }

        if (_endTask != null && GameLogic.Frame >= _endFrame)
            _endTask.Do();
    }

    /// <summary>
    /// Shows the result and the popup, pays the gems of GemTable, and unlocks the next level after
    /// a level won.
    /// </summary>
    public void SetMatchEnd()
    {
        _matchEnd = true;

        int gem;
        if (_winSide == SIDE.DOWN)
        {
            GameUI.Instance.End(Lang.Get("WIN"));
            gem = GemTable.GetLevelWin();
            if (MatchInfo._gameMode == GAME_MODE.LEVEL)
                GameData.SetLastLevel(Mathf.Max(GameData.GetLastLevel(), GameData.GetCurrentLevel() + 1));
        }
        else if (_winSide == SIDE.UP)
        {
            GameUI.Instance.End(Lang.Get("LOSE"));
            gem = GemTable.GetLevelLose();
        }
        else
        {
            GameUI.Instance.End(Lang.Get("DRAW"));
            gem = GemTable.GetLevelDraw();
        }
        GameData.AddGem(gem);

        _winPopup.SetActive(true);
        GameUI.Instance.SetWinPopup(_winPopup);
    }
}
