namespace game
{
	/// <summary>
	/// S soldier, V armoured, E epic (bought with gems), P shells and shots (never a card).
	/// </summary>
	public enum TIER { S = 0, V, E, P }
}
