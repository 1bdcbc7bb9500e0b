/*
 * The view side of a gun projectile. Awake loads the hit and debris prefabs and finds the child
 * "Tracer" trail. OnInit binds the unit and its id, then places, rotates and resets the trail.
 * OnExplode spawns the hit effect at the hit height when a target was struck, and otherwise spawns
 * debris at height 1 with a fixed rotation.
 */
using UnityEngine;
using game;
using beltezo;

public class GunProjectileController : UnitController
{
	protected GameObject _explodeParticle;
	protected GameObject _debrisParticle;
	protected TrailRenderer _trailRenderer;

	public GunProjectileController ()
	{
	}

	protected void Awake ()
	{
		_explodeParticle = Res.GetPrefab (Str.GunHit);
        _debrisParticle = Res.GetPrefab (Str.GunDebris);
		_trailRenderer = transform.Find ("Tracer").gameObject.GetComponent <TrailRenderer> ();
	}
		
	public override void OnInit (BaseUnit unit, Vector pos, int rotation, int altitude)
	{
		_unit = unit;
		_id = _unit.Id;

		SetPosition (pos, altitude);
		SetRotation (rotation);
		// Clearing drops the old trail points, so a reused object does not draw a streak from
		// where it was before.
		_trailRenderer.Clear ();
	}

	public override void OnMove (Vector pos, int altitude)
	{
		SetPosition (pos, altitude);
	}

	public override void OnExplode (BaseUnit target, Vector hitPos, int hitHeight)
	{
		if (target != null)
		{
			MyPool.Instantiate (_explodeParticle, hitPos.ToVector3 (hitHeight), Quaternion.identity);
		}
		else
		{
            MyPool.Instantiate (_debrisParticle, hitPos.ToVector3(1), VIEW_CONSTANT.DEBRIS_ROTATION);
		}
	}
}
