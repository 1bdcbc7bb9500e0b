using beltezo;

namespace game
{
	/// <summary>
	/// The damage a unit deals, and what it does to each unit type.
	/// </summary>
	public class Damage
	{
		/// <summary>
		/// Percent of the damage by [ATTACK_TYPE, UNIT_TYPE]: guns hurt soldiers, cannons armour.
		/// Unit types: H human, L light armour, M heavy armour, B building, A air, E other.
		/// </summary>
		static readonly int[,] RATIO =
		{
			//	H	L	M	B	A	E
			{ 100, 100, 100, 100, 100, 100 },	// N
			{ 100,  30,   5,  10, 100, 100 },	// GUN
			{  40, 100, 100, 100,  50, 100 },	// CANNON
			{ 100,  70,  40, 100,  30, 100 },	// EXPLOSIVE
			{ 150,  50,  20, 100,   0, 100 },	// FLAME
			{ 100,  60,  30,  80,   0, 100 },	// GRENADE
			{ 200,  10,   0,  10, 100, 100 },	// SNIPER
		};

		public ATTACK_TYPE	_attackType;
		public int			_damage;
		public int			_criticalRatio;
		public int			_criticalDamage;
		public int			_radius;

		public static Damage GetDamageObj( Props props )
		{
			Damage damage = new Damage();
			damage._attackType = props._attackType;
			damage._damage = props._damage;
			damage._criticalRatio = props._criticalRatio;
			damage._criticalDamage = props._criticalDamage;
			damage._radius = props._radius;
			return damage;
		}

		public static int GetDamage( Props props, UNIT_TYPE unitType )
		{
			return GetDamage( props._attackType, props._damage, unitType );
		}

		/// <summary>
		/// One hit on a unit of that type: a critical roll under _criticalRatio percent scales it by
		/// _criticalDamage percent.
		/// </summary>
		public int GetHitDamage( UNIT_TYPE unitType )
		{
			int damage = GetDamage( _attackType, _damage, unitType );
			if (Rand.Next( 100 ) < _criticalRatio)
			{
				damage = damage * _criticalDamage / 100;
			}
			return damage;
		}

		static int GetDamage( ATTACK_TYPE attackType, int damage, UNIT_TYPE unitType )
		{
			return damage * RATIO[(int)attackType, (int)unitType] / 100;
		}
	}
}
