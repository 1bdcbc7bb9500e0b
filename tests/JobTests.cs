/*
 * Drives the game through a scripted player. Each test loads a scene with "scene", then feeds
 * command lines such as call, click, tap, frames, post, type, drag, pinch and key to
 * Player.Execute, and checks the objects, UI texts and saved data that result. The fixture
 * registers the scenes once per class. The test constructor resets the host, gives PlayerPrefs a
 * new temp file and sends Console into the same writer the commands write to. As a result, each
 * test starts with no saved data, and all of its printed output can be searched in one place.
 */
using System;
using System.IO;
using game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Registers the player's scenes and prefabs once, with the repository as the working directory.
/// </summary>
public class PlayerFixture
{
	public PlayerFixture()
	{
		Directory.SetCurrentDirectory( CoreFixture.Root );
		Scenes.Register();
	}
}

/// <summary>
/// One test a job, driven by the player's commands on a fresh player and fresh saved data.
/// </summary>
public class JobTests : IClassFixture<PlayerFixture>
{
	/// <summary>
	/// xUnit builds a new test-class instance for every test, so each test gets its own writer and
	/// never sees another test's output.
	/// </summary>
	readonly StringWriter _out = new StringWriter();

	public JobTests( PlayerFixture player )
	{
		Host.Reset();
		// A GUID-named file in the temp folder means no saved gems, levels or purchases carry over
		// between tests; the starting values asserted below, such as 100 gems and level 1, depend
		// on this.
		PlayerPrefs.FilePath = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".prefs" );
		// Anything written through Console now lands in _out together with the commands' own
		// output.
		Console.SetOut( _out );
	}

	string Run( params string[] lines )
	{
		foreach (string line in lines)
		{
			// Lines run in the order given, so a "frames" line placed after a tap sees that tap's
			// effects.
			Player.Execute( line, _out );
		}
		// Returns everything written since the constructor, not just these lines' output, so a
		// later Contains check also matches earlier text.
		return _out.ToString();
	}

	static string TextOf( string path )
	{
		// Throws if the path is missing or its object is inactive, because GameObject.Find only
		// returns active objects.
		return GameObject.Find( path ).GetComponent<Text>().text;
	}

	static bool Active( string path )
	{
		// Since GameObject.Find skips inactive objects, this tells whether the object is active in
		// the hierarchy, not merely whether it exists.
		return GameObject.Find( path ) != null;
	}

	[Fact]
	public void StartLoadsTheDataShowsTheGemsAndStartsPurchasing()
	{
		Run( "scene Home" );
		bool posted = false;
		// The observer is added after the scene loads but before any frames are stepped, so a post
		// made during those frames sets posted.
		NotificationCenter.Instance.AddObserver( n => posted = true, Message.Purchaser_Initialized );
		Run( "frames 2" );

		Assert.Equal( 30, Stat.Get( UID.U_MG )._coin );
		Assert.Equal( "Rifleman", Lang.Get( "UNIT_U_Rifle" ) );
		Assert.NotNull( Res.GetPrefab( UID.G_Tiger ).GetComponent<UnitController>() );
		Assert.Equal( "100", TextOf( "Canvas/Gem" ) );
		Assert.True( posted );
		Assert.Equal( "gem_500", Purchaser.Instance.Items[0].sku );
	}

	/// <summary>
	/// A tap on the ground at (x, z) through the lobby and editor camera: 14.4 pixels a unit,
	/// looking down at z -20 from the middle of a 1280x720 screen.
	/// </summary>
	static string Tap( float x, float z )
	{
		// Invariant culture keeps '.' as the decimal mark in every locale. For example, Tap(0,
		// -10) gives "tap 640 504", since 360 + 10 * 14.4 = 504, and Tap(3.7, -5.3) gives about
		// "tap 693.28 571.68".
		return string.Format( System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", 640 + x * 14.4f, 360 + (z + 20) * 14.4f );
	}

	[Fact]
	public void MenusChangeScenesOpenHelpReachTheActivityPlayMusicAndApplyThemes()
	{
		Run( "scene Home" );
		Graphic title = GameObject.Find( "Canvas/Title" ).GetComponent<Text>();
		Assert.True( title.Vertices.Count > 12 );
		Assert.Contains( GameObject.Find( "Canvas/Background" ).GetComponent<Image>().Vertices, v => v.color.g < 255 );
		Run( "call Gamestrap.ThemeToggler.NextTheme" );
		Assert.Equal( 0.2f, title.color.r, 2 );
		Run( "click Canvas/Theme" );
		Assert.Equal( Color.white, title.color );

		Run( "call HelpButton.OnClick" );
		Assert.True( Active( "HelpCanvas" ) );
		Run( "call HelpCanvas.Exit" );
		Assert.False( Active( "HelpCanvas" ) );

		AudioSource music = GameObject.FindGameObjectsWithTag( "BGM" )[0].GetComponent<AudioSource>();
		Assert.True( music.isPlaying );
		// The BGM object crosses into Level as a single instance and keeps playing; entering Game
		// is what stops it.
		Run( "click Canvas/Play", "frames 2" );
		Assert.Equal( "Level", SceneManager.GetActiveScene().name );
		Assert.Single( GameObject.FindGameObjectsWithTag( "BGM" ) );
		Assert.True( music.isPlaying );
		Run( "scene Game" );
		Assert.False( music.isPlaying );

		// These handlers are checked only through the text they leave in _out.
		Run( "scene Home", "call ADStart.KeFuBtn", "call ADStart.MoreBtn", "call ADStart.YinSiBtn" );
		Assert.Contains( "KeFu", _out.ToString() );
		Assert.Contains( "MoreGame", _out.ToString() );
		Run( "call ADStart.QuitBtn" );
		Assert.True( Host.QuitRequested );
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevels()
	{
		Run( "scene Level" );
		// On fresh data only level 1 is open, so level 2 is locked.
		Assert.True( GameObject.Find( "Canvas/Levels/Level1/Pin" ).GetComponent<Image>().enabled );
		Assert.True( GameObject.Find( "Canvas/Levels/Level2/Lock" ).GetComponent<Image>().enabled );
		Assert.False( GameObject.Find( "Canvas/Levels/Level1/Lock" ).GetComponent<Image>().enabled );
		Assert.Equal( "Level: 1", TextOf( "Canvas/LevelText" ) );

		// Clicking the locked level 2 leaves the active scene on Level.
		Run( "call Canvas/Levels/Level2/LevelElement.OnClick", "frames 2" );
		Assert.Equal( "Level", SceneManager.GetActiveScene().name );
		// Raising the last level to 3 opens level 3; clicking it loads Lobby and makes 3 the
		// current level.
		GameData.SetLastLevel( 3 );
		Run( "call Canvas/Levels/Level3/LevelElement.OnClick", "frames 2" );
		Assert.Equal( "Lobby", SceneManager.GetActiveScene().name );
		Assert.Equal( 3, GameData.GetCurrentLevel() );
		Assert.Equal( "Level: 3", TextOf( "Canvas/Level/Text" ) );
	}

	[Fact]
	public void LobbyPlacesUnitsWithinTheBudgetAndUnlocksLevelsThroughAds()
	{
		Run( "scene Lobby" );
		Assert.Equal( "100", TextOf( "Canvas/TopCenter/BgCenter/SalaryCap" ) );
		UnitController[] enemies = UnityEngine.Object.FindObjectsOfType<UnitController>();
		Assert.Equal( 4, enemies.Length );
		// All four enemies stand at positive z; the player's taps below are all at negative z.
		Assert.All( enemies, enemy => Assert.True( enemy.transform.position.z > 0 ) );
		Run( "call FlagControl.Select 1", "call LobbyUI.ShowArmored" );
		Assert.Equal( "G_Pak40", GameObject.Find( "Canvas/BottomLeft/Bg/Unit0/Button" ).GetComponent<Image>().sprite.name );
		Run( "call FlagControl.Select 0" );

		// A rifleman placed at (0, -10) takes 10 from the cap of 100, leaving 90, and enables
		// Battle.
		Run( "call LobbyUI.Select U_Rifle", Tap( 0, -10 ), "frames 1" );
		Assert.Equal( "90", TextOf( "Canvas/TopCenter/BgCenter/SalaryCap" ) );
		Assert.True( GameObject.Find( "Canvas/BottomRight/Battle" ).GetComponent<Button>().interactable );
		// After a tap next to the placed rifleman and a tap on the enemy half at z 5, the cap is
		// back to 100, so the rifleman is gone.
		Run( Tap( 0.2f, -9.8f ), Tap( 0, 5 ) );
		Assert.Equal( "100", TextOf( "Canvas/TopCenter/BgCenter/SalaryCap" ) );
		// A Sherman costs more than the 100 available, so it is refused with a popup message.
		Run( "call LobbyUI.Select U_Sherman", Tap( 0, -10 ) );
		Assert.Equal( "Not enough money", TextOf( "Canvas/Center/PopupMessage/Text" ) );
		// ClearAll refunds both riflemen, so the cap returns to 100.
		Run( "call LobbyUI.Select U_Rifle", Tap( 0, -10 ), Tap( 2, -10 ), "call LobbyUI.ClearAll" );
		Assert.Equal( "100", TextOf( "Canvas/TopCenter/BgCenter/SalaryCap" ) );

		// A Ready reply opens no popup; a NotReady reply for the same zone shows NoAdPopup.
		Run( "call LobbyUI.ViewAdMovie", "post AdsManager_Ads_RequestFinished state=Ready zoneId=LobbyAd" );
		Assert.False( Active( "Canvas/NoAdPopup" ) );
		Run( "call LobbyUI.ViewAdMovie", "post AdsManager_Ads_RequestFinished state=NotReady zoneId=LobbyAd" );
		Assert.True( Active( "Canvas/NoAdPopup" ) );
		Run( "post AdsManager_Ads_WatchFinished result=Finished zoneId=LobbyAd" );
		Assert.Equal( "Done", TextOf( "Canvas/TopCenter/AdMoney" ) );
		// After the ad has finished, AddCoin shows 20 coins and raises MaxMoney from 100 to 120.
		Run( "call LobbyManager.AddCoin", "frames 1" );
		Assert.Equal( "20", TextOf( "Canvas/TopCenter/Coin" ) );
		Assert.Equal( 120, LobbyManager.Instance.MaxMoney );

		// While the level is shown as locked, tapping places nothing; UnLockLevel hides the lock
		// and raises the last level to 2.
		Run( "call LevelControl.OnClicked false", "frames 2" );
		Assert.True( Active( "Canvas/Lock" ) );
		Run( "call LobbyUI.Select U_Rifle", Tap( 0, -10 ) );
		Assert.Equal( 0, LobbyManager.Instance.GetMyUnitCount() );
		Run( "call LevelControl.UnLockLevel", "frames 1" );
		Assert.False( Active( "Canvas/Lock" ) );
		Assert.Equal( 2, GameData.GetLastLevel() );
	}

	[Fact]
	public void ABattleIsFoughtToTheEndAndPaysGems()
	{
		// Three machine gunners are placed at x -3, 0 and 3 on row z -8 before the battle starts.
		Run( "scene Lobby", "call LobbyUI.Select U_MG", Tap( -3, -8 ), Tap( 0, -8 ), Tap( 3, -8 ), "frames 1", "call LobbyUI.StartPvE", "frames 2" );
		Assert.Equal( "Game", SceneManager.GetActiveScene().name );
		Run( "frames 30" );
		// The down side's score of 3 matches the three units placed.
		Assert.Equal( "3", TextOf( "Canvas/Scores/DownScore" ) );
		Assert.Equal( "GER_UP", GameObject.Find( "Canvas/Scores/UpImage" ).GetComponent<Image>().sprite.name );

		Run( "call GameUI.GameStop", "frames 30" );
		// The frame is read only after 30 paused frames, and 30 more paused frames must leave it
		// unchanged.
		int frame = GameLogic.Frame;
		Run( "frames 30", "call GameUI.GameContinue" );
		Assert.Equal( frame, GameLogic.Frame );
		Run( "call CameraToggle.Toggle" );
		Assert.Equal( 20f, GameObject.Find( "MyCamera" ).transform.eulerAngles.x, 1 );

		// Steps at most 100 batches of 30 frames, 3000 frames in all, and stops early once
		// WinPopup is active.
		for (int i = 0; i < 100 && !Active( "Canvas/WinPopup" ); i++)
		{
			Run( "frames 30" );
		}
		Assert.Equal( SIDE.DOWN, GameManager.Instance.WinSide );
		Assert.Equal( "0", TextOf( "Canvas/Scores/UpScore" ) );
		Assert.Equal( "Victory!", TextOf( "Canvas/WinPopup/EndMessage" ) );
		Assert.Equal( "120", TextOf( "Canvas/WinPopup/Gem" ) );
		// The finished reward ad doubles the gem reward from 120 to 240 and hides the ad button.
		Run( "post AdsManager_Ads_WatchFinished result=Success zoneId=WinReward" );
		Assert.Equal( "240", TextOf( "Canvas/WinPopup/Gem" ) );
		Assert.False( Active( "Canvas/WinPopup/Ad" ) );

		Run( "call GameUI.NextLevel", "frames 2" );
		Assert.Equal( "Level: 2", TextOf( "Canvas/Level/Text" ) );
		Assert.False( Active( "Canvas/Lock" ) );
	}

	[Fact]
	public void UnitStatsShowTheLinesAndSellEpicUnitsForGems()
	{
		Run( "scene Stat" );
		Assert.Equal( "Rifleman", TextOf( "Canvas/UnitStat/Title" ) );
		Assert.Equal( "Soldier", TextOf( "Canvas/UnitStat/Val0" ) );
		Assert.Equal( "Damage to soldiers", TextOf( "Canvas/UnitStat/Key3" ) );
		Assert.Equal( "30", TextOf( "Canvas/UnitStat/Val3" ) );
		Assert.Equal( "9", TextOf( "Canvas/UnitStat/Val4" ) );

		// Unit button 14 is the Firefly at 200 gems. With 100 gems the first Buy does nothing;
		// after adding 150 the total is 250, and the second Buy leaves 50.
		Run( "call StatUI.OnButtonClicked 14" );
		Assert.Equal( "Firefly", TextOf( "Canvas/UnitStat/Title" ) );
		Assert.Equal( "200", TextOf( "Canvas/UnitStat/Buy/Text" ) );
		Run( "call StatUI.Buy" );
		Assert.False( GameData.CheckUnitPurchased( UID.U_FireFly ) );
		Assert.Equal( "100", TextOf( "Canvas/Gem/Text" ) );
		GameData.AddGem( 150 );
		Run( "call StatUI.Buy" );
		Assert.True( GameData.CheckUnitPurchased( UID.U_FireFly ) );
		Assert.Equal( "50", TextOf( "Canvas/Gem/Text" ) );
		Assert.False( Active( "Canvas/UnitButton14/Lock" ) );
		Assert.False( Active( "Canvas/UnitStat/Buy" ) );
	}

	[Fact]
	public void TheStageEditorPlacesScrollsZoomsSavesAndLoads()
	{
		// The editor saves stage 41 into the repository's resources; the finally block deletes
		// that file even when an assertion fails.
		string file = Path.Combine( CoreFixture.Root, "Assets/Resources/Data/Stage/41.bytes" );
		try
		{
			// With a salary of 150, the Sherman brings Money to 120, and it lands at (3.5, 0,
			// -5.5) rather than at the tapped point.
			Run( "scene TestLobby", "type Canvas/No 41", "type Canvas/Nation USA", "type Canvas/Salary 150", "call TestLobbyUI.Select U_Sherman", Tap( 3.7f, -5.3f ) );
			Assert.Equal( "120", TextOf( "Canvas/Money" ) );
			Assert.Equal( new Vector3( 3.5f, 0, -5.5f ), UnityEngine.Object.FindObjectOfType<UnitController>().transform.position );
			Run( Tap( 3.7f, -5.3f ) );
			Assert.Equal( "0", TextOf( "Canvas/Money" ) );
			Run( Tap( 3.7f, -5.3f ), "call TestLobbyUI.Save", "call TestLobbyManager.ClearAll", "type Canvas/Nation GER" );
			Assert.Equal( "0", TextOf( "Canvas/Money" ) );
			// Load restores the nation, salary and money that were saved before ClearAll and the
			// switch to GER.
			Run( "call TestLobbyUI.Load" );
			Assert.Equal( "USA", GameObject.Find( "Canvas/Nation" ).GetComponent<InputField>().text );
			Assert.Equal( "150", GameObject.Find( "Canvas/Salary" ).GetComponent<InputField>().text );
			Assert.Equal( "120", TextOf( "Canvas/Money" ) );

			Camera camera = Camera.main;
			// Dragging 100 pixels to the right moves the camera below x -1, and pinching shrinks
			// its orthographic size below 25.
			Run( "drag 640 360 740 360", "pinch 100 200" );
			Assert.True( camera.transform.position.x < -1 );
			Assert.True( camera.orthographicSize < 25 );
			// Lifting the first finger of a pinch: the second goes on scrolling from where it is.
			Vector3 zoomed = camera.transform.position;
			// Both fingers are down for one step. Then only finger 1 stays, unmoved, for two
			// steps, and then all touches lift.
			Host.SetTouches( new Touch { fingerId = 0, position = new Vector2( 540, 360 ) }, new Touch { fingerId = 1, position = new Vector2( 740, 360 ) } );
			Host.Step();
			Host.SetTouches( new Touch { fingerId = 1, position = new Vector2( 740, 360 ) } );
			Host.Step();
			Host.Step();
			Host.SetTouches();
			Host.Step();
			Assert.Equal( zoomed, camera.transform.position );
			// The money is unchanged, so none of these touches placed or removed a unit.
			Assert.Equal( "120", TextOf( "Canvas/Money" ) );
		}
		finally
		{
			File.Delete( file );
		}
	}

	[Fact]
	public void EffectsPlayThenReturnToThePoolOrGo()
	{
		// Key "a" starts the explosion. Auto-destruct effects still exist 45 frames later, and
		// every effect of both kinds is gone after another 300 frames.
		Run( "scene Home", "key a" );
		Assert.True( GameObject.Find( "Canvas/Icon/Explosion" ).GetComponent<ParticleSystem>().isPlaying );
		Run( "frames 45" );
		Assert.NotEmpty( UnityEngine.Object.FindObjectsOfType<CFX_AutoDestructShuriken>() );
		Run( "frames 300" );
		Assert.Empty( UnityEngine.Object.FindObjectsOfType<MGE_PrefabOnCollision>() );
		Assert.Empty( UnityEngine.Object.FindObjectsOfType<CFX_AutoDestructShuriken>() );

		GameObject fire = MyPool.Instantiate( Res.GetPrefab( Str.VehicleFire ), Vector3.zero, Quaternion.identity );
		GameObject smoke = BrownSmoke.Create( fire );
		smoke.GetComponent<BrownSmoke>().Hide();
		// Hide moves the smoke to local y -1000 rather than destroying it.
		Assert.Equal( -1000f, smoke.transform.localPosition.y );
		BombCraterController.Create( new Vector3( 1, 2, 3 ) );
		SpriteRenderer crater = UnityEngine.Object.FindObjectOfType<BombCraterController>().GetComponentInChildren<SpriteRenderer>();
		Run( "frames 120" );
		Assert.False( fire.activeSelf );
		// The pooled fire is inactive after 120 frames, and the next Instantiate reuses that same
		// object.
		Assert.Same( fire, MyPool.Instantiate( Res.GetPrefab( Str.VehicleFire ), Vector3.zero, Quaternion.identity ) );
		Assert.Equal( 1f, crater.color.a );
		// The crater is still fully opaque after 120 frames, partly faded after 9045, and inactive
		// after 9105.
		Run( "frames 8925" );
		Assert.True( crater.color.a > 0 && crater.color.a < 1 );
		Run( "frames 60" );
		Assert.False( crater.gameObject.activeInHierarchy );

		Run( "scene Game", "tap 100 100", "frames 1" );
		// A tap in Game moves the camera off local x 0.
		Assert.NotEqual( 0f, Camera.main.transform.localPosition.x );
	}
}
