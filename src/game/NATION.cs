namespace game
{
	/// <summary>
	/// The lobby's flag index 0 is USA (value 1).
	/// </summary>
	public enum NATION { NONE = 0, USA, GER }
}
