/*
 * Shows a crater decal for LIFE_TIME seconds, then fades it to transparent over FADE_OUT_TIME
 * seconds and returns it to MyPool. FixedUpdate calls whichever phase delegate is current. Init
 * must run after each spawn to reset the timer, the phase, the random scale and the opaque color.
 * Create spawns the crater at ground height and calls Init.
 */
using UnityEngine;

public class BombCraterController : MonoBehaviour 
{
	private delegate void UPDATE_DLG();

	const float LIFE_TIME = 300.0f;
	const float FADE_OUT_TIME = 3.0f;

	float	    _lifeTime;
	float		_startTime;
	Vector3		_originalScale;
	SpriteRenderer _spriteRenderer;
	Color		_orgColor;
	Color		_transparentColor;

	UPDATE_DLG 	_update;

	void Awake()
	{
		Transform trans = this.transform.Find("SpriteRenderer");
		_spriteRenderer = trans.gameObject.GetComponent<SpriteRenderer>();
		_orgColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
		_transparentColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 0.0f);

		// 인스턴스 할때마다 회전시킨다.
		Vector3 originaLocRot = trans.rotation.eulerAngles;
		// Only the yaw is randomized; x and z rotation keep their authored values.
		trans.rotation = Quaternion.Euler(originaLocRot.x, Random.Range(0.0f, 360.0f), originaLocRot.z);
	}

	public void Init(float scale = 1.0f)
	{
		_lifeTime = LIFE_TIME;
		_startTime = Time.time;
		_update = new UPDATE_DLG(this.UpdateLifeTime);

		float val = GetRandVal(scale);
		_originalScale = new Vector3(val, val, val);
		this.transform.localScale = _originalScale;
		_spriteRenderer.color = _orgColor;
	}

	void FixedUpdate()
	{
		_update();
	}

	void UpdateLifeTime()
	{
		if (Time.time - _startTime < _lifeTime)
			return;

		// Switches to the fade phase and restarts the clock, so the fade is timed from the end of
		// the lifetime.
		_update = new UPDATE_DLG(this.UpdateFadeOut);
		_startTime = Time.time;
	}

	void UpdateFadeOut()
	{
		if (Time.time - _startTime > FADE_OUT_TIME)
		{
			MyPool.Destroy(gameObject);
			return;
		}

		// The fraction of the fade elapsed, e.g. 1.5 s into a 3 s fade gives 0.5, half
		// transparent.
		_spriteRenderer.color = Color.Lerp(_orgColor, _transparentColor, (Time.time - _startTime) / FADE_OUT_TIME);
	}

	float GetRandVal(float scale)
	{
		// With the default scale 1, the size falls between 0.8 and 1.5.
		return Random.Range(scale * 0.8f, scale * 1.5f);
	}

	public static void Create(Vector3 pos)
	{
		GameObject go = MyPool.Instantiate(Res.GetPrefab(Str.BombCrater), new Vector3(pos.x, 0.0f, pos.z), Quaternion.identity);
		go.GetComponent<BombCraterController>().Init();
	}
}
