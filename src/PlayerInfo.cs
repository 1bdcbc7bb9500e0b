using System.Collections.Generic;
using game;

/// <summary>
/// One side of a match: who plays it, its nation and its army.
/// </summary>
public class PlayerInfo
{
    public PLAYER_MODE _mode;
    public int _id;
    public string _name;
    public int _value;
    public NATION _nation;
    public List<UnitInfo> _unitInfos = new List<UnitInfo>();

    public void Init(PLAYER_MODE mode, int id, string name, int value, NATION nation, List<UnitInfo> unitInfos)
    {
        _mode = mode;
        _id = id;
        _name = name;
        _value = value;
        _nation = nation;
        _unitInfos = unitInfos;
    }
}
