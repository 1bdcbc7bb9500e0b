using beltezo;

namespace game
{
	/// <summary>
	/// What a unit shows; positions in hundredths of a unit, rotations in hundredths of a degree.
	/// </summary>
	public interface IUnitView
	{
		void OnInit( BaseUnit unit, Vector pos, int rotation, int altitude );
		void OnMove( Vector pos, int altitude );
		void OnRotate( int rotation, int turretRotation );
		void OnStop( Vector pos );
		void OnAttack( int rotation, int turretRotation, int fireAngle, int fireCount );
		void OnExplode( BaseUnit target, Vector hitPos, int hitHeight );
		void OnDie( ATTACK_TYPE attackType );
		/// <summary>
		/// The unit is destroyed and goes back to its pool; the view is released.
		/// </summary>
		void OnRelease();
	}
}
