/*
 * A projectile-spawning unit that, when it dies, queues four rifle soldiers of its own nation
 * around its position. The offset table is picked by side, with the rear pair mirrored in y for
 * the DOWN side, and the soldiers are built with the stats from Stat.
 */
using beltezo;

namespace game
{
	public class HalfTrackUnit : ProjectileSpawnerUnit
	{
		static readonly Vector[] _upPosList = new Vector[]
		{
			new Vector(-100, 0),
			new Vector( 100, 0),
			new Vector(-100, 150),
			new Vector( 100, 150),
		};

		static readonly Vector[] _downPosList = new Vector[]
		{
			new Vector(-100, 0),
			new Vector( 100, 0),
			new Vector(-100, -150),
			new Vector( 100, -150),
		};

		public static BaseUnit Create()
		{
			return Pool<HalfTrackUnit>.Instance.Acquire();
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<HalfTrackUnit>.Instance.Release(this);
		}

		protected override void OnDie( ATTACK_TYPE attackType )
		{
			base.OnDie( attackType );
			// The four calls use each offset in the chosen table once.
			CreateUnit(0);
			CreateUnit(1);
			CreateUnit(2);
			CreateUnit(3);
		}

		protected void CreateUnit(int idx)
		{
			UID uid = UID.None;
			if (_props._nation==NATION.USA)
			{
				uid = UID.U_Rifle;
			}
			else if (_props._nation==NATION.GER)
			{
				uid = UID.G_Rifle;
			}

			// Any side other than DOWN uses the up table; for example, an UP half-track at (500,
			// 300) with index 2 queues a soldier at (400, 450).
			var offsetPos = _side!=SIDE.DOWN ? _upPosList : _downPosList;
			var offset = offsetPos[idx];
			GameLogic.EnqueueCreateUnit( uid, _side, Stat.Get(uid), new Vector(_pos._x+offset._x, _pos._y+offset._y) );
		}
	}
}
