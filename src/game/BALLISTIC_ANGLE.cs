namespace game
{
	/// <summary>
	/// Launch angle of a shell in hundredths of a degree.
	/// </summary>
	public enum BALLISTIC_ANGLE { QUARTER = 4500 }
}
