/*
 * Holds the simulation's shared static state: the frame counter and its parity, a queue of
 * deferred unit creations, one receiver list per message type and the units grouped by side. Init
 * must run first: it empties every pool, seeds Rand, resets the counters and rebuilds the receiver
 * lists before UnitsBySide registers itself. Start then calls OnStart on the units listed by side.
 * Each Update advances the frame, steps Physics and only afterwards builds the units queued
 * through EnqueueCreateUnit.
 */
using System;
using System.IO;
using System.Collections.Generic;
using beltezo;


namespace game
{
	public static class GameLogic
	{
		#region I/F define

		public static int Frame
		{
			get
			{
				return _frame;
			}
		}

		public static bool OddFrame
		{
			get
			{
				return _oddFrame;
			}
		}

		public static bool EvenFrame
		{
			get
			{
				return !_oddFrame;
			}
		}

		#endregion


		#region Function define

		public static void Init( IUnitViewFactory factory, int randSeed )
		{
			PoolManager.ClearAll();
			Rand.Init( randSeed );

			_frame = 0;
			// Frame 0 is even, so _oddFrame starts false; each Update flips it in step with
			// _frame, making frame 1 odd, frame 2 even, and so on.
			_oddFrame = _frame%2==1;
			_unitId = 0;
			_factory = factory;

			_createUnitReqs.Clear();
			Grid.Clear();
			Physics.Clear();

			// The receiver lists are rebuilt before _unitsBySide.Init at the next step, because
			// that call registers through AddReceiver; in the reverse order its ON_DIE
			// registration would land in a list that is then replaced.
			for (int i=0; i<MESSAGE_TYPE_SIZE; i++)
			{
				_receivers[i] = new List<IReceiver>();
			}
			_unitsBySide.Init();
		}

		public static void Start()
		{
			_unitsBySide.Start();
		}

		public static void Update()
		{
			_frame++;
			_oddFrame = !_oddFrame;

			Physics.Update();
			ProcessCreateUnitReqs();
		}

		/// <summary>
		/// The uid only picks which pooled unit class runs the behaviour, while props supplies the
		/// stats; every uid passed here has to match one of the cases below, since unit is used
		/// afterwards without a check.
		/// </summary>
		public static BaseUnit CreateUnit( UID uid, SIDE side, Props props, Vector pos )
		{
			BaseUnit unit = null;

			switch (uid)
			{
				case UID.U_Rifle:
				case UID.U_SMG:
				case UID.U_Bar:
				case UID.G_Rifle:
				case UID.G_SMG:
				case UID.G_StG44:
				unit = SoldierGrenadeUnit.Create();
				break;

				case UID.U_MG:
				case UID.U_Sniper:
				case UID.U_AT:
				case UID.G_MG:
				case UID.G_Sniper:
				case UID.G_AT:
				case UID.U_Jeep:
				case UID.G_StugIII:
				case UID.G_Pak40:
				unit = ProjectileSpawnerUnit.Create();
				break;

				case UID.U_Grenade:
				case UID.G_Grenade:
				case UID.U_Mortar:
				unit = BallisticSpawnerUnit.Create();
				break;

				case UID.U_HalfTrack:
				case UID.G_Hanomag:
				unit = HalfTrackUnit.Create();
				break;

				case UID.U_GreyHound:
				case UID.U_Wolverine:
				case UID.U_Sherman:
				case UID.U_FireFly:
				case UID.U_Pershing:
				case UID.G_Sdkfz222:
				case UID.G_Puma:
				case UID.G_PanzerIV:
				case UID.G_Panther:
				case UID.G_Tiger:
				unit = TurretProjectileSpawnerUnit.Create();
				break;

				case UID.U_Calliope:
				case UID.U_Priest:
				case UID.G_StrumTiger:
				case UID.G_Wespe:
				case UID.U_GMC:
				case UID.G_Sig33:
				unit = MultiBallisticSpawnerUnit.Create();
				break;

				case UID.GunProjectile:
				case UID.CannonProjectile:
				case UID.RocketProjectile:
				unit = ProjectileUnit.Create();
				break;

				case UID.CannonBallistic:
				case UID.U_GrenadeShell:
				case UID.G_GrenadeShell:
				case UID.MortarShell:
				unit = BallisticUnit.Create();
				break;
			}

			_unitId = GetNextUnitId();
			unit.InvokeInit( _unitId, pos, side, props, _factory.OnCreate(uid) );
			// Only units whose props enable physics are tracked by side, so GetUnitList and
			// GetUnitCount see just those units.
			if (props._physics)
			{
				_unitsBySide.Add( unit );
			}

			return unit;
		}

		/// <summary>
		/// Creation is deferred: the request is built when ProcessCreateUnitReqs runs after
		/// Physics.Update, in the current Update if queued during the physics step, otherwise in
		/// the next one.
		/// </summary>
		public static void EnqueueCreateUnit( UID uid, SIDE side, Props props, Vector pos )
		{
			_createUnitReqs.Add( new CreateUnitRequest(uid, side, props, pos) );
		}

		public static void AddReceiver( MESSAGE_TYPE messageType, IReceiver receiver )
		{
			_receivers[(int)messageType].Add( receiver );

		}

		public static void SendMessage( MESSAGE_TYPE messageType, object o )
		{
			// Receivers are called in the order they were registered for that message type.
			for (int i=0; i< _receivers[(int)messageType].Count; i++)
			{
				_receivers[(int)messageType][i].OnMessage( messageType, o );
			}
		}

		public static List<BaseUnit> GetUnitList(SIDE side)
		{
			return _unitsBySide.GetUnitList(side);
		}

		public static int GetUnitCount(SIDE side)
		{
			return _unitsBySide.GetUnitCount(side);
		}

		public static void ProcessCreateUnitReqs()
		{
			foreach (var req in _createUnitReqs)
			{
				CreateUnit( req._uid, req._side, req._props, req._pos );
			}
			// The queue is emptied only after every request has been built.
			_createUnitReqs.Clear();
		}

		public static int GetCreateUnitReqsCount()
		{
			return _createUnitReqs.Count;
		}
		#endregion



		#region Private variable define

		//	private
		static int					_frame;
		static bool					_oddFrame;
		static List<CreateUnitRequest>	_createUnitReqs = new List<CreateUnitRequest>();
		static UnitsBySide			_unitsBySide = new UnitsBySide();

		static int					_unitId;

		static IUnitViewFactory 	_factory;

		//	Message
		static int MESSAGE_TYPE_SIZE = Enum.GetNames(typeof(MESSAGE_TYPE)).Length;
		static List<IReceiver>[]	_receivers = new List<IReceiver>[MESSAGE_TYPE_SIZE];

		#endregion


		#region Private function define

		static int GetNextUnitId()
		{
			// Ids start at 1 and, once Int32.MaxValue has been handed out, restart at 1, so 0 is
			// never returned: at MaxValue the counter resets to 0 and the pre-increment yields 1.
			if (_unitId == Int32.MaxValue)
			{
				_unitId = 0;
			}
			return ++_unitId;
		}

		#endregion
	}
}
