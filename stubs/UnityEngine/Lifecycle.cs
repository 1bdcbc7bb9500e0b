// Stand-in for Unity's player loop: MonoBehaviour messages (Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, end-of-frame Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _started;
		[NonSerialized] Engine.Messages _messages;

		internal Engine.Messages Messages { get { return _messages ?? (_messages = Engine.GetMessages(GetType())); } }

		public void Invoke(string methodName, float time) { Engine.Invokes.Add(new Engine.PendingInvoke { Owner = this, Name = methodName, Due = Engine.Now + time }); }
		public void CancelInvoke() { Engine.Invokes.RemoveAll(i => i.Owner == (object)this); }
		public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.Owner == (object)this && i.Name == methodName); }
		public bool IsInvoking() { return Engine.Invokes.Exists(i => i.Owner == (object)this); }
		public bool IsInvoking(string methodName) { return Engine.Invokes.Exists(i => i.Owner == (object)this && i.Name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (_gameObject is null || !_gameObject._running)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { _owner = this };
			co._stack.Push(routine);
			Engine.Coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
			if (co != null)
			{
				co._methodName = methodName;
			}
			return co;
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c._owner == (object)this && c._methodName == methodName); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(c => c == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(c => c._owner == (object)this); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal string _methodName;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal double _waitUntil;
		internal Coroutine _waitFor;
		internal int _lastFrame = -1;
		internal bool _done;
		internal Coroutine() { }
	}

	internal static class Engine
	{
		internal const int PrefabScene = -1;
		internal const int DontDestroyScene = 0;
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal sealed class Messages
		{
			internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnCollisionEnter;
		}

		internal sealed class PendingInvoke
		{
			internal MonoBehaviour Owner;
			internal string Name;
			internal double Due;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> Colliders = new List<Collider>();
		internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Action> _nextFrame = new List<Action>();
		static readonly Dictionary<Type, Messages> _messages = new Dictionary<Type, Messages>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		internal static int CurrentScene = 1;
		internal static string ActiveSceneName = "";
		internal static bool Suspended;
		internal static string PendingScene;
		static int _sceneCounter = 1;

		// Clocks: scaled, unscaled and fixed time, in seconds since Reset.
		internal static double Now, UnscaledNow, FixedNow;
		internal static float DeltaTime, UnscaledDeltaTime;
		internal static int FrameCount;
		internal static bool InFixedStep;

		internal static Messages GetMessages(Type type)
		{
			if (!_messages.TryGetValue(type, out Messages m))
			{
				Type[] none = Type.EmptyTypes;
				m = new Messages
				{
					Awake = Find(type, "Awake", none),
					OnEnable = Find(type, "OnEnable", none),
					Start = Find(type, "Start", none),
					Update = Find(type, "Update", none),
					LateUpdate = Find(type, "LateUpdate", none),
					FixedUpdate = Find(type, "FixedUpdate", none),
					OnDisable = Find(type, "OnDisable", none),
					OnDestroy = Find(type, "OnDestroy", none),
					OnCollisionEnter = Find(type, "OnCollisionEnter", new[] { typeof(Collision) }),
				};
				_messages[type] = m;
			}
			return m;
		}

		static MethodInfo Find(Type type, string name, Type[] args)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, Methods, null, args, null);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		/// <summary>A method of that name taking nothing or one argument that accepts value (SendMessage, Invoke, StartCoroutine).</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + value?.GetType();
			if (!_methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Methods))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name == name && !m.IsGenericMethod && (ps.Length == 0 || ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || ps[0].HasDefaultValue : ps[0].ParameterType.IsInstanceOfType(value))))
						{
							if (found == null || ps.Length == 1 && value != null)
							{
								found = m;
							}
						}
					}
				}
				_methods[key] = found;
			}
			return found;
		}

		internal static object Call(object target, MethodInfo m, object[] args = null)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			Host.LastException = e;
			Debug.LogException(e);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Behaviours.Add(mb);
			}
			else if (c is Collider col)
			{
				Colliders.Add(col);
			}
		}

		internal static void NextFrame(Action action) { _nextFrame.Add(action); }

		internal static void SetScene(GameObject go, int scene)
		{
			go._scene = scene;
			foreach (Transform child in go._transform._children)
			{
				SetScene(child._gameObject, scene);
			}
		}

		// Brings the lifecycle of go and its children in line with whether they are live and active.
		internal static void Refresh(GameObject go)
		{
			if (Suspended)
			{
				return;
			}
			bool run = !go._destroyed && go._scene != PrefabScene && go.activeInHierarchy;
			if (run != go._running)
			{
				go._running = run;
				foreach (Component c in go._components.ToArray())
				{
					if (go._running != run)
					{
						break;
					}
					if (run)
					{
						Activate(c);
					}
					else
					{
						Deactivate(c, true);
					}
				}
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				Refresh(child._gameObject);
			}
		}

		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (!c._awoken)
			{
				c._awoken = true;
				if (mb != null && mb.Messages.Awake != null)
				{
					Call(mb, mb.Messages.Awake);
				}
			}
			if (c._gameObject._running && !c._destroyed && c.EnabledFlag && !c._enabledRunning)
			{
				Enable(c);
			}
		}

		static void Enable(Component c)
		{
			c._enabledRunning = true;
			c.EngineEnable();
			if (c is MonoBehaviour mb && mb.Messages.OnEnable != null)
			{
				Call(mb, mb.Messages.OnEnable);
			}
		}

		internal static void Deactivate(Component c, bool stopRoutines)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (c._enabledRunning)
			{
				c._enabledRunning = false;
				if (mb != null && mb.Messages.OnDisable != null)
				{
					Call(mb, mb.Messages.OnDisable);
				}
				c.EngineDisable();
			}
			if (stopRoutines && mb != null)
			{
				StopCoroutines(co => co._owner == (object)mb);
				Invokes.RemoveAll(i => i.Owner == (object)mb);
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (!b._awoken || b._gameObject is null || !b._gameObject._running || b._destroyed)
			{
				return;
			}
			if (value && !b._enabledRunning)
			{
				Enable(b);
			}
			else if (!value && b._enabledRunning)
			{
				Deactivate(b, false);
			}
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go._running || go._destroyed)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					yield return go;
				}
				foreach (Component c in go._components)
				{
					if (type.IsInstanceOfType(c) && !c._destroyed)
					{
						yield return c;
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Now + Math.Max(0f, delay)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				DisableTree(go);
				DestroyTree(go);
				go._transform._parent?._children.Remove(go._transform);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				Deactivate(c, true);
				DestroyComponent(c);
				c._gameObject._components.Remove(c);
			}
			else
			{
				obj._destroyed = true;
			}
		}

		static void DisableTree(GameObject go)
		{
			if (go._running)
			{
				go._running = false;
				foreach (Component c in go._components.ToArray())
				{
					Deactivate(c, true);
				}
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				DisableTree(child._gameObject);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				DestroyComponent(c);
			}
			go._destroyed = true;
			foreach (Transform child in go._transform._children.ToArray())
			{
				DestroyTree(child._gameObject);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c._destroyed)
			{
				return;
			}
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(co => co._owner == (object)mb);
				Invokes.RemoveAll(i => i.Owner == (object)mb);
				if (c._awoken && mb.Messages.OnDestroy != null)
				{
					Call(mb, mb.Messages.OnDestroy);
				}
			}
			c._destroyed = true;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in Coroutines)
			{
				if (match(co))
				{
					co._done = true;
				}
			}
		}

		// Runs a coroutine up to its next yield; a yielded IEnumerator runs nested, at once.
		internal static void Advance(Coroutine co)
		{
			co._lastFrame = FrameCount;
			co._waitUntil = 0;
			co._waitFor = null;
			while (!co._done)
			{
				if (co._stack.Count == 0)
				{
					co._done = true;
					return;
				}
				IEnumerator it = co._stack.Peek();
				bool moved;
				try
				{
					moved = it.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					co._done = true;
					return;
				}
				if (!moved)
				{
					co._stack.Pop();
					continue;
				}
				switch (it.Current)
				{
					case IEnumerator nested:
						co._stack.Push(nested);
						continue;
					case WaitForSeconds wait:
						co._waitUntil = Now + wait._seconds;
						break;
					case Coroutine other:
						co._waitFor = other;
						break;
				}
				return;
			}
		}

		internal static void Step()
		{
			UnscaledDeltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
			DeltaTime = UnscaledDeltaTime * Time.timeScale;
			Now += DeltaTime;
			UnscaledNow += UnscaledDeltaTime;
			FrameCount++;
			Input.BeginFrame();

			Action[] actions = _nextFrame.ToArray();
			_nextFrame.Clear();
			foreach (Action a in actions)
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}

			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				EnsureStarted(mb);
			}

			while (FixedNow + Time.fixedDeltaTime <= Now + 1e-6)
			{
				FixedNow += Time.fixedDeltaTime;
				InFixedStep = true;
				try
				{
					RunMessage(m => m.FixedUpdate);
					Physics.Step();
				}
				finally
				{
					InFixedStep = false;
				}
			}

			RunMessage(m => m.Update);

			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (!co._done && co._lastFrame != FrameCount && Now + 1e-9 >= co._waitUntil && (co._waitFor == null || co._waitFor._done))
				{
					Advance(co);
				}
			}
			Coroutines.RemoveAll(c => c._done);

			foreach (PendingInvoke inv in Invokes.ToArray())
			{
				if (inv.Due <= Now + 1e-9 && Invokes.Remove(inv))
				{
					MethodInfo m = FindMessage(inv.Owner.GetType(), inv.Name, null);
					if (m == null)
					{
						Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Name + " couldn't be called.");
					}
					else if (Object.Alive(inv.Owner))
					{
						Call(inv.Owner, m, m.GetParameters().Length == 0 ? null : new object[] { null });
					}
				}
			}

			RunMessage(m => m.LateUpdate);
			EndFrame();
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb._enabledRunning && !mb._started && !mb._destroyed)
			{
				mb._started = true;
				MethodInfo start = mb.Messages.Start;
				if (start != null)
				{
					object result = Call(mb, start);
					if (result is IEnumerator routine && mb._enabledRunning)
					{
						mb.StartCoroutine(routine);
					}
				}
			}
		}

		static void RunMessage(Func<Messages, MethodInfo> select)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
			{
				MethodInfo m = select(mb.Messages);
				if (m != null && mb._enabledRunning)
				{
					EnsureStarted(mb);
					if (mb._enabledRunning)
					{
						Call(mb, m);
					}
				}
			}
		}

		static void EndFrame()
		{
			KeyValuePair<Object, double>[] queue = _destroyQueue.ToArray();
			_destroyQueue.RemoveAll(p => p.Value <= Now + 1e-9 || !Object.Alive(p.Key));
			foreach (KeyValuePair<Object, double> p in queue)
			{
				if (p.Value <= Now + 1e-9)
				{
					DestroyNow(p.Key);
				}
			}
			if (PendingScene != null)
			{
				LoadScene();
			}
			Compact();
			Input.EndFrame();
		}

		static void Compact()
		{
			Objects.RemoveAll(g => g._destroyed);
			Behaviours.RemoveAll(b => b._destroyed);
			Colliders.RemoveAll(c => c._destroyed);
		}

		static void LoadScene()
		{
			string name = PendingScene;
			PendingScene = null;
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go._destroyed && go._transform._parent is null && go._scene != PrefabScene && go._scene != DontDestroyScene)
				{
					DestroyNow(go);
				}
			}
			CurrentScene = ++_sceneCounter;
			ActiveSceneName = name;
			Suspended = true;
			try
			{
				Scenes[name]();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				Suspended = false;
			}
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go._destroyed && go._transform._parent is null)
				{
					Refresh(go);
				}
			}
			SceneManagement.SceneManager.RaiseLoaded(name);
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go._destroyed && go._transform._parent is null && go._scene != PrefabScene)
				{
					DestroyNow(go);
				}
			}
			Compact();
			Invokes.Clear();
			Coroutines.Clear();
			_destroyQueue.Clear();
			_nextFrame.Clear();
			PendingScene = null;
			Suspended = false;
			CurrentScene = ++_sceneCounter;
			ActiveSceneName = "";
			Now = UnscaledNow = FixedNow = 0;
			DeltaTime = UnscaledDeltaTime = 0;
			FrameCount = 0;
			InFixedStep = false;
			Time.timeScale = 1f;
			Physics.Reset();
		}
	}
}
