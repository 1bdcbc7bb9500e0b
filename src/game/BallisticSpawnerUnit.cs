using beltezo;

namespace game
{
	/// <summary>
	/// Fires one shell at a time at its target (grenadiers, mortars): a MultiBallisticSpawnerUnit
	/// with no volley.
	/// </summary>
	public class BallisticSpawnerUnit : MultiBallisticSpawnerUnit
	{
		public static BaseUnit Create()
		{
			return Pool<BallisticSpawnerUnit>.Instance.Acquire();
		}

		protected override void Attack()
		{
			if ((GameLogic.Frame-_lastAttackFrame)<_props._attackCoolFrame)
				return;

			SpawnBallistic();
			_fireCount = 0;
			SetState( STATE.COOL );
		}

		protected override void DestroyUnit()
		{
			DestroyBase();
			Pool<BallisticSpawnerUnit>.Instance.Release(this);
		}
	}
}
