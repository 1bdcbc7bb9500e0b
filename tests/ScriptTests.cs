/*
 * Tests game code directly, without loading scenes: the defaults and range limits of saved data,
 * the square a placed unit covers, and how the tab-separated language table is read. Each test
 * instance points PlayerPrefs at a new temp file, so stored values start empty.
 */
using System.IO;
using game;
using UnityEngine;
using Xunit;

public class ScriptTests : IClassFixture<CoreFixture>
{
	public ScriptTests()
	{
		PlayerPrefs.FilePath = Path.Combine( Path.GetTempPath(), System.Guid.NewGuid() + ".prefs" );
	}

	[Fact]
	public void GameDataStartsAtLevelOneWithAHundredGemsAndKeepsLevelsInRange()
	{
		Assert.Equal( 1, GameData.GetCurrentLevel() );
		Assert.Equal( 1, GameData.GetLastLevel() );
		Assert.Equal( "100", GameData.GetGemStr() );

		GameData.AddGem( 1150 );
		GameData.SetCurrentLevel( GameData.MAX_LEVEL + 1 );
		GameData.AddUnitPurchased( UID.G_Tiger );

		// Saved in the prefs file, so a new read sees the same.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		// The gem total is 100 + 1150 = 1250, shown with a thousands separator.
		Assert.Equal( "1,250", GameData.GetGemStr() );
		// A level past MAX_LEVEL is clamped to MAX_LEVEL.
		Assert.Equal( GameData.MAX_LEVEL, GameData.GetCurrentLevel() );
		Assert.True( GameData.CheckUnitPurchased( UID.G_Tiger ) );
		Assert.False( GameData.CheckUnitPurchased( UID.U_Pershing ) );
	}

	[Fact]
	public void APlacedUnitCoversASquareAsWideAsItsBody()
	{
		var soldier = new UnitInfoObj( UID.U_Rifle, new beltezo.Vector( 350, -550 ), null );
		Assert.True( soldier.CheckInRect( new Vector3( 3.8f, 0, -5.2f ) ) );
		Assert.False( soldier.CheckInRect( new Vector3( 4.5f, 0, -5.5f ) ) );

		// Both units share one position; a point the soldier's square rejects still falls inside
		// the tank's wider square.
		var tank = new UnitInfoObj( UID.U_Pershing, new beltezo.Vector( 350, -550 ), null );
		Assert.True( tank.CheckInRect( new Vector3( 4.5f, 0, -6.5f ) ) );
		Assert.False( tank.CheckInRect( new Vector3( 5.0f, 0, -5.5f ) ) );
	}

	[Fact]
	public void LangReadsTheColumnOfItsLanguageOnly()
	{
		string text = "KEY\tEnglish\tKorean\nWIN\tVictory!\t승리!\nSHORT\tOnly English\n";
		Assert.True( Lang.Init( "Korean", text ) );
		Assert.Equal( "승리!", Lang.Get( "WIN" ) );
		// The SHORT row has no Korean column, so Get returns null; Init fails for French, which is
		// not in the header.
		Assert.Null( Lang.Get( "SHORT" ) );
		Assert.False( Lang.Init( "French", text ) );
	}
}
