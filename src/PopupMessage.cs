using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message in its Text child for a few seconds.
/// </summary>
public class PopupMessage : MonoBehaviour
{
    private const float SHOW_TIME = 2.0f;

    public void Set(string msg)
    {
        gameObject.SetActive(true);
        GetComponentInChildren<Text>(true).text = msg;
        CancelInvoke();
        Invoke("Hide", SHOW_TIME);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
