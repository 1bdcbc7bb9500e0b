/*
 * Drives the lobby screen. It builds the unit IDs for the chosen nation, shows those of one tier
 * in up to seven card slots, and forwards selection, clearing and battle start to LobbyManager.
 * Each frame it enables the Battle button only while at least one unit is placed and the level is
 * playable. Ad rewards arrive through NotificationCenter: a watch-finished message for the
 * "LobbyAd" zone sets LobbyManager.AdMovie and refreshes the reward label. All money labels are
 * computed from LobbyManager.MaxMoney.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using game;

public class LobbyUI : SceneSingleton<LobbyUI>
{
    /// <summary>
    /// Number of card slots, named Unit0 to Unit6 under BottomLeft/Bg.
    /// </summary>
    private const int COUNT_PER_PAGE = 7;
    private UID _selected;
    private Button _battleBtn;
    private Image _battleMask;
    private PopupMessage _popupMessage;
    private List<UID> _uidList = new List<UID>();
    public Text AdMoney;
    public Text AmountGem;

    public GameObject _lock;

    public GameObject _noAdPopup;

    void Awake()
    {
        // If the scene has no NotificationCenter, this observer is never added and finished ads
        // are never rewarded.
        NotificationCenter noti = SceneSingleton<NotificationCenter>.Instance;
        if (noti != null)
            noti.AddObserver(On_AdsManager_Ads_WatchFinished, Message.AdsManager_Ads_WatchFinished);


    }

    void Start()
    {
        MakeCardList(VIEW_CONSTANT.NATION_PREFIXES[0]);
        ShowSoldier();

        UpdateMoney(0);
        UpdateAdMoney();

        AmountGem.text = PlayerPrefs.GetInt("Gem", 100).ToString("#,##0");

        _battleBtn = transform.Find("BottomRight/Battle").gameObject.GetComponent<Button>();
        _battleMask = transform.Find("BottomRight/Battle/Mask").gameObject.GetComponent<Image>();
        // The Battle button starts disabled with its mask shown, and Update switches it once units
        // are placed.
        _battleBtn.interactable = false;
        _battleMask.enabled = true;

        _popupMessage = transform.Find("Center/PopupMessage").GetComponent<PopupMessage>();

        SetLockUI();
    }

    void Update()
    {
        // The button is changed only when its state disagrees with the checks, so the interactable
        // flag and the mask always switch together.
        if (CheckUnitCount() == false && _battleBtn.interactable)
        {
            _battleBtn.interactable = false;
            _battleMask.enabled = true;
        }
        else if (CheckUnitCount() == true && !_battleBtn.interactable && CheckLevel())
        {
            _battleBtn.interactable = true;
            _battleMask.enabled = false;
        }
    }

    void MakeCardList(string nationPrefix)
    {
        _uidList.Clear();
        foreach (UID uid in System.Enum.GetValues(typeof(UID)))
        {
            // Keeps the IDs whose enum name starts with the nation prefix and that pass Check,
            // then sorts them by enum value.
            if (uid.ToString().StartsWith(nationPrefix) && uid.Check() == true)
                _uidList.Add(uid);
        }
        _uidList.Sort();
    }

    void ShowUnits(TIER tier)
    {
        // Every slot is hidden first and then filled in list order, which assumes at most
        // COUNT_PER_PAGE units share a tier.
        for (int i = 0; i < COUNT_PER_PAGE; i++)
            Show(i, false);

        int idx = 0;
        for (int i = 0; i < _uidList.Count; i++)
        {
            UID uid = _uidList[i];

            if (Stat.Get(uid)._tier == tier)
            {
                Show(idx, true);
                SetUnitButton(idx, uid);
                idx++;
            }
        }
    }

    public void Dropdown_IndexChanged(int index)
    {
        MakeCardList(VIEW_CONSTANT.NATION_PREFIXES[index]);
        ShowSoldier();
        // Changing nation also removes every unit already placed on the board.
        SceneSingleton<LobbyManager>.Instance.ClearAll();
    }

    public void ShowSoldier()
    {
        ShowUnits(TIER.S);
    }

    public void ShowArmored()
    {
        ShowUnits(TIER.V);
    }

    public void ShowEpic()
    {
        ShowUnits(TIER.E);
    }


    public void Select(UID uid)
    {
        _selected = uid;
    }

    public void ClearAll()
    {
        SceneSingleton<LobbyManager>.Instance.ClearAll();
    }


    public void LoadHome()
    {
        SceneManager.LoadScene("Home");
    }

    public void UpdateMoney(int used)
    {
        // With MaxMoney 100 and 30 used the label reads "70", and the format adds separators, so
        // 1500 reads "1,500".
        transform.Find("TopCenter/BgCenter/SalaryCap").GetComponent<Text>().text = (SceneSingleton<LobbyManager>.Instance.MaxMoney - used).ToString("#,##0");
    }

    public void UpdateAdMoney()
    {
        if (SceneSingleton<LobbyManager>.Instance.AdMovie)
        {
            // This set has no effect, because the setter ignores writes once the flag is already
            // true.
            SceneSingleton<LobbyManager>.Instance.AdMovie = true;

            AdMoney.text = "Done";
        }
        else
        {
            // Shows MaxMoney times AdMovieMoney rounded to an integer, so a budget of 100 shows
            // "30".
            AdMoney.text = System.Convert.ToInt32(SceneSingleton<LobbyManager>.Instance.MaxMoney * LobbyManager.AdMovieMoney).ToString("#,##0");
        }
    }

    public void ViewAdMovie()
    {
        if (SceneSingleton<LobbyManager>.Instance.AdMovie)
            return;

        NotificationCenter noti = SceneSingleton<NotificationCenter>.Instance;
        // Registers for a single request result, since the handler removes itself; without a
        // NotificationCenter the no-ad popup appears at once.
        if (noti != null)
            noti.AddObserver(On_AdsManager_Ads_RequestFinished, Message.AdsManager_Ads_RequestFinished);
        else
            ShowNoAdsAlertPopup();
    }

    public void StartPvE()
    {
        if (CheckUnitCount() == false || CheckLevel() == false)
            return;

        int flagIndex = transform.Find("BottomLeft/FlagControl").GetComponent<FlagControl>().Selected;
        // Flag index 0 maps to NATION value 1, and the result is passed to LobbyManager.StartPvE
        // as its myNation argument.
        NATION oppNation = (NATION)(flagIndex + 1);

        SceneSingleton<LobbyManager>.Instance.StartPvE(oppNation);
    }

    public UID Selected { get { return _selected; } }

    public void ShowPopupMessage(string msg) { _popupMessage.Set(msg); }

    void SetUnitButton(int no, UID uid)
    {
        // Slot number n resolves to the path BottomLeft/Bg/Unit<n>/Button, so slot 2 is Unit2.
        transform.Find("BottomLeft/Bg/Unit" + no + "/Button").gameObject.GetComponent<UnitButton>().Set(uid);
    }

    void Show(int no, bool active)
    {
        transform.Find("BottomLeft/Bg/Unit" + no).gameObject.SetActive(active);
    }

    bool CheckUnitCount()
    {
        return SceneSingleton<LobbyManager>.Instance.GetMyUnitCount() > 0;
    }

    public bool CheckLevel()
    {
        // A level is playable while its number does not exceed the last level.
        return GameData.GetCurrentLevel() <= GameData.GetLastLevel();
    }

    public void SetLockUI()
    {
        _lock.SetActive(!CheckLevel());
    }

    public void ShowNoAdsAlertPopup()
    {
        Debug.LogError("No AD!!");
        _noAdPopup.SetActive(true);
    }

    void On_AdsManager_Ads_WatchFinished(Notification notification)
    {
        EAdsResult result = (EAdsResult)notification.userInfo["result"];
        string zoneId = (string)notification.userInfo["zoneId"];

        // Only a finished watch in the "LobbyAd" zone grants the reward, and other results or
        // zones are ignored.
        if (result == EAdsResult.Finished && zoneId.Equals("LobbyAd"))
        {
            SceneSingleton<LobbyManager>.Instance.AdMovie = true;
            UpdateAdMoney();
        }
    }

    void On_AdsManager_Ads_RequestFinished(Notification notification)
    {
        EAdsReadyState state = (EAdsReadyState)notification.userInfo["state"];
        string zoneId = (string)notification.userInfo["zoneId"];

        // Ready states other than NotReady and Expired do nothing here, and messages from other
        // zones are ignored.
        if (zoneId.Equals("LobbyAd"))
        {
            if (state == EAdsReadyState.NotReady)
            {
                ShowNoAdsAlertPopup();
            }
            else if (state == EAdsReadyState.Expired)
            {
                ShowNoAdsAlertPopup();
            }
        }

        // Runs for every request message, so only the first message after ViewAdMovie is handled.
        SceneSingleton<NotificationCenter>.Instance.RemoveObserver(On_AdsManager_Ads_RequestFinished);
    }
}
