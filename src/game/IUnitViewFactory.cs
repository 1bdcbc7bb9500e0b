/*
 * Makes the view for a unit of the given UID.
 */
namespace game
{
	public interface IUnitViewFactory
	{
		IUnitView OnCreate( UID uid );
	}
}
