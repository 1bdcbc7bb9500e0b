/*
 * On collision it spawns createThis at its own pose, removes its Rigidbody and Renderer, and stops
 * the particle systems in its children.
 */
using UnityEngine;

public class MGE_PrefabOnCollision : MonoBehaviour
{
    public GameObject createThis;
    private ParticleSystem[] p;

    private void OnCollisionEnter(Collision coll)
    {
        Instantiate(createThis, transform.position, transform.rotation);
        Destroy(GetComponent<Rigidbody>());
        Destroy(GetComponent<Renderer>());
        // Stop halts emission without destroying the systems, so particles already emitted can
        // finish their lifetime.
        p = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem child in p)
        {
            child.Stop();
        }
    }
}
