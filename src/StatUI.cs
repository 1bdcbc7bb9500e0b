/*
 * Drives the unit stat screen. Picking a nation fills up to twenty unit buttons, clicking a button
 * shows that unit's name, art, text and stat rows, and a buy button spends gems on locked units.
 * OnNationChanged reloads _uidList and the cards, then clicks UnitButton0, so ShowStat always has
 * a valid selection. _selected indexes both _uidList and the UnitButtonN child names, so the two
 * must stay aligned. Awake runs Initializer before Start reads GameData.
 */
using System;
using System.Collections.Generic;
using game;
using UnityEngine;
using UnityEngine.UI;

public class StatUI : SceneSingleton<StatUI>
{
    /// <summary>
    /// Index into _uidList, and also the numeric suffix of the highlighted UnitButton child. It
    /// starts at 0 to match the button clicked on nation load.
    /// </summary>
    private int _selected = 0;
    private List<UID> _uidList = new List<UID>();
    private Text _gemText;
    private GameObject _buyObj;
    private Text _buyText;
    private PopupMessage _popupMessage;
    private const int UNIT_BUTTON_COUNT = 20;
    private const int STAT_DISPLAY_COUNT = 12;

    private void Awake()
    {
        Initializer.Awake();
        Initializer.Init();
    }

    private void Start()
    {
        _gemText = transform.Find("Gem/Text").GetComponent<Text>();
        _gemText.text = GameData.GetGemStr();

        _buyObj = transform.Find("UnitStat/Buy").gameObject;
        _buyText = transform.Find("UnitStat/Buy/Text").GetComponent<Text>();
        _popupMessage = transform.Find("PopupMessage").GetComponent<PopupMessage>();
        // Shows nation 0 first. Because this clicks UnitButton0, the stat panel is filled before
        // any input.
        OnNationChanged(0);
    }

    public void LoadHome()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
    }

    public void OnNationChanged(int index)
    {
        LoadUnits(VIEW_CONSTANT.NATION_PREFIXES[index]);
        ApplyUnitCards();
        // Selects the first unit of the new nation, which assumes the nation has at least one
        // valid unit, and highlights its button as a click does.
        transform.Find("UnitButton0").GetComponent<StatUnitButton>().OnClick();
    }

    public void OnButtonClicked(int index)
    {
        // Runs before _selected changes, so it unselects the previous button. The clicked button
        // colors itself afterwards in StatUnitButton.OnClick.
        transform.Find("UnitButton" + Convert.ToString(_selected)).GetComponent<StatUnitButton>().Unselect();
        _selected = index;
        ShowStat();
    }

    private void LoadUnits(string nationPrefix)
    {
        _uidList.Clear();
        foreach (UID uid in Enum.GetValues(typeof(UID)))
        {
            // Keeps only UIDs whose enum name starts with the nation prefix and that pass Check.
            // Sorting afterwards orders them by enum value, which sets the button order.
            if (uid.ToString().StartsWith(nationPrefix) && uid.Check())
            {
                Debug.Log(uid);
                _uidList.Add(uid);
            }
        }
        _uidList.Sort();
    }

    private void ApplyUnitCards()
    {
        // All twenty buttons are hidden first, so a nation with fewer units leaves no cards from
        // the previous nation visible.
        for (int i = 0; i < UNIT_BUTTON_COUNT; i++)
        {
            transform.Find("UnitButton" + Convert.ToString(i)).gameObject.SetActive(false);
        }
        for (int i = 0; i < _uidList.Count; i++)
        {
            transform.Find("UnitButton" + Convert.ToString(i)).gameObject.SetActive(true);
            transform.Find("UnitButton" + Convert.ToString(i)).GetComponent<StatUnitButton>().Set(_uidList[i]);
        }
    }

    private void ShowStat()
    {
        UID uid = _uidList[_selected];
        transform.Find("UnitStat/Title").GetComponent<Text>().text = Lang.Get("UNIT_" + uid.ToString());
        transform.Find("UnitStat/Image").GetComponent<Image>().sprite = Res.GetSprite(uid);
        transform.Find("UnitStat/Content").GetComponent<Text>().text = Lang.Get("DETAIL_" + uid.ToString());
        List<StatDisplay> displayList = StatDisplay.Get(uid);

        // Reads rows by index into Key0..Key11 and Val0..Val11. This relies on StatDisplay.Get
        // returning exactly twelve rows in its fixed order.
        for (int i = 0; i < STAT_DISPLAY_COUNT; i++)
        {
            transform.Find("UnitStat/Key" + Convert.ToString(i)).GetComponent<Text>().text = displayList[i].key;
            transform.Find("UnitStat/Val" + Convert.ToString(i)).GetComponent<Text>().text = displayList[i].val;
        }
        CheckBuyButton(uid);
    }

    private void CheckBuyButton(UID uid)
    {
        Props stat = Stat.Get(uid);
        // Only tier E units can be bought. The button shows the gem price until GameData records
        // the purchase.
        if (stat._tier == TIER.E && !GameData.CheckUnitPurchased(uid))
        {
            _buyObj.SetActive(true);
            _buyText.text = Convert.ToString(stat._gem);
        }
        else
        {
            _buyObj.SetActive(false);
        }
    }

    public void Buy()
    {
        UID uid = _uidList[_selected];
        Props stat = Stat.Get(uid);
        int gem = GameData.GetGem();

        // When gems are short it only shows a message, leaving gems and purchases untouched.
        // Otherwise the price is taken off by adding its negative.
        if (gem < stat._gem)
        {
            _popupMessage.Set("钻石不足!!!");
            return;
        }
        GameData.AddGem(-stat._gem);
        GameData.AddUnitPurchased(uid);
        _popupMessage.Set("购买成功 !!!");
        _gemText.text = GameData.GetGemStr();
        // Refreshes the lock icon on the current card and hides the buy button, since the unit now
        // counts as purchased.
        transform.Find("UnitButton" + Convert.ToString(_selected)).GetComponent<StatUnitButton>().CheckLock();
        CheckBuyButton(uid);
    }

    public void UpdateGem()
    {
        _gemText.text = GameData.GetGemStr();
    }
}
