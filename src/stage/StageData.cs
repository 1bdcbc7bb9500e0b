/*
 * Stores a stage as 32-bit ints: three header ints, the unit count, then three ints per unit.
 * Unpack reads back exactly what Pack writes, in the same order.
 */
using System.Collections.Generic;
using System.IO;

namespace stage
{
	/// <summary>
	/// A level file: number, enemy nation, player's budget, then the count and the units.
	/// </summary>
	public class StageData
	{
		public int no;
		public int nation;
		public int salary;
		public List<UnitInfo> unitInfos = new List<UnitInfo>();

		public void Pack( BinaryWriter writer )
		{
			writer.Write( no );
			writer.Write( nation );
			writer.Write( salary );
			writer.Write( unitInfos.Count );
			foreach (UnitInfo info in unitInfos)
			{
				writer.Write( info.uid );
				writer.Write( info.x );
				writer.Write( info.y );
			}
		}

		public void Unpack( BinaryReader reader )
		{
			no = reader.ReadInt32();
			nation = reader.ReadInt32();
			salary = reader.ReadInt32();
			int count = reader.ReadInt32();
			// Clearing first means unpacking into a used object replaces its units rather than
			// appending to them.
			unitInfos.Clear();
			for (int i = 0; i < count; i++)
			{
				UnitInfo info = new UnitInfo();
				info.uid = reader.ReadInt32();
				info.x = reader.ReadInt32();
				info.y = reader.ReadInt32();
				unitInfos.Add( info );
			}
		}
	}
}
