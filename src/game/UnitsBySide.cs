/*
 * Tracks the physics-enabled units of the DOWN and UP sides in two lists indexed by (int)SIDE. The
 * lists are static, so every instance shares them. Init clears them and registers for ON_DIE
 * messages, whose handler removes the dead unit by id. Start calls OnStart on every listed unit.
 */
using System.Collections.Generic;
using beltezo;

namespace game
{
	public class UnitsBySide : IReceiver
	{
		static List<BaseUnit>[] _units = new List<BaseUnit>[] { new List<BaseUnit>(), new List<BaseUnit>() };

		public void Init()
		{
			for (int i=0; i<_units.Length; i++)
			{
				_units[i].Clear();
			}

			// GameLogic.Init rebuilds the receiver lists just before calling this, so repeated
			// Inits leave a single registration.
			GameLogic.AddReceiver( MESSAGE_TYPE.ON_DIE, this );
		}

		public void Add( BaseUnit unit )
		{
			// Units of any other side are not tracked.
			if (unit.Side==SIDE.DOWN || unit.Side==SIDE.UP)
			{
				_units[(int)unit.Side].Add( unit );
			}
		}

		public List<BaseUnit> GetUnitList(SIDE side)
		{
			// Returns the live list, so callers see later additions and removals.
			return _units[(int)side];
		}

		public int GetUnitCount(SIDE side)
		{
			return _units[(int)side].Count;
		}

		public void OnMessage( MESSAGE_TYPE message_type, object obj)
		{
			// The ON_DIE payload must be an int array holding the unit id at index 0 and the side
			// index at index 1.
			int[] onDieParam = (int[])obj;
			_units[onDieParam[1]].RemoveAll( x => x._id==onDieParam[0] );
		}

		public void Start()
		{
			for (int i=0; i<_units.Length; i++)
			{
				for (int j=0; j<_units[i].Count; j++)
				{
					_units[i][j].OnStart();
				}
			}
		}
	}
}
