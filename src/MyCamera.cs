using UnityEngine;

/// <summary>
/// The battle camera rig: its position on the ground and angles; the camera child sits zoomOut
/// along the rig's forward axis.
/// </summary>
public class MyCamera : MonoBehaviour
{
    public void Set(float x, float y, float rotY, float rotX, float zoomOut)
    {
        transform.position = new Vector3(x, 0f, y);
        transform.rotation = Quaternion.Euler(rotX, rotY, 0f);
        GetComponentInChildren<Camera>().transform.localPosition = new Vector3(0f, 0f, zoomOut);
    }
}
