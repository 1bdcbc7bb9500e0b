/*
 * Calls AndroidTool's Ad2Func, then shows the assigned help canvas.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    public GameObject _helpCanvas;

    public void OnClick()
    {
        AndroidTool.single.Ad2Func();

        _helpCanvas.SetActive(true);
    }
}
