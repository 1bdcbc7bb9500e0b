/*
 * Checks the game core against the real balance data. Each test resets the game with
 * _core.Start(seed), places units, steps GameLogic.Update, then reads the fixture's event log.
 * Some tests also ask the game's own Physics (Exist, Linecast, Raycast, LookRotation) about units.
 */
using System.Collections.Generic;
using beltezo;
using game;
using Xunit;

public class CoreTests : IClassFixture<CoreFixture>
{
	readonly CoreFixture _core;

	public CoreTests( CoreFixture core )
	{
		_core = core;
	}

	[Fact]
	public void BalanceDataHasEveryUnitWithinTheCardLimits()
	{
		var perNationTier = new Dictionary<string, int>();
		foreach (UID uid in System.Enum.GetValues( typeof(UID) ))
		{
			Props props = Stat.Get( uid );
			Assert.Equal( uid == UID.None, props == null );
			if (!uid.Check())
			{
				continue;
			}
			string key = props._nation + "/" + props._tier;
			// GetValueOrDefault gives 0 for a key seen for the first time, so counts start at 1;
			// on failure the key names the nation and tier that went over 7.
			perNationTier[key] = perNationTier.GetValueOrDefault( key ) + 1;
			Assert.True( perNationTier[key] <= 7, key );
			Assert.Equal( props._tier == TIER.E, props._gem > 0 );
			// Stat.Get gives null for UID.None, so a checked unit whose _deploy is None fails here
			// with a NullReferenceException, not an assertion.
			Assert.True( Stat.Get( props._deploy )._tier == TIER.P, uid + " deploys a shell" );
		}
		Assert.False( UID.U_GrenadeShell.Check() );
		Props grenade = Stat.Get( Stat.Get( UID.G_Rifle )._arm2uid );
		Assert.Equal( UID.G_GrenadeShell, grenade._deploy );
	}

	/// <summary>
	/// Three DOWN units face three UP units. The returned text is frame:downCount:upCount: followed
	/// by the whole log joined with commas, so two calls compare every event in order.
	/// </summary>
	string Battle( int seed )
	{
		_core.Start( seed );
		_core.Create( UID.U_Rifle, SIDE.DOWN, -300, -1500 );
		_core.Create( UID.U_Rifle, SIDE.DOWN, 300, -1500 );
		_core.Create( UID.U_Sherman, SIDE.DOWN, 0, -2000 );
		_core.Create( UID.G_Rifle, SIDE.UP, -300, 1500 );
		_core.Create( UID.G_SMG, SIDE.UP, 300, 1500 );
		_core.Create( UID.G_Grenade, SIDE.UP, 0, 1800 );
		GameLogic.Start();
		while (GameLogic.GetUnitCount( SIDE.DOWN ) > 0 && GameLogic.GetUnitCount( SIDE.UP ) > 0 && GameLogic.Frame < 5000)
		{
			GameLogic.Update();
		}
		return GameLogic.Frame + ":" + GameLogic.GetUnitCount( SIDE.DOWN ) + ":" + GameLogic.GetUnitCount( SIDE.UP ) + ":" + string.Join( ",", _core.Log );
	}

	[Fact]
	public void TwoArmiesFightUntilOneSideIsGoneTheSameWayForTheSameSeed()
	{
		string first = Battle( 7 );
		Assert.True( GameLogic.GetUnitCount( SIDE.DOWN ) == 0 || GameLogic.GetUnitCount( SIDE.UP ) == 0 );
		Assert.True( GameLogic.Frame < 5000 );
		Assert.True( _core.Count( "move U_Rifle" ) > 0 && _core.Count( "attack G_" ) > 0 );
		Assert.True( _core.Count( "hit " ) > 0 && _core.Count( "die " ) > 0 );
		// Each Battle call starts over through Start, so an equal string means the seed replayed
		// every event the same way; seed 8 must change the frame, a count or a log line.
		Assert.Equal( first, Battle( 7 ) );
		Assert.NotEqual( first, Battle( 8 ) );
	}

	[Fact]
	public void DamageDependsOnAttackAndUnitType()
	{
		Props rifle = Stat.Get( UID.U_Rifle );
		Props cannon = Stat.Get( UID.U_Sherman );
		Assert.Equal( rifle._damage, Damage.GetDamage( rifle, UNIT_TYPE.H ) );
		Assert.True( Damage.GetDamage( rifle, UNIT_TYPE.M ) < Damage.GetDamage( rifle, UNIT_TYPE.L ) );
		Assert.True( Damage.GetDamage( cannon, UNIT_TYPE.M ) > Damage.GetDamage( cannon, UNIT_TYPE.H ) );

		// A critical hit multiplies by the critical damage percent.
		Damage always = Damage.GetDamageObj( rifle );
		// With _criticalRatio at 100 the test expects every hit to be critical, using integer
		// math: _damage 30 with _criticalDamage 150 gives 30 * 150 / 100 = 45.
		always._criticalRatio = 100;
		Assert.Equal( rifle._damage * rifle._criticalDamage / 100, always.GetHitDamage( UNIT_TYPE.H ) );
	}

	[Fact]
	public void AShotThatMissesHurtsNobody()
	{
		_core.Start( 1 );
		Props blind = new Props();
		blind.Copy( Stat.Get( UID.U_Sniper ) );
		blind._accuracy = 0;
		blind._scatter = 4000;
		// Built from custom Props rather than through _core.Create, so accuracy 0 and scatter 4000
		// apply only to this sniper.
		GameLogic.CreateUnit( UID.U_Sniper, SIDE.DOWN, blind, new Vector( 0, 0 ) );
		BaseUnit target = _core.CreateStill( UID.G_PanzerIV, SIDE.UP, 0, 2000 );
		GameLogic.Start();
		for (int i = 0; i < 300; i++)
		{
			GameLogic.Update();
		}
		Assert.True( _core.Count( "attack U_Sniper" ) > 0 );
		Assert.True( _core.Count( "miss GunProjectile" ) > 0 );
		Assert.Equal( 0, _core.Count( "hit GunProjectile" ) );
		Assert.True( Physics.Exist( target.Id ) );
	}

	[Fact]
	public void AShotAtACloseTargetExplodesOnIt()
	{
		_core.Start( 1 );
		_core.CreateStill( UID.G_Rifle, SIDE.UP, 0, 200 );
		_core.Create( UID.U_MG, SIDE.DOWN, 0, 0 );
		GameLogic.Start();
		// Stops at the first hit line or after 100 frames; if no hit comes, Find returns null and
		// the equality fails.
		for (int i = 0; i < 100 && _core.Count( "hit " ) == 0; i++)
		{
			GameLogic.Update();
		}
		Assert.Equal( "hit GunProjectile at 0,200", _core.Log.Find( line => line.StartsWith( "hit " ) ) );
	}

	[Fact]
	public void AShellHurtsOnlyEnemiesInsideItsRadius()
	{
		_core.Start( 1 );
		BaseUnit near = _core.Create( UID.G_Rifle, SIDE.UP, 100, 0 );
		BaseUnit far = _core.Create( UID.G_Rifle, SIDE.UP, 1000, 0 );
		BaseUnit friend = _core.Create( UID.U_Rifle, SIDE.DOWN, -100, 0 );
		Props mortar = Stat.Get( UID.U_Mortar );
		var shell = Pool<BallisticProps>.Instance.Acquire();
		Damage kill = Damage.GetDamageObj( mortar );
		kill._damage = 1000;
		// Aimed at 0,0 with 1000 damage. The friend is as close to the impact as near, so its
		// survival shows the shell spares its own side, not only units outside the radius.
		shell.Init( UID.MortarShell, kill, mortar._muzzleVelocity, mortar._radius, 100, new Vector( 0, 0 ), false, BALLISTIC_ANGLE.QUARTER );
		GameLogic.CreateUnit( UID.MortarShell, SIDE.DOWN, shell, new Vector( 0, -2000 ) );
		for (int i = 0; i < 100; i++)
		{
			GameLogic.Update();
		}
		Assert.False( Physics.Exist( near.Id ) );
		Assert.True( Physics.Exist( far.Id ) );
		Assert.True( Physics.Exist( friend.Id ) );
		Assert.Equal( 1, _core.Count( "release MortarShell" ) );
	}

	[Fact]
	public void AHalfTrackReleasesFourRiflemenWhenItDies()
	{
		_core.Start( 1 );
		_core.Kill( _core.Create( UID.G_Hanomag, SIDE.UP, 0, 2000 ) );
		// The dead half-track leaves the count at once; its four G_Rifle crew appear only after
		// the next Update.
		Assert.Equal( 0, GameLogic.GetUnitCount( SIDE.UP ) );
		GameLogic.Update();
		List<BaseUnit> crew = GameLogic.GetUnitList( SIDE.UP );
		Assert.Equal( 4, crew.Count );
		Assert.All( crew, unit => Assert.Equal( UID.G_Rifle, unit.Uid ) );
	}

	[Fact]
	public void APooledUnitIsReusedAfterItsRelease()
	{
		_core.Start( 1 );
		BaseUnit unit = _core.Create( UID.U_Rifle, SIDE.DOWN, 0, 0 );
		_core.Kill( unit );
		// The <= runs _destroyDelayFrame + 1 updates, for example 31 when the delay is 30.
		for (int i = 0; i <= Stat.Get( UID.U_Rifle )._destroyDelayFrame; i++)
		{
			GameLogic.Update();
		}
		Assert.Equal( 1, _core.Count( "release U_Rifle" ) );
		Assert.Same( unit, _core.Create( UID.G_Rifle, SIDE.UP, 0, 0 ) );
	}

	[Fact]
	public void ALineOfFireStopsAtTheFirstEnemyInTheWay()
	{
		_core.Start( 1 );
		BaseUnit far = _core.Create( UID.G_Rifle, SIDE.UP, 0, 1000 );
		BaseUnit near = _core.Create( UID.G_Rifle, SIDE.UP, 0, 500 );
		_core.Create( UID.U_Rifle, SIDE.DOWN, 0, 200 );
		Vector hitPos = new Vector();
		// The DOWN rifle at 0,200 lies on the line but outside the UP mask. The call returns near
		// and writes hitPos at near's edge, 500 - near._width.
		Assert.Same( near, Physics.Linecast( new Vector( 0, 0 ), far._pos, 1 << (int)SIDE.UP, hitPos ) );
		Assert.Equal( 500 - near._width, hitPos._y );
		// Angle D180 faces -x, where no unit stands within 2000, so the ray finds nothing.
		Assert.Null( Physics.Raycast( new Vector( 0, 0 ), Math.D180, 2000, 1 << (int)SIDE.UP, hitPos ) );

		// Angles by quadrant: 0 faces +x, 9000 +y.
		Assert.Equal( Math.D90, Physics.LookRotation( new Vector( 0, 0 ), new Vector( 0, 5 ) ) );
		// The diagonals give 13500, 22500 and 31500 for the second, third and fourth quadrants,
		// with 1 of slack for rounding.
		Assert.InRange( Physics.LookRotation( new Vector( 0, 0 ), new Vector( -100, 100 ) ), 13499, 13501 );
		Assert.InRange( Physics.LookRotation( new Vector( 0, 0 ), new Vector( -100, -100 ) ), 22499, 22501 );
		Assert.InRange( Physics.LookRotation( new Vector( 0, 0 ), new Vector( 100, -100 ) ), 31499, 31501 );
	}
}
