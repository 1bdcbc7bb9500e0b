/*
 * Destroys its GameObject once more than destroyTime seconds, 5 by default, have passed since it
 * began updating.
 */
using UnityEngine;

public class MGE_DestroyThisTimed : MonoBehaviour
{
    private float time;
    public float destroyTime = 5f;
    private void Update()
    {
        time += Time.deltaTime;
        if (time > destroyTime)
        {
            Destroy(gameObject);
        }
    }
}
