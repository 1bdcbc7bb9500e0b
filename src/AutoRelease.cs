/*
 * Returns a pooled object to MyPool after a delay or once its particle system stops. A positive
 * _releaseDelay releases after that many seconds. Otherwise an object without a ParticleSystem
 * releases after one second. An object with a ParticleSystem and a negative delay is polled each
 * FixedUpdate until the particle system stops.
 */
using UnityEngine;

public class AutoRelease : MonoBehaviour
{
	private delegate void FIXED_UPDATE_DLG();

	private ParticleSystem _particleSystem;
	private FIXED_UPDATE_DLG _fixedUpdate;

	public float _releaseDelay = -1.0f;

	void OnEnable()
	{
		_particleSystem = gameObject.GetComponent<ParticleSystem>();

		if (_releaseDelay > 0.0f)
		{
			Invoke("Release", _releaseDelay);
		}
		else if (_particleSystem == null)
		{
			Invoke("Release", 1.0f);
		}

		
		if (_releaseDelay < 0.0f && _particleSystem != null)
		{
			_fixedUpdate = new FIXED_UPDATE_DLG(this.FixedUpdateCheck);
		}
		else
		{
			_fixedUpdate = new FIXED_UPDATE_DLG(this.FixedUpdateEmpty);
		}
	}

	void FixedUpdate()
	{
		_fixedUpdate();
	}

	void FixedUpdateEmpty()
	{
		// do nothing
	}

	void FixedUpdateCheck()
	{
		if (_particleSystem.isStopped)
		{
			Release();
		}
	}

	void Release()
	{
		transform.SetParent(null);
		MyPool.Destroy(gameObject);
	}

	void OnDisable()
	{
		CancelInvoke();
	}
}
