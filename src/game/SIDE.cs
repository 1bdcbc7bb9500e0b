namespace game
{
	/// <summary>
	/// DOWN and UP index per-side arrays; NONE is a draw's winner.
	/// </summary>
	public enum SIDE { DOWN = 0, UP = 1, NONE }
}
