namespace beltezo
{
	/// <summary>
	/// Physical body: a circle of radius _width on the layers of _layerMask, updated once a logic
	/// frame by Physics.
	/// </summary>
	public abstract class Unit
	{
		public int		_id;
		public Vector	_pos = new Vector();
		public int		_layerMask;
		public int		_width;
		public int		_weight;
		public bool		_physics;
		protected int	_rotation;

		/// <summary>
		/// Registers the unit with Physics and ends with OnInitEnd.
		/// </summary>
		protected void Initialize( int id, int layerMask, Vector pos, int rotation, int width, int weight, bool physics )
		{
			_id = id;
			_layerMask = layerMask;
			_pos.Set( pos );
			_rotation = rotation;
			_width = width;
			_weight = weight;
			_physics = physics;

			Physics.Add( this );
			OnInitEnd();
		}

		protected virtual void OnInitEnd()
		{
		}

		/// <summary>
		/// One logic frame; Physics.Update calls it.
		/// </summary>
		public abstract void UpdateLogic();

		/// <summary>
		/// The body leaves hit tests and Exist, but the unit still gets its frames.
		/// </summary>
		protected void RemovePhysics()
		{
			Physics.RemoveBody( this );
		}

		public static void Rotate( ref int rotation, int delta )
		{
			rotation = Math.WrapTo360( rotation + delta );
		}
	}
}
