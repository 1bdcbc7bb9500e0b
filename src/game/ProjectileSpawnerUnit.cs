/*
 * A unit that fires bursts of projectiles, using the same burst timing as the ballistic spawner:
 * _attackCoolFrame before the first shot, _multiFireCoolFrame between shots, then COOL after
 * _multiFireSize shots. Each shot resolves a target and hit point in one of three ways and queues
 * a projectile of the _deploy uid, carrying pooled ProjectileProps that the projectile releases
 * when it is destroyed.
 */
using beltezo;

namespace game
{
	public class ProjectileSpawnerUnit : BaseUnit
	{
		protected int _fireCount;

		public static BaseUnit Create()
		{
			return Pool<ProjectileSpawnerUnit>.Instance.Acquire();
		}

		public override void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			// The count is reset before base.Init, so a pooled instance never carries a burst
			// count over from its previous use.
			_fireCount = 0;

			base.Init( id, pos, side, props, view );
		}

		protected override void OnInitEnd()
		{
			SetState( STATE.STOP );
		}

		public override void OnStart()
		{
			SetState( STATE.MOVE );
		}

		protected override void Attack()
		{
			if (_fireCount==_props._multiFireSize)
			{
				_fireCount = 0;
				SetState( STATE.COOL );
			}
			else if (_fireCount==0)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_props._attackCoolFrame)
					return;

				SpawnProjectile();
			}
			else if (_fireCount<_props._multiFireSize)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_props._multiFireCoolFrame)
					return;

				SpawnProjectile();
			}
		}

		protected void SpawnProjectile()
		{
			GetFirePos( _firePos );
			_view.OnAttack( _rotation, _turretRotation, 0, _fireCount );
			bool immediate = false;

			BaseUnit target;
			// The squared distance is compared, so no square root is needed; a live target within
			// about 268.7 units (268.7² ≈ 72200) is hit directly at its position, and the
			// projectile is flagged as immediate.
			if (Physics.Exist(_targetId) && _pos.DistancePow2(_target._pos)<72200)
			{
				target = _target;
				_hitPos.Set( _target._pos );
				immediate = true;
			}
			else if (GetAccuracy())
			{
				// On an accurate shot, the linecast toward _targetPos hits whichever
				// opposing-layer unit lies first on the line, which need not be the current
				// target.
				target = (BaseUnit)Physics.Linecast( _firePos, _targetPos, OppLayerMask, _hitPos );
			}
			else
			{
				// On an inaccurate shot, the direction is perturbed by GetFireAngle and cast out
				// to _maxRange; on a miss, the hit point becomes the max-range point along that
				// angle, so the projectile flies its full range with a null target.
				int fireRotation = GetFireAngle( Physics.LookRotation( _firePos, _targetPos ) );
				target = (BaseUnit)Physics.Raycast( _firePos, fireRotation, _props._maxRange, OppLayerMask, _hitPos );
				if (target==null)
				{
					_hitPos.SetByRotation( fireRotation, _props._maxRange, _firePos );
				}
			}

			var projProps = Pool<ProjectileProps>.Instance.Acquire();
			projProps.Init( _props._deploy, _damage, _props._muzzleVelocity, target, _hitPos, _props._firePosHeight, immediate );

			GameLogic.EnqueueCreateUnit( _props._deploy, _side, projProps, _firePos );

			_fireCount++;
			_lastAttackFrame = GameLogic.Frame;

			SetState( STATE.ATTACK );
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<ProjectileSpawnerUnit>.Instance.Release(this);
		}
	}
}
