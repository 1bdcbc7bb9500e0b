/*
 * Pooled command whose Do applies the stored Damage through unit.Hit; Release returns it to the
 * pool.
 */
using beltezo;

namespace game
{
	public class DamageUnitCommand : IUnitCommand
	{
		public Damage _damage;

		public void Set(Damage damage)
		{
			_damage = damage;
		}

		public void Do(BaseUnit unit)
		{
			unit.Hit(_damage);
		}

		public void Release()
		{
			Pool<DamageUnitCommand>.Instance.Release(this);
		}
	}
}
