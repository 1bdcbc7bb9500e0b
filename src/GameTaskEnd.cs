/// <summary>
/// A game task whose Do call tells the GameManager singleton that the match has ended.
/// </summary>
public class GameTaskEnd : IGameTask
{
	public void Do()
	{
		GameManager.Instance.SetMatchEnd ();
	}
}
