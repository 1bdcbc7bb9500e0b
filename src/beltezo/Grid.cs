using System.Collections.Generic;

namespace beltezo
{
	/// <summary>
	/// Bodies by cell. Rebuilt at the start of each frame; a query also looks one cell further, so
	/// a body that moved during the frame is still found.
	/// </summary>
	public static class Grid
	{
		const int CELL = 1000;

		static readonly Dictionary<long, List<Unit>> _cells = new Dictionary<long, List<Unit>>();

		public static void Clear()
		{
			_cells.Clear();
		}

		public static void Rebuild( IEnumerable<Unit> units )
		{
			foreach (List<Unit> cell in _cells.Values)
			{
				cell.Clear();
			}
			foreach (Unit unit in units)
			{
				Add( unit );
			}
		}

		public static void Add( Unit unit )
		{
			long key = Key( CellOf( unit._pos._x ), CellOf( unit._pos._y ) );
			List<Unit> cell;
			if (!_cells.TryGetValue( key, out cell ))
			{
				cell = new List<Unit>();
				_cells.Add( key, cell );
			}
			cell.Add( unit );
		}

		/// <summary>
		/// Adds to result every body of the cells around the box; the caller tests them exactly.
		/// </summary>
		public static void Query( int minX, int minY, int maxX, int maxY, List<Unit> result )
		{
			for (int cx = CellOf( minX ) - 1; cx <= CellOf( maxX ) + 1; cx++)
			{
				for (int cy = CellOf( minY ) - 1; cy <= CellOf( maxY ) + 1; cy++)
				{
					List<Unit> cell;
					if (_cells.TryGetValue( Key( cx, cy ), out cell ))
					{
						result.AddRange( cell );
					}
				}
			}
		}

		static int CellOf( int val )
		{
			return (int)System.Math.Floor( val / (double)CELL );
		}

		static long Key( int cx, int cy )
		{
			return ((long)cx << 32) | (uint)cy;
		}
	}
}
