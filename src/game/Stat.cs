/*
 * A table of base Props indexed by (int)UID, filled once from a binary stats blob. LoadData
 * unpacks the rows and parses their enum strings, skipping any row whose uid, type, attack type or
 * tier fails to parse. The nation comes from the uid's name prefix, and the deploy and
 * secondary-weapon uids fall back to UID.None. Get then hands out these shared instances.
 */
using System;
using beltezo;
using System.IO;

namespace game
{
	public static class Stat
	{
		static Props[] _stats;

		public static Props Get( UID uid )
		{
			// This returns null for a uid that no row loaded, and callers that change the returned
			// Props change the shared entry.
			return _stats[(int)uid];
		}

#region data load
		static stat.Stat stat;

		public static bool LoadData( byte[] bytes )
		{
			// The table has a fixed length of 45, so every loaded UID value must be below 45; a
			// larger one throws IndexOutOfRangeException at the assignment below, which the
			// ArgumentException handler does not catch.
			int size = 45;
			_stats = new Props[size];

			stat.Stats stats = new stat.Stats();
			var stream = new MemoryStream(bytes);
			var reader = new BinaryReader(stream);
			stats.Unpack( reader );

			for (int i=0; i<stats.stats.Count; i++)
			{
				stat = stats.stats[i];
				try
				{
					UID uid;
					UNIT_TYPE type;
					ATTACK_TYPE attackType;
					TIER tier;
					if (ConvertStrToEnum<UID>( stat.uid, out uid ) && ConvertStrToEnum<UNIT_TYPE>( stat.type, out type ) && ConvertStrToEnum<ATTACK_TYPE>( stat.attackType, out attackType ) && ConvertStrToEnum<TIER>( stat.tier, out tier ))
					{
						NATION nation = NATION.NONE;
						// For example, "G_Tiger" gives GER, "U_Sherman" gives USA, and
						// "GunProjectile" stays NONE.
						if (uid.ToString().StartsWith("G_"))
						{
							nation = NATION.GER;
						}
						else if (uid.ToString().StartsWith("U_"))
						{
							nation = NATION.USA;
						}

						UID deploy;
						try
						{
							if (!ConvertStrToEnum<UID>( stat.deploy, out deploy ))
							{
								deploy = UID.None;	
							}
						}
						catch (ArgumentException)
						{
							deploy = UID.None;
						}

						UID arm2uid;
						try
						{
							if (!ConvertStrToEnum<UID>( stat.arm2uid, out arm2uid ))
							{
								arm2uid = UID.None;
							}
						}
						catch (ArgumentException)
						{
							arm2uid = UID.None;
						}

						_stats[(int)uid] = new Props( uid, type, attackType, stat.width, stat.hp, stat.damage, stat.speed, stat.rotateSpeed, stat.minRange, stat.maxRange, stat.attackCoolFrame, stat.attackStartFrame, stat.multiFireCoolFrame, stat.multiFireSize, stat.destroyDelayFrame, stat.radius, stat.coin, stat.weight, stat.firePosX, stat.firePosY, stat.firePosHeight, stat.muzzleVelocity, stat.scatter, stat.accuracy, stat.turret==1, stat.physics==1, deploy, arm2uid, stat.arm2count, tier, stat.criticalRatio, stat.criticalDamage, stat.gem, nation );
					}
				}
				catch (ArgumentException)
				{

				}
			}

			// The result is true even when rows were skipped.
			return true;
		}

		public static bool ConvertStrToEnum<T>( string str, out T enm )
		{
			// Enum.Parse throws ArgumentException for an unknown name, and ArgumentNullException,
			// a subclass of it, for null. It also accepts numeric strings such as "99", which
			// IsDefined then rejects by returning false.
			enm = (T)Enum.Parse( typeof(T), str );
			return Enum.IsDefined( typeof(T), enm );
		}

#endregion
	}
}
