using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-match popup: the player's gems, and the ad button for the bonus.
/// </summary>
public class WinPopup : MonoBehaviour
{
    public Text _gem;
    public GameObject _adButton;

    private void OnEnable()
    {
        _gem.text = GameData.GetGemStr();
    }

    /// <summary>
    /// The ad bonus was paid: the new total shows and the ad button goes.
    /// </summary>
    public void EndAdMovie()
    {
        _gem.text = GameData.GetGemStr();
        _adButton.SetActive(false);
    }
}
