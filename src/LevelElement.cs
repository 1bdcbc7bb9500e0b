/*
 * One entry in a level grid, whose level number is parsed from its Level label. Pin marks the
 * current level and Lock marks levels above the last unlocked one. Clicking an unlocked entry
 * makes it current and loads Lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelElement : MonoBehaviour
{
    public Text Level;
    public Image Lock;
    public Image Rating;
    public Image Pin;

    private int elementLevel;

    void Start ()
    {
        // The label must hold plain digits, or Convert.ToInt32 throws FormatException.
        elementLevel = System.Convert.ToInt32(Level.text);
        int current = GameData.GetCurrentLevel();
        int last = GameData.GetLastLevel();

        Pin.enabled = current == elementLevel;
        Lock.enabled = elementLevel > last;
    }
    public void OnClick()
    {
        if (elementLevel <= GameData.GetLastLevel())
        {
            GameData.SetCurrentLevel(elementLevel);
            SceneManager.LoadScene("Lobby");
        }
    }
}
