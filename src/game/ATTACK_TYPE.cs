namespace game
{
	/// <summary>
	/// In StatDisplay's ATTACK_TYPE_STR order.
	/// </summary>
	public enum ATTACK_TYPE { N = 0, GUN, CANNON, EXPLOSIVE, FLAME, GRENADE, SNIPER }
}
