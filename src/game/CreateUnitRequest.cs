using beltezo;

namespace game
{
	public class CreateUnitRequest
	{
		public UID		_uid;
		public SIDE		_side;
		public Props	_props;
		public Vector	_pos;

		public CreateUnitRequest( UID uid, SIDE side, Props props, Vector pos )
		{
			_uid = uid;
			_side = side;
			_props = props;
			// Copied: spawners pass a fire position they reuse.
			_pos = new Vector( pos._x, pos._y );
		}
	}
}
