// Stand-in for Unity's player loop: MonoBehaviour messages (Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, end-of-frame Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _started;
		[NonSerialized] MethodInfo[] _messages;

		internal MethodInfo Message(Msg m) => (_messages ?? (_messages = Engine.Messages(GetType())))[(int)m];

		/// <summary>
		/// Any method found by FindMessage is called, even one taking a parameter, which gets its
		/// default value or null; Unity's Invoke calls only parameterless methods.
		/// </summary>
		public void Invoke(string methodName, float time) => Engine.Run(this, Engine.Delayed(this, methodName, time))._invoke = methodName;
		public void CancelInvoke(string methodName = null) => Engine.Stop(c => c._owner == (object)this && c._invoke != null && (methodName == null || c._invoke == methodName));

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (_gameObject is null || !_gameObject._running)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return routine == null ? null : Engine.Run(this, routine);
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName);
			if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				return StartCoroutine((IEnumerator)m.Invoke(this, Engine.Args(m, value)));
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) => _seconds = seconds;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal string _invoke;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal double _waitUntil;
		internal Coroutine _waitFor;
		internal int _lastFrame;
		internal bool _done;
		internal Coroutine() { }
	}

	internal enum Msg
	{
		Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnCollisionEnter
	}

	internal static class Engine
	{
		// GameObject._scene: a prefab's (inert), DontDestroyOnLoad's, or the loaded scene's.
		internal const int PrefabScene = -1, DontDestroyScene = 0, LoadedScene = 1;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Action> _nextFrame = new List<Action>();
		static readonly Dictionary<Type, MethodInfo[]> _messages = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		internal static int FrameCount;
		internal static string ActiveSceneName = "", PendingScene;
		// True while a scene builder runs: its objects come to life once it has returned.
		internal static bool Suspended, InFixedStep;
		internal static double Now, UnscaledNow, FixedNow;
		internal static float DeltaTime, UnscaledDeltaTime;

		internal static MethodInfo[] Messages(Type type)
		{
			if (_messages.TryGetValue(type, out MethodInfo[] found))
				return found;
			// OnCollisionEnter is found only in its overload that takes a Collision. Unity also
			// calls a parameterless OnCollisionEnter.
			found = new MethodInfo[9];
			for (int i = 0; i < found.Length; i++)
				for (Type t = type; t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
					found[i] = t.GetMethod(((Msg)i).ToString(), Declared, null, i == (int)Msg.OnCollisionEnter ? new[] { typeof(Collision) } : Type.EmptyTypes, null);
			return _messages[type] = found;
		}

		// The nearest method of that name with at most one parameter (SendMessage, Invoke, StartCoroutine).
		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			if (_methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = Array.Find(t.GetMethods(Declared), m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
			return _methods[key] = found;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			return ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
		}

		internal static object Call(object target, MethodInfo m, object[] args = null) => Try(() => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null));
		static void Send(MonoBehaviour mb, Msg msg)
		{
			if (mb.Message(msg) != null)
				Call(mb, mb.Message(msg));
		}

		// Runs script code; an exception is logged (as Unity does).
		internal static object Try(Func<object> action)
		{
			try
			{
				return action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}
		internal static void Try(Action action) => Try(() => { action(); return null; });

		// A snapshot of the components of type T on live, active objects.
		internal static T[] Live<T>() => Objects.FindAll(go => go._running).SelectMany(go => go._components).OfType<T>().ToArray();

		internal static void NextFrame(Action action) => _nextFrame.Add(action);

		internal static void SetScene(GameObject go, int scene)
		{
			go._scene = scene;
			foreach (Transform child in go._transform._children)
				SetScene(child._gameObject, scene);
		}

		// Runs the lifecycle of go and its children to match whether they are live and active now.
		internal static void Refresh(GameObject go)
		{
			if (Suspended)
				return;
			bool run = !go._destroyed && go._scene != PrefabScene && go.activeInHierarchy;
			if (run != go._running)
			{
				go._running = run;
				foreach (Component c in go._components.ToArray())
				{
					if (go._running != run)
						break;
					if (run)
						Activate(c);
					else
						Deactivate(c, true);
				}
			}
			foreach (Transform child in go._transform._children.ToArray())
				Refresh(child._gameObject);
		}

		internal static void Activate(Component c)
		{
			if (!c._awoken && (c._awoken = true) && c is MonoBehaviour mb)
				Send(mb, Msg.Awake);
			SetEnabled(c, c.EnabledFlag);
		}

		internal static void SetEnabled(Component c, bool value)
		{
			if (!c._awoken || c._gameObject is null || !c._gameObject._running || c._destroyed || value == c._enabledRunning)
				return;
			c._enabledRunning = value;
			if (value)
				c.EngineEnable();
			if (c is MonoBehaviour mb)
				Send(mb, value ? Msg.OnEnable : Msg.OnDisable);
			if (!value)
				c.EngineDisable();
		}

		internal static void Deactivate(Component c, bool stopRoutines)
		{
			if (c._enabledRunning)
			{
				c._enabledRunning = false;
				if (c is MonoBehaviour mb)
					Send(mb, Msg.OnDisable);
				c.EngineDisable();
			}
			if (stopRoutines)
				Stop(co => co._owner == (object)c);
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in Objects.FindAll(go => go.Findable))
				foreach (Object o in go._components.Prepend<Object>(go).ToArray())
					if (type.IsInstanceOfType(o) && !o._destroyed)
						yield return o;
		}

		internal static void ScheduleDestroy(Object obj, float delay) => _destroyQueue.Add(new KeyValuePair<Object, double>(obj, Now + Math.Max(0f, delay)));

		// OnDisable for the whole hierarchy first, then OnDestroy.
		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject.");
				return;
			}
			if (obj is Component c)
			{
				Deactivate(c, true);
				DestroyComponent(c);
				c._gameObject._components.Remove(c);
			}
			else if (obj is GameObject go)
			{
				DestroyTree(go, false);
				DestroyTree(go, true);
				go._transform._parent?._children.Remove(go._transform);
			}
			obj._destroyed = true;
		}

		static void DestroyTree(GameObject go, bool destroy)
		{
			foreach (Component c in go._components.ToArray())
			{
				if (destroy)
					DestroyComponent(c);
				else
					Deactivate(c, true);
			}
			go._running &= destroy;
			go._destroyed = destroy;
			foreach (Transform child in go._transform._children.ToArray())
				DestroyTree(child._gameObject, destroy);
		}

		static void DestroyComponent(Component c)
		{
			if (c._destroyed)
				return;
			Stop(co => co._owner == (object)c);
			if (c._awoken && c is MonoBehaviour mb)
				Send(mb, Msg.OnDestroy);
			c._destroyed = true;
		}

		internal static void Stop(Predicate<Coroutine> match) => Coroutines.ForEach(co => co._done |= match(co));

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { _owner = owner };
			co._stack.Push(routine);
			Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static IEnumerator Delayed(MonoBehaviour owner, string name, float time)
		{
			yield return new WaitForSeconds(time);
			MethodInfo m = FindMessage(owner.GetType(), name);
			if (m == null)
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
			else
				Call(owner, m, Args(m, null));
		}

		static void Advance(Coroutine co)
		{
			co._lastFrame = FrameCount;
			co._waitUntil = 0;
			while (!co._done)
			{
				IEnumerator it = co._stack.Count > 0 ? co._stack.Peek() : null;
				object moved = it == null ? null : Try(() => it.MoveNext());
				co._done = moved == null;
				if (moved is false)
					co._stack.Pop();
				if (!(moved is true))
					continue;
				if (it.Current is IEnumerator nested)
				{
					co._stack.Push(nested);
					continue;
				}
				co._waitUntil = it.Current is WaitForSeconds wait ? Now + wait._seconds : 0;
				co._waitFor = it.Current as Coroutine;
				return;
			}
		}

		internal static void Step()
		{
			// Each frame advances time by exactly 1/targetFrameRate seconds, or 1/30 when no rate
			// is set, scaled by timeScale. Unity instead measures the real time elapsed since the
			// previous frame.
			UnscaledDeltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f;
			DeltaTime = UnscaledDeltaTime * Time.timeScale;
			Now += DeltaTime;
			UnscaledNow += UnscaledDeltaTime;
			FrameCount++;
			Input.BeginFrame();
			Action[] actions = _nextFrame.ToArray();
			_nextFrame.Clear();
			Array.ForEach(actions, Try);
			Array.ForEach(Live<MonoBehaviour>(), EnsureStarted);
			for (; FixedNow + Time.fixedDeltaTime <= Now + 1e-6; InFixedStep = false)
			{
				FixedNow += Time.fixedDeltaTime;
				InFixedStep = true;
				RunAll(Msg.FixedUpdate);
				Physics.Step();
			}
			RunAll(Msg.Update);
			foreach (Coroutine co in Coroutines.ToArray())
				if (!co._done && co._lastFrame != FrameCount && Now + 1e-9 >= co._waitUntil && (co._waitFor == null || co._waitFor._done))
					Advance(co);
			Coroutines.RemoveAll(c => c._done);
			RunAll(Msg.LateUpdate);
			KeyValuePair<Object, double>[] due = _destroyQueue.FindAll(p => p.Value <= Now + 1e-9).ToArray();
			_destroyQueue.RemoveAll(p => p.Value <= Now + 1e-9);
			Array.ForEach(due, p => DestroyNow(p.Key));
			if (PendingScene != null)
				LoadScene();
			Compact();
			Input.EndFrame();
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (!mb._enabledRunning || mb._started || mb._destroyed)
				return;
			mb._started = true;
			if (mb.Message(Msg.Start) != null && Call(mb, mb.Message(Msg.Start)) is IEnumerator routine)
				mb.StartCoroutine(routine);
		}

		static void RunAll(Msg msg)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.Message(msg) == null || !mb._enabledRunning)
					continue;
				EnsureStarted(mb);
				if (mb._enabledRunning)
					Call(mb, mb.Message(msg));
			}
		}

		static void Compact() => Objects.RemoveAll(g => g._destroyed);

		static void DestroyRoots(bool keepDontDestroy)
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go._destroyed && go._transform._parent is null && go._scene != PrefabScene && !(keepDontDestroy && go._scene == DontDestroyScene))
					DestroyNow(go);
		}

		static void LoadScene()
		{
			string name = PendingScene;
			PendingScene = null;
			DestroyRoots(true);
			ActiveSceneName = name;
			Suspended = true;
			Try(Scenes[name]);
			Suspended = false;
			foreach (GameObject go in Objects.ToArray())
				if (go._transform._parent is null)
					Refresh(go);
			SceneManagement.SceneManager.RaiseLoaded(name);
		}

		internal static void Reset()
		{
			DestroyRoots(false);
			Compact();
			Coroutines.Clear();
			_destroyQueue.Clear();
			_nextFrame.Clear();
			PendingScene = null;
			Suspended = InFixedStep = false;
			ActiveSceneName = "";
			Now = UnscaledNow = FixedNow = DeltaTime = UnscaledDeltaTime = FrameCount = 0;
			Time.timeScale = 1f;
			Physics.Reset();
		}
	}
}
