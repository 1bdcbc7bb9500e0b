/*
 * Per-shot props for a projectile: the deployed uid's base stats are copied first, then the speed
 * and fire height are overridden and the damage object, target, destination and immediate flag are
 * attached.
 */
using beltezo;

namespace game
{
	public class ProjectileProps : Props
	{
		public Damage	_damageObj;
		public BaseUnit	_target;
		public int		_targetId = -1;
		public Vector	_dest  = new Vector();
		public bool		_immediate;

		public void Init( UID uid, Damage damageObj, int speed, BaseUnit target, Vector hitPos, int firePosHeight, bool immediate )
		{
			Copy( Stat.Get(uid) );

			_damageObj		= damageObj;
			_speed			= speed;
			_target 		= target;
			// -1 marks a shot with no target; ProjectileUnit checks the stored id through
			// Physics.Exist before it deals damage.
			_targetId 		= target==null ? -1 : target._id;
			_dest.Set( hitPos );
			_firePosHeight 	= firePosHeight;
			_immediate 		= immediate;
		}
	}
}
