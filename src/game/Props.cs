/*
 * A plain record of one unit type's stats. The long constructor fills every field, and Stat uses
 * it to build the base table. Copy overwrites every field from another instance, which lets pooled
 * subclasses such as ProjectileProps start each use from a Stat entry before overriding a few
 * values. Every field is a value type, so a copy shares no state with its source.
 */
namespace game
{
	public class Props
	{
		public UID			_uid;
		public UNIT_TYPE	_type;
		public ATTACK_TYPE	_attackType;
		public int 			_width;
		public int 			_hp;
		public int 			_damage;
		/// <summary>
		/// For ProjectileUnit, this is the distance moved per frame and the divisor of its
		/// life-frame count, so it must not be 0 there.
		/// </summary>
		public int 			_speed;
		public int			_rotateSpeed;
		public int 			_minRange;
		/// <summary>
		/// Range for the inaccurate-shot raycast in ProjectileSpawnerUnit, and the distance a
		/// missed shot flies.
		/// </summary>
		public int 			_maxRange;
		/// <summary>
		/// Frames to wait since the last attack before the first shot of a burst, and the cooldown
		/// checked by SoldierGrenadeUnit.OnCool in gun mode.
		/// </summary>
		public int 			_attackCoolFrame;
		/// <summary>
		/// Frames SoldierGrenadeUnit waits after taking aim before the grenade is actually thrown.
		/// </summary>
		public int			_attackStartFrame;
		public int			_multiFireCoolFrame;
		/// <summary>
		/// Shots per burst; the next Attack call after this many shots switches to COOL and resets
		/// the count.
		/// </summary>
		public int			_multiFireSize;
		/// <summary>
		/// 0 makes ProjectileUnit.Die destroy the unit in the same call.
		/// </summary>
		public int			_destroyDelayFrame;
		public int 			_radius;
		public int			_coin;
		public int 			_weight;
		public int			_firePosX;
		public int			_firePosY;
		/// <summary>
		/// Becomes the starting altitude of the spawned projectile or shell.
		/// </summary>
		public int			_firePosHeight;
		/// <summary>
		/// Spawners pass this as the speed of the projectile or shell they create.
		/// </summary>
		public int			_muzzleVelocity;
		public int			_scatter;
		public int			_accuracy;
		public bool 		_turret;
		/// <summary>
		/// Only units with this set are added to UnitsBySide by GameLogic.CreateUnit.
		/// </summary>
		public bool 		_physics;
		/// <summary>
		/// Uid of the projectile or shell a spawner creates; UID.None when the stat row has none.
		/// </summary>
		public UID			_deploy;
		/// <summary>
		/// Secondary weapon: SoldierGrenadeUnit reads the grenade stats from this uid and throws at
		/// most _arm2count of them.
		/// </summary>
		public UID			_arm2uid;
		public int			_arm2count;
		public TIER			_tier;
		public int			_criticalRatio;
		public int			_criticalDamage;
		public int			_gem;
		/// <summary>
		/// Set by Stat from the uid's name prefix, not read from the stat data.
		/// </summary>
		public NATION		_nation;

		public Props() {}

		public Props(
			UID uid,
			UNIT_TYPE type,
			ATTACK_TYPE attackType,
			int width,
			int hp,
			int damage,
			int speed,
			int rotateSpeed,
			int minRange,
			int maxRange,
			int attackCoolFrame,
			int attackStartFrame,
			int multiFireCoolFrame,
			int multiFireSize,
			int destroyDelayFrame,
			int radius,
			int coin,
			int weight,
			int firePosX,
			int firePosY,
			int firePosHeight,
			int muzzleVelocity,
			int scatter,
			int accuracy,
			bool turret,
			bool physics,
			UID deploy,
			UID arm2uid,
			int arm2count,
			TIER tier,
			int criticalRatio,
			int criticalDamage,
			int gem,
			NATION nation )
		{
			_uid = uid;
			_type = type;
			_attackType = attackType;
			_width = width;
			_hp = hp;
			_damage = damage;
			_speed = speed;
			_rotateSpeed = rotateSpeed;
			_minRange = minRange;
			_maxRange = maxRange;
			_attackCoolFrame = attackCoolFrame;
			_attackStartFrame = attackStartFrame;
			_multiFireCoolFrame = multiFireCoolFrame;
			_multiFireSize = multiFireSize;
			_destroyDelayFrame = destroyDelayFrame;
			_radius = radius;
			_coin = coin;
			_weight = weight;
			_firePosX = firePosX;
			_firePosY = firePosY;
			_firePosHeight = firePosHeight;
			_muzzleVelocity = muzzleVelocity;
			_scatter = scatter;
			_accuracy = accuracy;
			_turret = turret;
			_physics = physics;
			_deploy = deploy;
			_arm2uid = arm2uid;
			_arm2count = arm2count;
			_tier = tier;
			_criticalRatio = criticalRatio;
			_criticalDamage = criticalDamage;
			_gem = gem;
			_nation = nation;
		}

		public string Name
		{
			get
			{
				// Gives the enum member name, for example "G_Tiger".
				return _uid.ToString();
			}
		}

		public void Copy( Props rhs )
		{
			_uid = rhs._uid;
			_type = rhs._type;
			_attackType = rhs._attackType;
			_width = rhs._width;
			_hp = rhs._hp;
			_damage = rhs._damage;
			_speed = rhs._speed;
			_rotateSpeed = rhs._rotateSpeed;
			_minRange = rhs._minRange;
			_maxRange = rhs._maxRange;
			_attackCoolFrame = rhs._attackCoolFrame;
			_attackStartFrame = rhs._attackStartFrame;
			_multiFireCoolFrame = rhs._multiFireCoolFrame;
			_multiFireSize = rhs._multiFireSize;
			_destroyDelayFrame = rhs._destroyDelayFrame;
			_radius = rhs._radius;
			_coin = rhs._coin;
			_weight = rhs._weight;
			_firePosX = rhs._firePosX;
			_firePosY = rhs._firePosY;
			_firePosHeight = rhs._firePosHeight;
			_muzzleVelocity = rhs._muzzleVelocity;
			_scatter = rhs._scatter;
			_accuracy = rhs._accuracy;
			_turret = rhs._turret;
			_physics = rhs._physics;
			_deploy = rhs._deploy;
			_arm2uid = rhs._arm2uid;
			_arm2count = rhs._arm2count;
			_tier = rhs._tier;
			_criticalRatio = rhs._criticalRatio;
			_criticalDamage = rhs._criticalDamage;
			_gem = rhs._gem;
			_nation = rhs._nation;
		}
	}
}
