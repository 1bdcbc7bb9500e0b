using game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage editor's panel: the unit to place, the cost total, and saving or loading the stage
/// whose number, nation and salary are in the input fields.
/// </summary>
public class TestLobbyUI : SceneSingleton<TestLobbyUI>
{
    public InputField _no;
    public InputField _nation;
    public InputField _salary;
    public Text _money;

    private UID _selected = UID.U_Rifle;

    public void Select(UID uid)
    {
        _selected = uid;
    }

    public void AddUnit(Vector3 pos)
    {
        TestLobbyManager.Instance.AddUnit(_selected, pos);
    }

    public void UpdateMoney(int money)
    {
        _money.text = money.ToString("#,##0");
    }

    public void Save()
    {
        TestLobbyManager.Instance.Save(System.Convert.ToInt32(_no.text), _nation.text, System.Convert.ToInt32(_salary.text));
    }

    public void Load()
    {
        int nation;
        int salary;
        TestLobbyManager.Instance.ClearAll();
        TestLobbyManager.Instance.LoadNationSalary(_no.text, out nation, out salary);
        _nation.text = ((NATION)nation).ToString();
        _salary.text = salary.ToString();
        TestLobbyManager.Instance.LoadUnit(_no.text);
    }
}
