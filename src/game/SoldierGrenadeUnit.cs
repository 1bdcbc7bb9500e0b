/*
 * An infantry unit that chooses, for each engagement, between a gun burst and a grenade. With no
 * mode set and a live target, it rolls: a 70 percent grenade chance against type M or L targets
 * and 20 percent otherwise, until _grenadeCount reaches _arm2count. The mode then sticks across
 * frames, so Attack keeps routing to the same weapon. A grenade takes aim in SpawnBallistic and
 * enters ATTACK2; OnAttack2 waits _attackStartFrame, queues the shell and goes to COOL. OnCool
 * waits the cooldown for the current mode, then returns to STOP and clears the mode so the next
 * attack rolls again.
 */
using beltezo;

namespace game
{
	public class SoldierGrenadeUnit : ProjectileSpawnerUnit
	{
		protected enum ATTACK_MODE
		{
			NONE,
			GUN,
			GRENADE,
		}

		protected ATTACK_MODE _attackMode;
		protected int _grenadeCount;
		protected Props _grenadeProps;
		protected Damage _grenadeDamage;
		protected const int MACHINE_RATIO = 70;
		protected const int HUMAN_RATIO = 20;
		protected Vector _targetPos2 = new Vector();

		public static BaseUnit Create()
		{
			return Pool<SoldierGrenadeUnit>.Instance.Acquire();
		}

		public override void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			base.Init( id, pos, side, props, view );

			_attackMode = ATTACK_MODE.NONE;
			_grenadeCount = 0;

			// Stat must hold an entry for _arm2uid, because the grenade cooldown, deploy uid and
			// shell stats are all read from these props.
			_grenadeProps = Stat.Get( _props._arm2uid );
			_grenadeDamage = Damage.GetDamageObj( _grenadeProps );
		}

		protected override void Attack()
		{
			if (_attackMode!=ATTACK_MODE.NONE)
			{
				if (_attackMode==ATTACK_MODE.GUN)
				{
					AttackGun();
					return;
				}

				if (_attackMode==ATTACK_MODE.GRENADE)
				{
					AttackGrenade();
					return;
				}
			}

			// When the target is gone, the mode is still NONE, so OnCool skips both cooldown
			// checks and goes to STOP on its next call.
			if (!Physics.Exist(_targetId))
			{
				_fireCount = 0;
				SetState(STATE.COOL);
				return;
			}

			// Once the grenade allowance is used up, the gun is fired without setting a mode, so
			// the roll is made again on each call.
			if (_grenadeCount>=_props._arm2count)
			{
				AttackGun();
			}
			else
			{
				// For example, against a type M target a roll of 45 is below 70, so the grenade is
				// chosen.
				int ratio = (_target.Type==UNIT_TYPE.M || _target.Type==UNIT_TYPE.L) ? MACHINE_RATIO : HUMAN_RATIO;
				if (Rand.Next(100)<ratio)
				{
					_attackMode = ATTACK_MODE.GRENADE;
					AttackGrenade();
				}
				else
				{
					_attackMode = ATTACK_MODE.GUN;
					AttackGun();
				}
			}
		}

		protected void AttackGun()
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

		protected void AttackGrenade()
		{
			// Grenade timing uses the grenade's own cooldown, not the soldier's gun cooldown.
			if ((GameLogic.Frame-_lastAttackFrame)<_grenadeProps._attackCoolFrame)
				return;

			SpawnBallistic();
		}

		protected override void OnAttack()
		{
			Attack();
			_view.OnStop( _pos );
		}

		protected override void OnAttack2()
		{
			_view.OnStop( _pos );

			// _lastAttackFrame was set when aiming, so this is a wind-up delay counted from the
			// aim frame.
			if ((GameLogic.Frame-_lastAttackFrame)<_props._attackStartFrame)
				return;

			// When the aim point is closer to the unit than the fire point's offset distance, the
			// shell is flagged to resolve immediately.
			bool immediate = _firePosDistance>_pos.Distance(_targetPos2);
			var ballisticProps = Pool<BallisticProps>.Instance.Acquire();
			ballisticProps.Init( _grenadeProps._deploy, _grenadeDamage, _grenadeProps._muzzleVelocity, _grenadeProps._radius, _grenadeProps._firePosHeight, _targetPos2, immediate, BALLISTIC_ANGLE.QUARTER );

			GameLogic.EnqueueCreateUnit( _grenadeProps._deploy, _side, ballisticProps, _firePos );

			// The counter grows only when a grenade is actually thrown, not when one is aimed.
			_grenadeCount++;
			SetState( STATE.COOL );
		}

		protected override void OnCool()
		{
			_view.OnStop( _pos );

			if (_attackMode==ATTACK_MODE.GUN)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_props._attackCoolFrame)
					return;
			}
			else if (_attackMode==ATTACK_MODE.GRENADE)
			{
				if ((GameLogic.Frame-_lastAttackFrame)<_grenadeProps._attackCoolFrame)
					return;
			}

			SetState(STATE.STOP);
			_attackMode = ATTACK_MODE.NONE;
		}

		protected void SpawnBallistic()
		{
			GetFirePos( _firePos );
			_lastAttackFrame = GameLogic.Frame;

			if (GetAccuracy())
			{
				// The aim is taken from the target's position now and stored in _targetPos2, so
				// the target moving during the wind-up does not change the landing point.
				_targetPos2.Set( _target._pos );
			}
			else
			{
				_targetPos2.Set( ApplyScatter(_target._pos._x), ApplyScatter(_target._pos._y) );
			}
			_lastAttackFrame = GameLogic.Frame;
			SetState( STATE.ATTACK2 );
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<SoldierGrenadeUnit>.Instance.Release(this);
		}
	}
}
