/*
 * Shows a cannon shell's impact: a hit effect at the hit height when a unit was struck, otherwise
 * ground debris at height 1. It also places a crater under the shell and plays the death sound.
 * Awake loads both prefabs and the tracer trail.
 */
using game;
using beltezo;
using UnityEngine;

public class CannonProjectileController : GunProjectileController
{
	public CannonProjectileController()
	{

	}

	protected void Awake()
	{
		_explodeParticle = Res.GetPrefab(Str.CannonHit);
		_debrisParticle = Res.GetPrefab(Str.CannonDebris);
		_trailRenderer = transform.Find("Tracer").gameObject.GetComponent<TrailRenderer>();
	}

	public override void OnExplode(BaseUnit target, Vector hitPos, int hitHeight)
	{
		if (target != null)
		{
			MyPool.Instantiate(_explodeParticle, Util.ToVector3(hitPos, hitHeight), Quaternion.identity);
		}
		else
		{
			MyPool.Instantiate(_debrisParticle, Util.ToVector3(hitPos, 1), Quaternion.identity);
		}

		// The crater uses the shell's current position, which Create flattens to y 0.
		BombCraterController.Create(this.transform.position);

		SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);
	}
}
