namespace game
{
	/// <summary>
	/// Values must run 0..n-1: GameLogic indexes its receiver lists by them.
	/// </summary>
	public enum MESSAGE_TYPE { ON_DIE = 0 }
}
