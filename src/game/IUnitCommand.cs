namespace game
{
	/// <summary>
	/// Work queued on a unit and run at the start of its next frame, then released.
	/// </summary>
	public interface IUnitCommand
	{
		void Do( BaseUnit unit );
		void Release();
	}
}
