/*
 * A projectile that travels in a straight line from its spawn point to _dest at _props._speed per
 * frame. It explodes when its life frames run out, or on its first move when flagged as immediate.
 * On explosion, it queues a pooled DamageUnitCommand on the target only if the target's id still
 * exists in Physics. It then dies and, when there is no destroy delay, returns both itself and its
 * ProjectileProps to their pools.
 */
using beltezo;

namespace game
{
	public class ProjectileUnit : BaseUnit
	{
		int 	_lifeFrame;
		bool 	_immediate;
		Vector	_dest  = new Vector();

		public static BaseUnit Create()
		{
			return Pool<ProjectileUnit>.Instance.Acquire();
		}

		public override void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			_view 	= view;
			_props 	= props;
			_side 	= side;

			// props has to be ProjectileProps here; this cast and the release in DestroyUnit both
			// depend on that.
			ProjectileProps projProps = (ProjectileProps)props;
			_dest.Set( projProps._dest );
			_rotation = Physics.LookRotation( pos, _dest );

			// The collision layer is the bit for the projectile's side, for example 1 << 1 = 2 for
			// side index 1.
			Initialize( id, 1<<(int)_side, pos, _rotation, 0, 0, false );

			_target		= projProps._target;
			_targetId 	= projProps._targetId;

			_damage 	= projProps._damageObj;
			_forward 	= Vector.CreateByRotation( _rotation, _props._speed );

			int distance 	= _pos.Distance( _dest );
			// This is ceiling division, so _speed must be nonzero: a distance of 250 at speed 100
			// gives 2 + 1 = 3 frames.
			_lifeFrame 		= distance/_props._speed + (distance%_props._speed==0 ? 0 : 1);
			_altitude 		= projProps._firePosHeight;
			_immediate		= projProps._immediate;
		}

		protected override void OnInitEnd()
		{
			SetState(STATE.MOVE);
		}

		protected override void OnMove()
		{
			if (_state==STATE.DEAD || _state==STATE.DESTROY)
				return;

			if (_immediate)
			{
				Explode();
				return;
			}

			// The decrement comes before the step, so with 3 life frames the projectile moves on
			// two frames and explodes on the third, snapping to _dest rather than overshooting it.
			_lifeFrame--;
			if (_lifeFrame<=0)
			{
				Explode();
				return;
			}

			_pos.Add( _forward );
			_view.OnMove( _pos, _altitude );
		}

		void Explode()
		{
			// The guard stops a second explosion, and so a second damage command, once the
			// projectile is dead.
			if (_state==STATE.DEAD || _state==STATE.DESTROY)
				return;

			_pos.Set( _dest );

			if (!Physics.Exist(_targetId))
			{
				_view.OnExplode( null, _dest, 0 );
			}
			else
			{
				DamageUnitCommand command = Pool<DamageUnitCommand>.Instance.Acquire();
				command.Set( _damage );
				_target.EnqueueCommand( command );

				_view.OnExplode( _target, _dest, _altitude );
			}
			Die();
		}

		protected override void Die( ATTACK_TYPE attackType = ATTACK_TYPE.N )
		{
			_lastAttackFrame = GameLogic.Frame;
			SetState( STATE.DEAD );
			OnDie( attackType );
			RemovePhysics();

			// With a zero _destroyDelayFrame the unit is destroyed at once; otherwise DestroyUnit
			// is left to other code.
			if (_props._destroyDelayFrame==0)
			{
				DestroyUnit();
			}
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<ProjectileProps>.Instance.Release( (ProjectileProps)_props );
			Pool<ProjectileUnit>.Instance.Release(this);
		}
	}
}
