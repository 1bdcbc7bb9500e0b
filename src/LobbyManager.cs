/*
 * Runs the unit placement board shown before a battle. On wake it loads the current level's stage
 * file, takes the coin budget and the opponent nation from it, and spawns the opponent's units
 * mirrored through the origin. AddUnit toggles one of the player's units at a clicked point: it
 * removes a unit whose rect holds the point, or it pays for and spawns the selected unit.
 * UpdateMoney then recomputes the total spent. StartPvE turns both rosters into MatchInfo entries
 * and loads the Game scene, while LobbyUI reads MaxMoney and is handed the spent total for its
 * labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using game;

public class LobbyManager : SceneSingleton<LobbyManager>
{
    /// <summary>
    /// Placement bounds for the player's half of the board are x in [-26, 26] and z in [-40, 0],
    /// both inclusive, and AddUnit ignores clicks outside them.
    /// </summary>
    private const int MIN_Z = -40;
    private const int MAX_Z = 0;
    private const int MIN_X = -26;
    private const int MAX_X = 26;
    /// <summary>
    /// Fraction of MaxMoney that LobbyUI shows as the ad reward, so a budget of 100 displays 30.
    /// </summary>
    public const float AdMovieMoney = 0.3f;
    public int num;
    /// <summary>
    /// Sum of _coin over the placed units, recomputed in full by UpdateMoney after every change and
    /// never adjusted by increments.
    /// </summary>
    private int _curUsed;
    private int _maxCoin;
    private NATION _oppNation;
    private List<UnitInfoObj> _myUnitInfoObj = new List<UnitInfoObj>();
    private stage.StageData _stageData;
    private bool _adMovieFlag;
    public Text coin;

    void Awake()
    {
        Initializer.Awake();
        Initializer.Init();

        _curUsed = 0;
        _myUnitInfoObj.Clear();
        // The budget is set here in Awake, so it is in place before any Start method, including
        // LobbyUI's first money label, reads MaxMoney.
        GetLevel(GameData.GetCurrentLevel());
    }

    void Start()
    {
        Util.DrawDownGrid(2, 2);
    }

    public void AddUnit(Vector3 pos)
    {
        // Placement is blocked while the current level is beyond the last level.
        if (SceneSingleton<LobbyUI>.Instance.CheckLevel() == false) return;

        UID uid = SceneSingleton<LobbyUI>.Instance.Selected;

        if (uid == UID.None) return;
        if (pos.x < MIN_X || pos.x > MAX_X) return;
        if (pos.z < MIN_Z || pos.z > MAX_Z) return;

        // A click inside an existing unit's rect removes that unit and places nothing, so clicking
        // the same spot twice toggles it; only the first matching unit is removed.
        for (int i = 0; i < _myUnitInfoObj.Count; i++)
        {
            if (_myUnitInfoObj[i].CheckInRect(pos))
            {
                Destroy(_myUnitInfoObj[i].obj);
                _myUnitInfoObj.RemoveAt(i);

                UpdateMoney();
                return;
            }
        }

        // With _maxCoin 100 and _curUsed 80, a unit costing 30 gives 110 > 100 and is rejected,
        // while a cost of 20 gives exactly 100 and is allowed.
        if (Stat.Get(uid)._coin + _curUsed > _maxCoin)
        {
            SceneSingleton<LobbyUI>.Instance.ShowPopupMessage("Not enough money");
            return;
        }

        GameObject prefab = Res.GetPrefab(uid);
        GameObject obj = Instantiate(prefab, pos, Util.ToQuaternion(BaseUnit.GetRotationBySide(SIDE.DOWN)));

        // The controller is disabled so the unit stays inert on the board; unit types other than
        // H, L and M keep the BoxCollider's default size.
        obj.GetComponent<UnitController>().enabled = false;
        obj.layer = (int)LAYER.Unit;

        BoxCollider coll = obj.AddComponent<BoxCollider>();
        Props prop = Stat.Get(uid);
        if (prop._type == UNIT_TYPE.H)
        {
            coll.center = new Vector3(0, 0.5f, 0);
            coll.size = new Vector3(0.5f, 1.0f, 0.5f);
        }
        else if (prop._type == UNIT_TYPE.L)
        {
            coll.center = new Vector3(0, 0.7f, 0);
            coll.size = new Vector3(1.4f, 1.4f, 1.4f);
        }
        else if (prop._type == UNIT_TYPE.M)
        {
            coll.center = new Vector3(0, 0.8f, 0);
            coll.size = new Vector3(2f, 1.6f, 2f);
        }

        // The stored 2D position is what CheckInRect tests later clicks against and what
        // GetMyUnitInfos passes to the match.
        _myUnitInfoObj.Add(new UnitInfoObj(uid, Util.ToD2Vector(pos), obj));

        UpdateMoney();
    }

    /// <summary>
    /// Opponent units face the UP side's rotation and are not added to _myUnitInfoObj, so ClearAll
    /// and the budget leave them alone.
    /// </summary>
    public void AddOppUnit(UID uid, Vector3 pos)
    {
        GameObject prefab = Res.GetPrefab(uid);
        GameObject obj = Instantiate(prefab, pos, Util.ToQuaternion(BaseUnit.GetRotationBySide(SIDE.UP)));

        obj.GetComponent<UnitController>().enabled = false;
    }

    public void ClearAll()
    {
        for (int i = 0; i < _myUnitInfoObj.Count; i++)
            Destroy(_myUnitInfoObj[i].obj);

        _myUnitInfoObj.Clear();
        UpdateMoney();
    }

    public int GetMyUnitCount() { return _myUnitInfoObj.Count; }
    public int CurrentMoney { get { return _maxCoin - _curUsed; } }
    public int MaxMoney { get { return _maxCoin; } }

    public void AddCoin()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.AddCoin, new AndroidTool.AdCallBack(SucceedAddCoin));
    }

    /// <summary>
    /// The coin label is parsed with Convert.ToInt32, so it must hold a plain integer with no
    /// thousands separators; the 20 coins go to both the label and the budget.
    /// </summary>
    public void SucceedAddCoin()
    {
        num = System.Convert.ToInt32(coin.text);
        num += 20;
        coin.text = num.ToString();
        _maxCoin += 20;
    }

    public bool AdMovie
    {
        get { return _adMovieFlag; }
        // Once the flag is true, every later set is ignored, so it can never go back to false;
        // each accepted set refreshes the salary label.
        set
        {
            if (_adMovieFlag) return;

            _adMovieFlag = value;
            SceneSingleton<LobbyUI>.Instance.UpdateMoney(_curUsed);
        }
    }

    /// <summary>
    /// Our roster takes the DOWN slot and the stage's roster takes the UP slot with the stage
    /// nation; the shorter Setting overload picks a random match id.
    /// </summary>
    public void StartPvE(NATION myNation)
    {
        List<UnitInfo> myUnitInfos = GetMyUnitInfos();
        List<UnitInfo> opponentUnitInfos = GetOpponentUnitInfos();

        MatchInfo.Down.Init(PLAYER_MODE.AI, 0, "name1", 10, myNation, myUnitInfos);
        MatchInfo.Up.Init(PLAYER_MODE.AI, 1, "name2", 10, _oppNation, opponentUnitInfos);
        MatchInfo.Setting(GAME_MODE.LEVEL, SIDE.DOWN);

        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// The fresh sum goes to LobbyUI first, which shows MaxMoney minus it, and is then stored in
    /// _curUsed for the next budget check.
    /// </summary>
    private void UpdateMoney()
    {
        int salary = 0;
        for (int i = 0; i < _myUnitInfoObj.Count; i++)
            salary += Stat.Get(_myUnitInfoObj[i].uid)._coin;

        SceneSingleton<LobbyUI>.Instance.UpdateMoney(salary);

        _curUsed = salary;
    }

    private List<UnitInfo> GetMyUnitInfos()
    {
        List<UnitInfo> info = new List<UnitInfo>();
        for (int i = 0; i < _myUnitInfoObj.Count; i++)
            info.Add(new UnitInfo(_myUnitInfoObj[i].uid, _myUnitInfoObj[i].pos));

        return info;
    }

    private List<UnitInfo> GetOpponentUnitInfos()
    {
        List<UnitInfo> info = new List<UnitInfo>();
        // Opponent positions are reported here as stored in the stage data, while GetLevel spawns
        // the visible units at the negated coordinates.
        beltezo.Vector pos = new beltezo.Vector();

        foreach (stage.UnitInfo i in _stageData.unitInfos)
        {
            pos.Set(i.x, i.y);
            info.Add(new UnitInfo((UID)i.uid, pos));
        }

        return info;
    }

    private void GetLevel(int level)
    {

        // Level 3 loads Resources/Data/Stage/3; if no such asset exists, Resources.Load returns
        // null and reading item.bytes throws.
        TextAsset item = Resources.Load<TextAsset>("Data/Stage/" + System.Convert.ToString(level));
        System.IO.MemoryStream ms = new System.IO.MemoryStream(item.bytes);
        System.IO.BinaryReader reader = new System.IO.BinaryReader(ms);

        _stageData = new stage.StageData();
        _stageData.Unpack(reader);

        _maxCoin = _stageData.salary;
        _oppNation = (NATION)_stageData.nation;

        beltezo.Vector pos = new beltezo.Vector();
        foreach (stage.UnitInfo i in _stageData.unitInfos)
        {
            // Negating both coordinates mirrors the stage position through the origin, so a stored
            // (5, 10) spawns at (-5, -10).
            pos.Set(-i.x, -i.y);
            AddOppUnit((UID)i.uid, Util.ToVector3(pos, 0));
        }
    }
}
