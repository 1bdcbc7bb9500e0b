/*
 * Edits a test stage layout. A click adds or removes a unit on a grid cell, the running coin total
 * is pushed to TestLobbyUI, and the layout can be written to or read from a binary stage file
 * under Data/Stage. _unitInfoObjs is the single list of placed units: each entry keeps its UID, 2D
 * position and spawned object, and every change to the list ends with UpdateMoney. Spawned units
 * have UnitController disabled so they stay still.
 */
using System.Collections.Generic;
using System.IO;
using beltezo;
using game;
using UnityEngine;

public class TestLobbyManager : SceneSingleton<TestLobbyManager>
{
    private List<UnitInfoObj> _unitInfoObjs = new List<UnitInfoObj>();

    private void Awake()
    {
        Initializer.Awake();
        Initializer.Init();
    }

    private void Start()
    {
        Util.DrawDownGrid(1, 1);
    }

    public void AddUnit(UID uid, Vector3 pos)
    {
        // Snaps to cell centers. x is truncated toward zero and then moved half a cell away from
        // zero, so 3.7 becomes 3.5 and -3.7 becomes -3.5. z always has 0.5 subtracted after
        // truncation, so 2.3 becomes 1.5 and -2.3 becomes -2.5.
        float x = (int)pos.x + (pos.x < 0 ? -0.5f : 0.5f);
        float z = (int)pos.z - 0.5f;
        pos.Set(x, 0, z);

        // A click on an occupied cell removes the first unit whose rect contains the point instead
        // of adding one, so clicking a cell twice toggles it.
        for (int i = 0; i < _unitInfoObjs.Count; i++)
        {
            if (_unitInfoObjs[i].CheckInRect(pos))
            {
                Destroy(_unitInfoObjs[i].obj);
                _unitInfoObjs.RemoveAt(i);
                UpdateMoney();
                return;
            }
        }

        GameObject prefab = Res.GetPrefab(uid);
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
        obj.GetComponent<UnitController>().enabled = false;
        _unitInfoObjs.Add(new UnitInfoObj(uid, pos.ToD2Vector(), obj));
        UpdateMoney();
    }

    public void LoadUnit(UID uid, Vector3 pos)
    {
        // Places the unit exactly at pos, with no snapping and no occupancy check, as used when
        // reading a saved stage.
        GameObject prefab = Res.GetPrefab(uid);
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
        obj.GetComponent<UnitController>().enabled = false;
        _unitInfoObjs.Add(new UnitInfoObj(uid, pos.ToD2Vector(), obj));
        UpdateMoney();
    }

    public void ClearAll()
    {
        for (int i = 0; i < _unitInfoObjs.Count; i++)
        {
            Destroy(_unitInfoObjs[i].obj);
        }
        _unitInfoObjs.Clear();
        UpdateMoney();
    }

    public void Save(int no, string nation, int salary)
    {
        List<UnitInfo> list = GetUnitInfos();
        stage.StageData data = new stage.StageData();
        data.no = no;
        // Compares the nation string against the NATION enum names. If none match, data.nation
        // keeps whatever value a new StageData starts with.
        foreach (string nationName in game.NATION.GetNames(typeof(game.NATION)))
        {
            if (nation == nationName)
            {
                data.nation = (int)game.NATION.Parse(typeof(game.NATION), nation);
                break;
            }
        }
        data.salary = salary;

        foreach (UnitInfo ui in list)
        {
            stage.UnitInfo info = new stage.UnitInfo();
            info.uid = (int)ui.uid;
            info.x = ui.pos._x;
            info.y = ui.pos._y;
            data.unitInfos.Add(info);
        }

        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        data.Pack(bw);
        bw.Flush();
        ms.Flush();
        byte[] bytes = ms.ToArray();

        string curDir = Directory.GetCurrentDirectory();
        // The file name is the stage number, so stage 3 is written as 3.bytes under
        // Assets/Resources/Data/Stage, relative to the current working directory.
        File.WriteAllBytes(curDir + "/Assets/Resources/Data/Stage/" + no + ".bytes", bytes);
        Debug.Log(">>>>> write complete:" + no);
    }
    
    public void LoadNationSalary(string no, out int nation, out int salary)
    {
        // Resources.Load takes the path without an extension, so "3" loads Data/Stage/3.bytes as a
        // TextAsset. The whole stage is unpacked just to read nation and salary.
        TextAsset textAsset = Resources.Load<TextAsset>("Data/Stage/" + no);
        MemoryStream ms = new MemoryStream(textAsset.bytes);
        BinaryReader br = new BinaryReader(ms);
        stage.StageData data = new stage.StageData();
        data.Unpack(br);

        nation = data.nation;
        salary = data.salary;
    }

    public void LoadUnit(string no)
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Data/Stage/" + no);
        MemoryStream ms = new MemoryStream(textAsset.bytes);
        BinaryReader br = new BinaryReader(ms);
        stage.StageData data = new stage.StageData();
        data.Unpack(br);

        beltezo.Vector pos = new beltezo.Vector();
        // Saved units are added to the current layout, which is not cleared first, so loading onto
        // existing units keeps both sets.
        foreach (stage.UnitInfo ui in data.unitInfos)
        {
            pos.Set(ui.x, ui.y);
            LoadUnit((UID)ui.uid, pos.ToVector3(0));
        }
    }

    private void UpdateMoney()
    {
        int money = 0;

        for (int i = 0; i < _unitInfoObjs.Count; i++)
        {
            // The total is recomputed from scratch as the sum of _coin over every placed unit.
            money += Stat.Get(_unitInfoObjs[i].uid)._coin;
        }
        TestLobbyUI.Instance.UpdateMoney(money);
    }

    private List<UnitInfo> GetUnitInfos()
    {
        List<UnitInfo> list = new List<UnitInfo>();
        for (int i = 0; i < _unitInfoObjs.Count; i++)
        {
            list.Add(new UnitInfo(_unitInfoObjs[i].uid, _unitInfoObjs[i].pos));
        }
        return list;
    }
}
