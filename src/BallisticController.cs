/*
 * Drives the visual of a lobbed projectile, a grenade, mortar or howitzer shell. Awake picks the
 * explosion prefab, white smoke and audio by _type. OnInit shows and places the projectile, and
 * OnMove moves it and points it along its path. OnDie spawns the explosion at a fixed height,
 * hides the projectile and stops its smoke. Only the mortar creates an audio source, so only the
 * mortar plays a sound on attack.
 */
using System;
using UnityEngine;
using game;
using beltezo;

public class BallisticController : UnitController
{
	// x축 기준 회전 각도
	const int ANGLE = -60;
	const int EXPLODE_ALT = 10;

	public enum TYPE
	{
		GRENADE,
		MORTAR,
		HOWITZER
	}

	public TYPE _type = TYPE.GRENADE;

	protected GameObject _explodeParticle;
	protected AudioSource _audio;

	protected ParticleSystem _whiteSmoke;

	void Awake()
	{
		switch (_type) {
		case TYPE.GRENADE:
			_explodeParticle = Res.GetPrefab(Str.GrenadeDebris);
			break;
		case TYPE.MORTAR:
			_explodeParticle = Res.GetPrefab(Str.HowitzerDebris);
			_audio = CreateAudioSource();
			_whiteSmoke = transform.Find("WhiteSmoke").GetComponent<ParticleSystem>();
			break;
		case TYPE.HOWITZER:
			_explodeParticle = Res.GetPrefab(Str.HowitzerDebris);
			_whiteSmoke = transform.Find("WhiteSmoke").GetComponent<ParticleSystem>();
			break;
		default:
			Debug.LogError("invalid ballistic type:" + _type);
			break;
		}

		SetAllRenderers();
	}

	public override void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude)
	{
		Show();

		if (_whiteSmoke)
			_whiteSmoke.Play();

		_unit = unit;
		_id = _unit.Id;

		SetPosition(pos, altitude);
		// Rotation is divided by 100, so rotation 0 gives 45000/100 = 450, i.e. a yaw of 90
		// degrees; pitch is always ANGLE.
		transform.rotation = Quaternion.Euler(ANGLE, Convert.ToSingle(45000 - rotation)/100, 0);
	}

	public override void OnMove(Vector pos, int altitude)
	{
		// Integer game coordinates go through Util.ToFloat; the game's y becomes Unity z, and
		// altitude becomes Unity y.
		_newPos.Set(Util.ToFloat(pos._x), Util.ToFloat(altitude), Util.ToFloat(pos._y));

		// LookAt runs before the move, so the shell faces from its old position toward the new
		// one.
		transform.LookAt(_newPos);
		transform.position = _newPos;	
	}

	public override void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
	{
		if (_audio != null)
			SoundManager.Play(_unit.Uid, SoundManager.TYPE.MOVE, _audio);
	}

	public override void OnDie(ATTACK_TYPE attackType)
	{
		base.OnDie(attackType);
		// Snaps to the unit's last position at EXPLODE_ALT so the explosion spawns there.
		SetPosition(_unit._pos, EXPLODE_ALT);

		MyPool.Instantiate(_explodeParticle, transform.position, Quaternion.identity);
		if (_type == TYPE.HOWITZER)
			SceneSingleton<CameraShake>.Instance.ShakeTiny();

		SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);
		Hide();

		if (_whiteSmoke)
			_whiteSmoke.Stop();
	}
}
