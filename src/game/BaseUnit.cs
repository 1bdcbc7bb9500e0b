using System.Collections.Generic;
using beltezo;

namespace game
{
	/// <summary>
	/// The unit state machine. Each frame runs the queued commands, then the state: STOP looks for
	/// the nearest living enemy, MOVE drives toward it until in range, ATTACK turns to it and
	/// fires, ATTACK2 and COOL are the subclasses' second attack and cooldown, DEAD waits
	/// _destroyDelayFrame before DestroyUnit.
	/// </summary>
	public abstract class BaseUnit : Unit
	{
		protected IUnitView	_view;
		protected Props		_props;
		protected SIDE		_side;
		protected STATE		_state;
		protected int		_hp;
		protected Damage	_damage;
		protected int		_turretRotation;
		protected int		_altitude;
		protected Vector	_forward = new Vector();
		protected BaseUnit	_target;
		protected int		_targetId = -1;
		protected Vector	_targetPos = new Vector();
		protected Vector	_firePos = new Vector();
		protected Vector	_hitPos = new Vector();
		protected int		_firePosDistance;
		protected int		_firePosRotation;
		protected int		_lastAttackFrame;

		readonly Queue<IUnitCommand> _commands = new Queue<IUnitCommand>();

		public int Id { get { return _id; } }
		public SIDE Side { get { return _side; } }
		public UID Uid { get { return _props._uid; } }
		public UNIT_TYPE Type { get { return _props._type; } }

		protected SIDE OppSide { get { return _side == SIDE.DOWN ? SIDE.UP : SIDE.DOWN; } }
		protected int OppLayerMask { get { return 1 << (int)OppSide; } }

		/// <summary>
		/// DOWN faces +y, UP faces -y.
		/// </summary>
		public static int GetRotationBySide( SIDE side )
		{
			return side == SIDE.UP ? Math.D270 : Math.D90;
		}

		public void InvokeInit( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			Init( id, pos, side, props, view );
			_view.OnInit( this, _pos, _rotation, _altitude );
		}

		public virtual void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			_view = view;
			_props = props;
			_side = side;
			_state = STATE.STOP;
			_hp = props._hp;
			_damage = Damage.GetDamageObj( props );
			_rotation = GetRotationBySide( side );
			_turretRotation = _rotation;
			_altitude = 0;
			// The muzzle offset in the unit's frame, +y ahead and +x to the right.
			_firePosDistance = (int)System.Math.Sqrt( Math.Pow2( props._firePosX ) + Math.Pow2( props._firePosY ) );
			_firePosRotation = Math.WrapTo360( Math.Atan( props._firePosY, props._firePosX ) - Math.D90 );
			_target = null;
			_targetId = -1;
			_lastAttackFrame = GameLogic.Frame;
			_commands.Clear();

			Initialize( id, 1<<(int)side, pos, _rotation, props._width, props._weight, props._physics );
		}

		public virtual void OnStart()
		{
			SetState( STATE.MOVE );
		}

		public void EnqueueCommand( IUnitCommand command )
		{
			_commands.Enqueue( command );
		}

		public override void UpdateLogic()
		{
			while (_commands.Count > 0)
			{
				IUnitCommand command = _commands.Dequeue();
				command.Do( this );
				command.Release();
			}

			if (Physics.Exist( _targetId ))
			{
				_targetPos.Set( _target._pos );
			}

			switch (_state)
			{
				case STATE.STOP:	OnStop();		break;
				case STATE.MOVE:	OnMove();		break;
				case STATE.ATTACK:	OnAttack();		break;
				case STATE.ATTACK2:	OnAttack2();	break;
				case STATE.COOL:	OnCool();		break;
				case STATE.DEAD:	OnDead();		break;
			}
		}

		protected void SetState( STATE state )
		{
			_state = state;
		}

		protected virtual void OnStop()
		{
			if (FindTarget())
			{
				SetState( InRange() ? STATE.ATTACK : STATE.MOVE );
			}
		}

		/// <summary>
		/// Drives toward the nearest enemy at _speed, turning by _rotateSpeed, until it is in range.
		/// </summary>
		protected virtual void OnMove()
		{
			if (!FindTarget())
			{
				SetState( STATE.STOP );
				_view.OnStop( _pos );
				return;
			}
			if (InRange())
			{
				SetState( STATE.ATTACK );
				_view.OnStop( _pos );
				return;
			}

			bool rotated;
			Unit.Rotate( ref _rotation, GetRotationToTarget( _rotation, Physics.LookRotation( _pos, _targetPos ), _props._rotateSpeed, out rotated ) );
			_pos.SetByRotation( _rotation, _props._speed, _pos );
			_view.OnRotate( _rotation, _turretRotation );
			_view.OnMove( _pos, _altitude );
		}

		protected virtual void OnAttack()
		{
			if (!Physics.Exist( _targetId ))
			{
				SetState( STATE.STOP );
				return;
			}
			if (!InRange())
			{
				SetState( STATE.MOVE );
				return;
			}
			if (RotateToTarget())
			{
				Attack();
			}
		}

		protected virtual void Attack()
		{
		}

		protected virtual void OnAttack2()
		{
		}

		protected virtual void OnCool()
		{
			_view.OnStop( _pos );
			SetState( STATE.STOP );
		}

		void OnDead()
		{
			if (GameLogic.Frame - _lastAttackFrame >= _props._destroyDelayFrame)
			{
				DestroyUnit();
			}
		}

		/// <summary>
		/// Turns the hull toward the target; true once it faces it.
		/// </summary>
		protected virtual bool RotateToTarget()
		{
			bool rotated;
			Unit.Rotate( ref _rotation, GetRotationToTarget( _rotation, Physics.LookRotation( _pos, _target._pos ), _props._rotateSpeed, out rotated ) );
			_view.OnRotate( _rotation, _turretRotation );
			return rotated;
		}

		/// <summary>
		/// This frame's turn from cur toward to, at most speed either way; rotated once aligned.
		/// </summary>
		protected int GetRotationToTarget( int cur, int to, int speed, out bool rotated )
		{
			int diff = Math.WrapTo360( to - cur );
			if (diff > Math.D180)
			{
				diff -= Math.D360;
			}
			rotated = Math.Abs( diff ) <= speed;
			if (rotated)
			{
				return diff;
			}
			return diff > 0 ? speed : -speed;
		}

		/// <summary>
		/// The nearest living enemy becomes the target; false when none is left.
		/// </summary>
		protected bool FindTarget()
		{
			_target = null;
			_targetId = -1;
			int nearest = int.MaxValue;
			foreach (BaseUnit unit in GameLogic.GetUnitList( OppSide ))
			{
				int distance = _pos.DistancePow2( unit._pos );
				if (distance < nearest && Physics.Exist( unit._id ))
				{
					nearest = distance;
					_target = unit;
					_targetId = unit._id;
					_targetPos.Set( unit._pos );
				}
			}
			return _target != null;
		}

		protected bool InRange()
		{
			return _pos.DistancePow2( _targetPos ) <= Math.Pow2( _props._maxRange );
		}

		protected virtual void GetFirePos( Vector firePos )
		{
			firePos.SetByRotation( Math.WrapTo360( _rotation + _firePosRotation ), _firePosDistance, _pos );
		}

		/// <summary>
		/// True with a chance of _accuracy percent.
		/// </summary>
		protected bool GetAccuracy()
		{
			return Rand.Next( 100 ) < _props._accuracy;
		}

		/// <summary>
		/// val moved by up to _scatter either way.
		/// </summary>
		protected int ApplyScatter( int val )
		{
			return val + Rand.Next( _props._scatter * 2 + 1 ) - _props._scatter;
		}

		protected int GetFireAngle( int rotation )
		{
			return Math.WrapTo360( ApplyScatter( rotation ) );
		}

		public void Hit( Damage damage )
		{
			if (_state == STATE.DEAD || _state == STATE.DESTROY)
			{
				return;
			}

			_hp -= damage.GetHitDamage( Type );
			if (_hp <= 0)
			{
				_hp = 0;
				Die( damage._attackType );
			}
		}

		protected virtual void Die( ATTACK_TYPE attackType = ATTACK_TYPE.N )
		{
			_lastAttackFrame = GameLogic.Frame;
			SetState( STATE.DEAD );
			OnDie( attackType );
			RemovePhysics();
		}

		protected virtual void OnDie( ATTACK_TYPE attackType )
		{
			_view.OnDie( attackType );
			GameLogic.SendMessage( MESSAGE_TYPE.ON_DIE, new int[] { _id, (int)_side } );
		}

		protected abstract void DestroyUnit();

		/// <summary>
		/// Leaves Physics and releases the view; the subclass then returns itself to its pool.
		/// </summary>
		protected void DestroyBase()
		{
			SetState( STATE.DESTROY );
			Physics.Remove( this );
			_view.OnRelease();
			_view = null;
			_target = null;
		}
	}
}
