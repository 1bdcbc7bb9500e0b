using beltezo;

namespace game
{
	/// <summary>
	/// Per-shell props: base stats of the shell's uid plus the damage, speed, blast radius, start
	/// height and target point of this shot.
	/// </summary>
	public class BallisticProps : Props
	{
		public Damage			_damageObj;
		public Vector			_dest = new Vector();
		public bool				_immediate;
		public BALLISTIC_ANGLE	_angle;

		public void Init( UID deploy, Damage damageObj, int muzzleVelocity, int radius, int firePosHeight, Vector targetPos, bool immediate, BALLISTIC_ANGLE angle )
		{
			Copy( Stat.Get(deploy) );

			_damageObj		= damageObj;
			_speed			= muzzleVelocity;
			_radius			= radius;
			_firePosHeight	= firePosHeight;
			_dest.Set( targetPos );
			_immediate		= immediate;
			_angle			= angle;
		}
	}
}
