/*
 * A projectile spawner that turns only its turret toward the target, leaving the hull rotation as
 * it is. The fire position is placed from the turret angle plus the fire-point rotation offset, so
 * shots leave from the turret's muzzle.
 */
using beltezo;

namespace game
{
	public class TurretProjectileSpawnerUnit : ProjectileSpawnerUnit
	{
		public static BaseUnit Create()
		{
			return Pool<TurretProjectileSpawnerUnit>.Instance.Acquire();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<TurretProjectileSpawnerUnit>.Instance.Release(this);
		}

		protected override bool RotateToTarget()
		{
			int toRotation = Physics.LookRotation( _pos, _target._pos );
			bool rotated = false;

			Unit.Rotate( ref _turretRotation, GetRotationToTarget( _turretRotation, toRotation, _props._rotateSpeed, out rotated ) );
			_view.OnRotate( _rotation, _turretRotation );

			// The value comes from GetRotationToTarget's out flag and tells the caller whether the
			// turret is on target.
			return rotated;
		}

		protected override void GetFirePos( Vector firePos )
		{
			firePos.SetByRotation( Math.WrapTo360(_turretRotation+_firePosRotation), _firePosDistance, _pos );
		}
	}
}
