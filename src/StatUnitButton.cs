/*
 * One unit card on the stat screen: it shows a unit's sprite, shows a lock for unpurchased tier E
 * units and switches a highlight color. Clicks are forwarded to StatUI with the card's own index.
 */
using System;
using game;
using UnityEngine;
using UnityEngine.UI;

public class StatUnitButton : MonoBehaviour
{
    private Image _selImg;
    private Image _btnImg;
    private GameObject _lockObj;
    private int _idx;
    private UID _uid;

    /// <summary>
    /// Green highlight while selected; the grey below restores the normal look.
    /// </summary>
    private readonly Color SELECTED_COLOR = new Color(0, 1, 0.25490198f, 1);
    private readonly Color UNSELECTED_COLOR = new Color(0.2109375f, 0.2578125f, 0.2578125f, 1);

    private void Awake()
    {
        _selImg = GetComponent<Image>();
        _btnImg = transform.Find("Button").GetComponent<Image>();
        _lockObj = transform.Find("Lock").gameObject;

        string objName = transform.name;
        // The index comes from the object name, so "UnitButton7" yields 7. A name with anything
        // other than digits after the prefix makes Convert.ToInt32 throw.
        _idx = Convert.ToInt32(objName.Replace("UnitButton", string.Empty));
    }

    public void Set(UID uid)
    {
        _uid = uid;
        _btnImg.sprite = Res.GetSprite(uid);
        CheckLock();
    }

    public void OnClick()
    {
        // StatUI unselects the previous card before this card turns green. Clicking the selected
        // card again therefore leaves it highlighted.
        StatUI.Instance.OnButtonClicked(_idx);
        _selImg.color = SELECTED_COLOR;
    }

    public void Unselect()
    {
        _selImg.color = UNSELECTED_COLOR;
    }

    public void CheckLock()
    {
        // Uses the same tier E and not-purchased test as StatUI.CheckBuyButton, so the lock and
        // the buy button appear together.
        if (Stat.Get(_uid)._tier == TIER.E && !GameData.CheckUnitPurchased(_uid))
        {
            _lockObj.SetActive(true);
        }
        else
        {
            _lockObj.SetActive(false);
        }
    }
}
