namespace stage
{
	/// <summary>
	/// A placed unit in a stage file: its UID value and position in hundredths of a unit.
	/// </summary>
	public class UnitInfo
	{
		public int uid;
		public int x;
		public int y;
	}
}
