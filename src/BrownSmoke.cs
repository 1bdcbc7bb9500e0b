/*
 * Attaches a pooled brown smoke particle effect to a given object and lets callers start, stop,
 * release, show or hide it. Hide moves it 1000 units down locally instead of disabling it, and
 * Show puts it back at local height 0.
 */
using UnityEngine;

public class BrownSmoke : MonoBehaviour
{
	private ParticleSystem _brownSmokeParticle;

	public static GameObject Create(GameObject obj)
	{
		GameObject brownSmoke = MyPool.Instantiate(Res.GetPrefab(Str.BrownSmoke));
		brownSmoke.transform.SetParent(obj.transform);
		// Placed half a unit behind the parent along local z and tilted 200 degrees around x.
		brownSmoke.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		brownSmoke.transform.localRotation = Quaternion.Euler(200f, 0f, 0f);

		return brownSmoke;
	}

	void Awake()
	{
		_brownSmokeParticle = GetComponent<ParticleSystem>();
	}

	public void Play()
	{
		_brownSmokeParticle.Play();
	}

	public void Stop()
	{
		_brownSmokeParticle.Stop();
	}

	public void Release()
	{
		// Unparents first, so the pooled object is not left as a child of the object it followed.
		transform.SetParent(null);
		MyPool.Destroy(gameObject);
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	public void Show()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
	}

	public void Hide()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, - 1000f, transform.localPosition.z);
	}
}
