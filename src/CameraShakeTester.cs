/*
 * Triggers a tiny camera shake whenever the left mouse button is pressed.
 */
using UnityEngine;

public class CameraShakeTester : MonoBehaviour 
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CameraShake.Instance.ShakeTiny();
        }
    }
}
