/*
 * A unit that fires bursts of ballistic shells. The first shot of a burst waits _attackCoolFrame
 * frames since the last attack, and each later shot waits _multiFireCoolFrame. Once _multiFireSize
 * shots are out, the next Attack call resets the count and switches to COOL. Each shot aims at
 * _targetPos, or at a scattered point when GetAccuracy fails, and queues the _deploy unit at the
 * fire position with pooled BallisticProps.
 */
using beltezo;

namespace game
{
	public class MultiBallisticSpawnerUnit : BaseUnit
	{
		protected int _fireCount;
		protected Vector _targetPos2 = new Vector();

		public static BaseUnit Create()
		{
			return Pool<MultiBallisticSpawnerUnit>.Instance.Acquire();
		}

		public override void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			base.Init( id, pos, side, props, view );

			_fireCount = 0;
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
			// With _multiFireSize 3, calls at counts 0, 1 and 2 fire once each after their waits,
			// and the call at count 3 starts the cooldown.
			if (_fireCount==_props._multiFireSize)
			{
				_fireCount = 0;
				SetState( STATE.COOL );
			}
			else if (_fireCount==0)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_props._attackCoolFrame)
					return;

				SpawnBallistic();
			}
			else if (_fireCount<_props._multiFireSize)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_props._multiFireCoolFrame)
					return;

				SpawnBallistic();
			}
		}

		protected void SpawnBallistic()
		{
			GetFirePos( _firePos );
			_view.OnAttack( _rotation, _turretRotation, 0, _fireCount );
			_lastAttackFrame = GameLogic.Frame;

			if (GetAccuracy())
			{
				_targetPos2.Set( _targetPos );
			}
			else
			{
				_targetPos2.Set( ApplyScatter(_targetPos._x), ApplyScatter(_targetPos._y) );
			}

			// When the target is closer to the unit than the fire point's offset distance, the
			// shell is flagged to resolve immediately.
			bool immediate = _firePosDistance>_pos.Distance(_targetPos2);
			var ballisticProps = Pool<BallisticProps>.Instance.Acquire();
			ballisticProps.Init( _props._deploy, _damage, _props._muzzleVelocity, _props._radius, _props._firePosHeight, _targetPos2, immediate, BALLISTIC_ANGLE.QUARTER );

			GameLogic.EnqueueCreateUnit( _props._deploy, _side, ballisticProps, _firePos );

			_fireCount++;
			// _lastAttackFrame is set again after queuing, so the next shot's wait counts from
			// this frame.
			_lastAttackFrame = GameLogic.Frame;

			SetState( STATE.ATTACK );
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<MultiBallisticSpawnerUnit>.Instance.Release(this);
		}
	}
}
