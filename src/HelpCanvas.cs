/*
 * Exit hides the GameObject this component is attached to.
 */
using UnityEngine;

public class HelpCanvas : MonoBehaviour
{
    public void Exit()
    {
        gameObject.SetActive(false);
    }
}
