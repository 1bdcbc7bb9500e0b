/*
 * Collects each pool that registers itself so ClearAll can empty all their free lists at once; the
 * pools stay registered.
 */
using System.Collections.Generic;

namespace beltezo
{
	public interface IPool
	{
		void Clear();
	}

	public static class PoolManager
	{
		static readonly List<IPool> _pools = new List<IPool>();

		public static void Add( IPool pool )
		{
			_pools.Add( pool );
		}

		public static void ClearAll()
		{
			foreach (IPool pool in _pools)
			{
				pool.Clear();
			}
		}
	}
}
