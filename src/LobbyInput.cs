using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tap on the lobby ground, or on a placed unit, goes to LobbyManager.AddUnit.
/// </summary>
public class LobbyInput : MonoBehaviour
{
    private void Update()
    {
        if (!Input.GetMouseButtonDown(0) || EventSystem.current.IsPointerOverGameObject()) return;

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, (1 << (int)LAYER.Ground) | (1 << (int)LAYER.Unit)))
        {
            Vector3 pos = hit.point;
            pos.y = 0f;
            SceneSingleton<LobbyManager>.Instance.AddUnit(pos);
        }
    }
}
