using UnityEngine;

public class IconManager : MonoBehaviour
{
    public GameObject _explosion;
    private ParticleSystem _particle;

	// Use this for initialization
	void Start ()
    {
        _particle = _explosion.GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // The A key replays the explosion. Start must have run first to cache the particle system.
	    if(Input.GetKeyDown("a"))
        {
            _particle.Play();
        }
	}
}
