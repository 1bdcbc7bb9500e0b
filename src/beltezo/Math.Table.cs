/*
 * A static constructor that runs before Math is first used and fills the sine, cosine and tangent
 * tables for every index, so later lookups make no trigonometry calls.
 */
namespace beltezo
{
	public static partial class Math
	{
		/// <summary>
		/// Fills the trigonometry tables once: index = degree * 100, 0..35999.
		/// </summary>
		static Math()
		{
			_sinTable = new double[D360];
			_cosTable = new double[D360];
			_tanTable = new double[D360];
			for (int i = 0; i < D360; i++)
			{
				double rad = DegreeToRadian( i / (double)DMULTI );
				_sinTable[i] = System.Math.Sin( rad );
				_cosTable[i] = System.Math.Cos( rad );
				_tanTable[i] = System.Math.Tan( rad );
			}
		}
	}
}
