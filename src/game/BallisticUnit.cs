/*
 * Flies a shell from its fire position to a fixed point over _flightFrame frames, moving along the
 * straight ground line with a parabolic altitude on top. On landing it queues a damage command on
 * each living enemy within _radius of that point, then dies. DestroyUnit returns the shell's
 * BallisticProps to its pool along with the shell.
 */
using beltezo;

namespace game
{
	/// <summary>
	/// Shell flying in an arc to its target point, then damaging every enemy within its radius.
	/// </summary>
	public class BallisticUnit : BaseUnit
	{
		int		_flightFrame;
		int		_lifeFrame;
		int		_startHeight;
		int		_peak;
		bool	_immediate;
		Vector	_start = new Vector();
		Vector	_dest = new Vector();

		public static BaseUnit Create()
		{
			return Pool<BallisticUnit>.Instance.Acquire();
		}

		public override void Init( int id, Vector pos, SIDE side, Props props, IUnitView view )
		{
			_view	= view;
			_props	= props;
			_side	= side;

			BallisticProps ballisticProps = (BallisticProps)props;
			_dest.Set( ballisticProps._dest );
			_start.Set( pos );
			_rotation = Physics.LookRotation( pos, _dest );

			Initialize( id, 1<<(int)_side, pos, _rotation, 0, 0, false );

			_damage		= ballisticProps._damageObj;
			int distance	= _start.Distance( _dest );
			// The +1 keeps _flightFrame at least 1, so OnMove never divides by zero when the
			// distance is under one frame's travel; distance 1000 at speed 300 gives 4 frames.
			_flightFrame	= distance/_props._speed + 1;
			_lifeFrame		= 0;
			// The top of a parabola launched at the angle: a quarter of the distance at 45 degrees.
			_peak			= (int)(distance * Math.Tan( (int)ballisticProps._angle ) / 4);
			_startHeight	= ballisticProps._firePosHeight;
			_altitude		= _startHeight;
			_immediate		= ballisticProps._immediate;
		}

		protected override void OnInitEnd()
		{
			SetState( STATE.MOVE );
		}

		protected override void OnMove()
		{
			// _lifeFrame counts from 1, so the shell lands on frame _flightFrame; an immediate
			// shell lands on its first MOVE frame.
			if (_immediate || ++_lifeFrame >= _flightFrame)
			{
				Explode();
				return;
			}

			int rest = _flightFrame - _lifeFrame;
			_pos.Set( _start._x + (_dest._x-_start._x)*_lifeFrame/_flightFrame, _start._y + (_dest._y-_start._y)*_lifeFrame/_flightFrame );
			// A straight drop from _startHeight to 0, plus 4*peak*t*(1-t), which equals _peak at
			// mid-flight: with 4 frames, at frame 2, start 100 and peak 80 give 50 + 80 = 130.
			_altitude = _startHeight*rest/_flightFrame + 4*_peak*_lifeFrame*rest/(_flightFrame*_flightFrame);
			_view.OnMove( _pos, _altitude );
		}

		void Explode()
		{
			_pos.Set( _dest );
			_altitude = 0;

			int radiusPow2 = Math.Pow2( _props._radius );
			foreach (BaseUnit unit in GameLogic.GetUnitList( OppSide ))
			{
				if (Physics.Exist( unit._id ) && unit._pos.DistancePow2( _dest ) <= radiusPow2)
				{
					DamageUnitCommand command = Pool<DamageUnitCommand>.Instance.Acquire();
					command.Set( _damage );
					unit.EnqueueCommand( command );
				}
			}
			Die();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<BallisticProps>.Instance.Release( (BallisticProps)_props );
			Pool<BallisticUnit>.Instance.Release(this);
		}
	}
}
