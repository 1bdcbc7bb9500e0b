using game;

public static class GemTable
{
	private const int BASE_GEM = 20;
	private const int LEVEL_GEM = 2;
	private const int AD_GEM = 100;

	// Get Gem for Winning
	public static int GetLevelWin()
	{
		if (GameManager.Instance.WinSide == SIDE.DOWN)
		{
			// Level 1 gives 20 and each further level adds 2, so level 5 gives 28.
			return BASE_GEM + (GameData.GetCurrentLevel() - 1) * LEVEL_GEM;
		}
		else
		{
			return LOSE_GEM;
		}
	}

	// Get Gem for Winning with Ad 
	public static int GetLevelWinAds()
	{
		if (GameManager.Instance.WinSide == SIDE.DOWN)
		{
			// A win with an ad adds 100, for example 128 at level 5. A non-win with an ad gives
			// 100.
			return GetLevelWin ()  + AD_GEM;
		}
		else
		{
            return AD_GEM;
		}
	}

	// Get Gem for Losing
	public static int GetLevelLose()
	{
		return 0;
	}

	// Get Gem for Drawing
	public static int GetLevelDraw()
	{
		return 0;
	}
		
	private const int LOSE_GEM = 10;
	private const int LOSE_AD_GEM = 100;
}
