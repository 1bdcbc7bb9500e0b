using System.Collections.Generic;

namespace beltezo
{
	/// <summary>
	/// Runs every registered unit's frame and answers hit tests against the bodies (units with
	/// physics on) by their circles.
	/// </summary>
	public static class Physics
	{
		static readonly List<Unit>			_units = new List<Unit>();
		static readonly HashSet<Unit>		_registered = new HashSet<Unit>();
		static readonly Dictionary<int, Unit>	_bodies = new Dictionary<int, Unit>();
		static readonly List<Unit>			_updating = new List<Unit>();
		static readonly List<Unit>			_found = new List<Unit>();
		static readonly Vector				_rayEnd = new Vector();

		public static void Clear()
		{
			_units.Clear();
			_registered.Clear();
			_bodies.Clear();
		}

		public static void Add( Unit unit )
		{
			_units.Add( unit );
			_registered.Add( unit );
			if (unit._physics)
			{
				_bodies[unit._id] = unit;
				Grid.Add( unit );
			}
		}

		public static void RemoveBody( Unit unit )
		{
			if (_bodies.TryGetValue( unit._id, out Unit body ) && body == unit)
			{
				_bodies.Remove( unit._id );
			}
		}

		public static void Remove( Unit unit )
		{
			RemoveBody( unit );
			_units.Remove( unit );
			_registered.Remove( unit );
		}

		public static bool Exist( int id )
		{
			return _bodies.ContainsKey( id );
		}

		/// <summary>
		/// Runs the frame of each unit registered when it began, skipping any removed meanwhile;
		/// units added meanwhile start on the next frame.
		/// </summary>
		public static void Update()
		{
			Grid.Rebuild( _bodies.Values );
			_updating.Clear();
			_updating.AddRange( _units );
			foreach (Unit unit in _updating)
			{
				if (_registered.Contains( unit ))
				{
					unit.UpdateLogic();
				}
			}
		}

		public static int LookRotation( Vector from, Vector to )
		{
			return Math.Atan( to._y - from._y, to._x - from._x );
		}

		public static Unit Linecast( Vector from, Vector to, int layerMask, Vector hitPos )
		{
			return Cast( from, to, layerMask, hitPos );
		}

		public static Unit Raycast( Vector from, int rotation, int distance, int layerMask, Vector hitPos )
		{
			_rayEnd.SetByRotation( rotation, distance, from );
			return Cast( from, _rayEnd, layerMask, hitPos );
		}

		/// <summary>
		/// The nearest body on the mask whose circle the segment crosses; hitPos is where the
		/// segment enters it, or the segment's end when nothing is hit.
		/// </summary>
		static Unit Cast( Vector from, Vector to, int layerMask, Vector hitPos )
		{
			_found.Clear();
			Grid.Query( System.Math.Min( from._x, to._x ), System.Math.Min( from._y, to._y ), System.Math.Max( from._x, to._x ), System.Math.Max( from._y, to._y ), _found );

			double dx = to._x - from._x;
			double dy = to._y - from._y;
			double a = dx * dx + dy * dy;
			Unit hit = null;
			double hitT = 2.0;
			foreach (Unit unit in _found)
			{
				if ((unit._layerMask & layerMask) == 0 || !_bodies.TryGetValue( unit._id, out Unit body ) || body != unit)
				{
					continue;
				}
				double fx = from._x - unit._pos._x;
				double fy = from._y - unit._pos._y;
				double c = fx * fx + fy * fy - (double)unit._width * unit._width;
				double t;
				if (c <= 0)
				{
					t = 0;
				}
				else
				{
					double b = 2 * (fx * dx + fy * dy);
					double disc = b * b - 4 * a * c;
					if (a == 0 || disc < 0)
					{
						continue;
					}
					t = (-b - System.Math.Sqrt( disc )) / (2 * a);
					if (t < 0 || t > 1)
					{
						continue;
					}
				}
				if (t < hitT)
				{
					hitT = t;
					hit = unit;
				}
			}

			if (hit == null)
			{
				hitPos.Set( to );
			}
			else
			{
				hitPos.Set( from._x + (int)System.Math.Round( dx * hitT ), from._y + (int)System.Math.Round( dy * hitT ) );
			}
			return hit;
		}
	}
}
