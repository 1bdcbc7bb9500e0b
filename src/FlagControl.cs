using game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's nation choice: shows the flag and refills the unit cards.
/// </summary>
public class FlagControl : MonoBehaviour
{
    public int Selected { get; private set; }

    public void Select(int index)
    {
        Selected = index;
        // Flag index 0 is NATION value 1.
        GetComponent<Image>().sprite = Res.GetSprite((NATION)(index + 1) + "_DOWN");
        SceneSingleton<LobbyUI>.Instance.Dropdown_IndexChanged(index);
    }
}
