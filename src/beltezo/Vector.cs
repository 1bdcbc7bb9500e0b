namespace beltezo
{
	/// <summary>
	/// Integer 2D position or offset in hundredths of a Unity unit.
	/// </summary>
	public class Vector
	{
		public int _x;
		public int _y;

		public Vector()
		{
		}

		public Vector( int x, int y )
		{
			_x = x;
			_y = y;
		}

		public void Set( Vector rhs )
		{
			_x = rhs._x;
			_y = rhs._y;
		}

		public void Set( int x, int y )
		{
			_x = x;
			_y = y;
		}

		public void Add( Vector rhs )
		{
			_x += rhs._x;
			_y += rhs._y;
		}

		public int DistancePow2( Vector rhs )
		{
			return Math.Pow2( rhs._x - _x ) + Math.Pow2( rhs._y - _y );
		}

		public int Distance( Vector rhs )
		{
			return (int)System.Math.Sqrt( DistancePow2( rhs ) );
		}

		/// <summary>
		/// This = origin + distance along rotation; origin may be this vector itself.
		/// </summary>
		public void SetByRotation( int rotation, int distance, Vector origin )
		{
			_x = origin._x + (int)System.Math.Round( Math.Cos( rotation ) * distance );
			_y = origin._y + (int)System.Math.Round( Math.Sin( rotation ) * distance );
		}

		public static Vector CreateByRotation( int rotation, int length )
		{
			Vector vector = new Vector();
			vector.SetByRotation( rotation, length, vector );
			return vector;
		}
	}
}
