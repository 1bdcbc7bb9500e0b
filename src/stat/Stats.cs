using System.Collections.Generic;
using System.IO;

namespace stat
{
	/// <summary>
	/// balance.bytes: a count, then that many Stat records.
	/// </summary>
	public class Stats
	{
		public List<Stat> stats = new List<Stat>();

		public void Unpack( BinaryReader reader )
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				Stat stat = new Stat();
				stat.Unpack( reader );
				stats.Add( stat );
			}
		}
	}
}
