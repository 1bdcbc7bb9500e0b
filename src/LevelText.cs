/*
 * Sets the attached UI Text to "Level: " followed by the current level number, once at startup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = "Level: " + System.Convert.ToString(GameData.GetCurrentLevel());
    }
}
