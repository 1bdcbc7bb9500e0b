namespace beltezo
{
	/// <summary>
	/// Deterministic xorshift generator: the same seed gives the same battle.
	/// </summary>
	public static class Rand
	{
		static uint _state = 1;

		public static void Init( int seed )
		{
			// Zero would make xorshift return zero forever.
			_state = seed == 0 ? 0x9E3779B9u : (uint)seed;
		}

		/// <summary>
		/// A number in [0, max).
		/// </summary>
		public static int Next( int max )
		{
			_state ^= _state << 13;
			_state ^= _state >> 17;
			_state ^= _state << 5;
			return (int)(_state % (uint)max);
		}
	}
}
