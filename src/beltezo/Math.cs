/*
 * Provides fixed-point angle math in hundredths of a degree, plus an Adler-32 checksum over int
 * arrays and small integer helpers. Sin, Cos and Tan read shared static lookup tables indexed by
 * angle, and Acos and Atan invert them by binary search over ranges of those same tables.
 */
using System;

namespace beltezo {


	public static partial class Math {

		/// <summary>
		/// Angles are integers in hundredths of a degree, so D90 is 9000 and a full turn is 36000.
		/// </summary>
		public const int DMULTI = 100;

		public const int D90  =  9000;
		public const int D180 = 18000;
		public const int D270 = 27000;
		public const int D360 = 36000;

		private const uint MOD_ADLER = 65521;

		/// <summary>
		/// Each element is cast to uint, so negatives wrap. a sums the elements from 1 and b sums
		/// each new a, both mod 65521, and b fills the high 16 bits; {1} gives a=2, b=2,
		/// 0x00020002.
		/// </summary>
		public static uint Adler32(int[] arr) {
			uint a = 1;
			uint b = 0;
			for (int i = 0; i < arr.Length; ++i) {
				a = ((uint) (a + (uint) arr[i])) % MOD_ADLER;
				b = ((uint) (b + a)) % MOD_ADLER;
			}
			return b << 16 | a;
		}

		public static int Clamp(int val, int min, int max) {
			if (val < min) { return min; }
			if (val > max) { return max; }
			return val;
		}

		public static int Abs(int val) {
			return (val < 0) ? -val : val;
		}

		public static int Pow2(int rhs) {
			return rhs * rhs;
		}

		// Table start //

		private static double[] _sinTable;
		/// <summary>
		/// The three tables are indexed in hundredths of a degree.
		/// </summary>
		private static double[] _cosTable;
		private static double[] _tanTable;

		// Table end //

		// Angle Start //

		public static int WrapTo360(int degree) {
			// -100 becomes 35900 through the loop, and 36100 becomes 100 through the modulo.
			while (degree < 0) {
				degree += 36000;
			}
			if (degree >= 36000) {
				degree %= 36000;
			}
			return degree;
		}

		public static double DegreeToRadian(double deg) {
			return System.Math.PI * deg/180.0;
		}

		public static double RadianToDegree(double rad) {
			return rad * 57.2957795130823208767981548141052;
		}

		// Angle End //

		// Trigonometry Start //

		public static double Sin(int degree100) {
			return _sinTable[degree100];
		}

		public static double Cos(int degree100) {
			return _cosTable[degree100];
		}

		public static int Acos(double d) {
			int min = 0;
			// Only 0..17999 is searched, where cosine falls, so the answer lies below 180 degrees.
			int max = 17999;
			return BinarySearchDsc(min, max, d, _cosTable);
		}


		public static double Tan(int degree100) {
			return _tanTable[degree100];
		}

		public static int Atan(int y, int x) {
			int min;
			int max;
			// Axis directions are answered directly, which also avoids dividing by zero.
			if (x == 0) {
				if (y == 0) {
					return 0;
				}
				if (y > 0) {
					return 9000;
				}
				return 27000;
			}
			// The signs choose one quadrant, without its axis angles, where tangent rises, so y=1,
			// x=1 searches 1..8999 for 1.0.
			if (x > 0) {
				if (y == 0) {
					return 0;
				}
				if (y > 0) {
					min = 1;
					max = 8999;
				} else {
					min = 27001;
					max = 35999;
				}
			} else {
				if (y == 0) {
					return 18000;
				}
				if (y < 0) {
					min = 18001;
					max = 26999;
				} else {
					min = 9001;
					max = 17999;
				}
			}
			double tangent = System.Convert.ToDouble(y) / System.Convert.ToDouble(x);
			return BinarySearchAsc(min, max, tangent, _tanTable);
		}
		
		/// <summary>
		/// Halves the range until min and max are adjacent, returning an exact match or else the
		/// lower bracketing index.
		/// </summary>
		private static int BinarySearchAsc(int min, int max, double needle, double[] table) {
			do {
				int mid = (max + min) / 2;
				if (needle == table[mid]) {
					return mid;
				}
				if (needle < table[mid]) {
					max = mid;
				} else {
					min = mid;
				}
			} while (min + 1 != max);
			return min;
		}

		/// <summary>
		/// Mirrors BinarySearchAsc for a falling table.
		/// </summary>
		private static int BinarySearchDsc(int min, int max, double needle, double[] table) {
			do {
				int mid = (max + min) / 2;
				if (needle == table[mid]) {
					return mid;
				}
				if (needle > table[mid]) {
					max = mid;
				} else {
					min = mid;
				}
			} while (min + 1 != max);
			return min;
		}

		// Trigonometry End //

	}
}
