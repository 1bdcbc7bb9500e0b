/*
 * Reads one unit's balance record from a binary stream: six length-prefixed strings
 * (BinaryReader.ReadString) followed by twenty-seven 32-bit ints. Names stay as text here and
 * numbers stay raw.
 */
using System.IO;

namespace stat
{
	/// <summary>
	/// One unit's record in balance.bytes: the names as strings, then the numbers as ints, in this
	/// order.
	/// </summary>
	public class Stat
	{
		public string uid;
		public string type;
		public string attackType;
		public string tier;
		public string deploy;
		public string arm2uid;
		public int width;
		public int hp;
		public int damage;
		public int speed;
		public int rotateSpeed;
		public int minRange;
		public int maxRange;
		public int attackCoolFrame;
		public int attackStartFrame;
		public int multiFireCoolFrame;
		public int multiFireSize;
		public int destroyDelayFrame;
		public int radius;
		public int coin;
		public int weight;
		public int firePosX;
		public int firePosY;
		public int firePosHeight;
		public int muzzleVelocity;
		public int scatter;
		public int accuracy;
		public int turret;
		public int physics;
		public int arm2count;
		public int criticalRatio;
		public int criticalDamage;
		public int gem;

		public void Unpack( BinaryReader reader )
		{
			// The read order must match the writer field for field. A field added, dropped or
			// moved would shift every later read, misreading the rest of this record and all the
			// records Stats reads after it.
			uid = reader.ReadString();
			type = reader.ReadString();
			attackType = reader.ReadString();
			tier = reader.ReadString();
			deploy = reader.ReadString();
			arm2uid = reader.ReadString();
			// From here on each field takes four bytes, read as a little-endian Int32.
			width = reader.ReadInt32();
			hp = reader.ReadInt32();
			damage = reader.ReadInt32();
			speed = reader.ReadInt32();
			rotateSpeed = reader.ReadInt32();
			minRange = reader.ReadInt32();
			maxRange = reader.ReadInt32();
			attackCoolFrame = reader.ReadInt32();
			attackStartFrame = reader.ReadInt32();
			multiFireCoolFrame = reader.ReadInt32();
			multiFireSize = reader.ReadInt32();
			destroyDelayFrame = reader.ReadInt32();
			radius = reader.ReadInt32();
			coin = reader.ReadInt32();
			weight = reader.ReadInt32();
			firePosX = reader.ReadInt32();
			firePosY = reader.ReadInt32();
			firePosHeight = reader.ReadInt32();
			muzzleVelocity = reader.ReadInt32();
			scatter = reader.ReadInt32();
			accuracy = reader.ReadInt32();
			turret = reader.ReadInt32();
			physics = reader.ReadInt32();
			arm2count = reader.ReadInt32();
			criticalRatio = reader.ReadInt32();
			criticalDamage = reader.ReadInt32();
			gem = reader.ReadInt32();
		}
	}
}
