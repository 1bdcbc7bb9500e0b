/*
 * Shared test harness. Its constructor reads the balance data. Start empties the log and calls
 * GameLogic.Init with this object as the view factory. Every view it hands out writes one line per
 * game event into the same Log, and tests read that Log through Count. Tests run one at a time,
 * because the calls to GameLogic are static and there is a single Log.
 */
using System.Collections.Generic;
using System.IO;
using beltezo;
using game;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads balance.bytes from the repository and stands in for the views until a scene gives them.
/// </summary>
public class CoreFixture : IUnitViewFactory
{
	/// <summary>
	/// Walks up from the test binary folder until a folder holds Game.csproj; if none does,
	/// GetDirectoryName ends at null and Path.Combine throws.
	/// </summary>
	public static readonly string Root = FindRoot();
	public readonly List<string> Log = new List<string>();

	public CoreFixture()
	{
		Stat.LoadData( File.ReadAllBytes( Path.Combine( Root, "Assets/Resources/Data/balance.bytes" ) ) );
	}

	static string FindRoot()
	{
		string dir = System.AppContext.BaseDirectory;
		while (!File.Exists( Path.Combine( dir, "Game.csproj" ) ))
		{
			dir = Path.GetDirectoryName( dir );
		}
		return dir;
	}

	public IUnitView OnCreate( UID uid )
	{
		return new View( uid, Log );
	}

	/// <summary>
	/// Must be called before creating units in each test; clearing Log here keeps one test's lines
	/// out of the next.
	/// </summary>
	public void Start( int seed )
	{
		Log.Clear();
		GameLogic.Init( this, seed );
	}

	public BaseUnit Create( UID uid, SIDE side, int x, int y )
	{
		return GameLogic.CreateUnit( uid, side, Stat.Get( uid ), new Vector( x, y ) );
	}

	/// <summary>
	/// A unit with uid's stats that neither moves nor fires: a target.
	/// </summary>
	public BaseUnit CreateStill( UID uid, SIDE side, int x, int y )
	{
		// Edits go to a new Props, not to the object Stat.Get returns, so the shared stats for
		// this uid stay as loaded.
		Props still = new Props();
		still.Copy( Stat.Get( uid ) );
		still._speed = 0;
		still._maxRange = 0;
		return GameLogic.CreateUnit( uid, side, still, new Vector( x, y ) );
	}

	public void Kill( BaseUnit unit )
	{
		Damage kill = new Damage();
		kill._damage = 100000;
		unit.Hit( kill );
	}

	public int Count( string prefix )
	{
		// A prefix such as "attack G_" matches the lines of every G_ unit.
		return Log.FindAll( line => line.StartsWith( prefix ) ).Count;
	}

	class View : IUnitView
	{
		readonly UID _uid;
		readonly List<string> _log;

		public View( UID uid, List<string> log )
		{
			_uid = uid;
			_log = log;
		}

		public void OnInit( BaseUnit unit, Vector pos, int rotation, int altitude ) { _log.Add( "init " + _uid ); }
		public void OnMove( Vector pos, int altitude ) { _log.Add( "move " + _uid ); }
		public void OnRotate( int rotation, int turretRotation ) { }
		public void OnStop( Vector pos ) { }
		public void OnAttack( int rotation, int turretRotation, int fireAngle, int fireCount ) { _log.Add( "attack " + _uid ); }
		/// <summary>
		/// Gives lines such as "hit GunProjectile at 0,200"; a null target writes "miss" instead.
		/// </summary>
		public void OnExplode( BaseUnit target, Vector hitPos, int hitHeight ) { _log.Add( (target == null ? "miss " : "hit ") + _uid + " at " + hitPos._x + "," + hitPos._y ); }
		public void OnDie( ATTACK_TYPE attackType ) { _log.Add( "die " + _uid ); }
		public void OnRelease() { _log.Add( "release " + _uid ); }
	}
}
