using game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A lobby unit card: its picture and cost; a click selects the unit for placing. An epic unit not
/// bought yet shows its Lock and cannot be selected.
/// </summary>
[RequireComponent(typeof(Button))]
public class UnitButton : MonoBehaviour
{
    private UID _uid;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Set(UID uid)
    {
        _uid = uid;
        GetComponent<Image>().sprite = Res.GetSprite(uid);
        transform.Find("Coin").GetComponent<Text>().text = Stat.Get(uid)._coin.ToString();
        transform.Find("Lock").gameObject.SetActive(IsLocked());
    }

    private bool IsLocked()
    {
        return Stat.Get(_uid)._tier == TIER.E && !GameData.CheckUnitPurchased(_uid);
    }

    private void OnClick()
    {
        if (IsLocked())
        {
            SceneSingleton<LobbyUI>.Instance.ShowPopupMessage("Buy this unit first");
            return;
        }
        SceneSingleton<LobbyUI>.Instance.Select(_uid);
    }
}
