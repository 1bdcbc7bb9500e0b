using System.Collections.Generic;

namespace beltezo
{
	/// <summary>
	/// Free list of reusable objects of one type; registers itself with PoolManager on first use.
	/// </summary>
	public class Pool<T> : IPool where T : new()
	{
		static Pool<T> _instance;

		readonly Stack<T> _free = new Stack<T>();

		public static Pool<T> Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Pool<T>();
					PoolManager.Add( _instance );
				}
				return _instance;
			}
		}

		public T Acquire()
		{
			return _free.Count > 0 ? _free.Pop() : new T();
		}

		public void Release( T obj )
		{
			_free.Push( obj );
		}

		public void Clear()
		{
			_free.Clear();
		}
	}
}
