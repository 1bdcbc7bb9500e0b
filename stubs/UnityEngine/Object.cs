// Stand-in for Unity's object model: UnityEngine.Object (identity, "fake null" once destroyed,
// Instantiate, Destroy, Find), GameObject, Component and Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		[NonSerialized] internal int _instanceId = ++_nextId;
		[NonSerialized] internal bool _destroyed;
		[NonSerialized] string _name = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => _name;
		internal virtual void SetName(string value) => _name = value ?? "";
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => _instanceId;

		internal static bool Alive(Object o) => !(o is null) && !o._destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation);

		// At the end of the frame (the first one t seconds of scaled time later).
		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj))
				Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (Alive(go))
				Engine.SetScene(go.transform.root.gameObject, Engine.DontDestroyScene);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Engine.FindObjects(typeof(T)))
				return (T)o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => new List<Object>(Engine.FindObjects(typeof(T))).ConvertAll(o => (T)o).ToArray();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> _components = new List<Component>();
		[NonSerialized] internal readonly Transform _transform;
		[NonSerialized] internal bool _activeSelf = true, _running;
		[NonSerialized] internal int _scene;
		string _tag = "Untagged";

		public GameObject(string name = "New Game Object") : this(name, Engine.LoadedScene, !Engine.Suspended) { }
		internal GameObject(string name, int scene, bool running)
		{
			SetName(name);
			_scene = scene;
			_running = running && scene != Engine.PrefabScene;
			_transform = new Transform { _gameObject = this };
			_components.Add(_transform);
			Engine.Objects.Add(this);
		}

		public Transform transform => _transform;
		/// <summary>
		/// Any string is taken as a tag here and null becomes "Untagged", unlike Unity, which
		/// throws for a tag not defined in the project.
		/// </summary>
		public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
		/// error otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && (_transform._parent is null || _transform._parent._gameObject.activeInHierarchy);
		internal bool Findable => !_destroyed && _scene != Engine.PrefabScene && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			if (_destroyed || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
				return null;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) is null)
					AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (_running)
				Engine.Activate(c);
			return c;
		}
		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T t)
					return t;
			return default(T);
		}
		public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(this, new List<T>(), includeInactive).ToArray();
		static List<T> Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return list;
			foreach (Component c in go._components)
				if (c is T t)
					list.Add(t);
			foreach (Transform child in go._transform._children)
				Collect(child._gameObject, list, includeInactive);
			return list;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour && !c._destroyed && Engine.FindMessage(c.GetType(), methodName) is MethodInfo m && (received = true))
					Engine.Call(c, m, Engine.Args(m, value));
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		// By name or path ("a/b", "/root/b"); active scene objects only.
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.Objects)
			{
				if (go.name != parts[parts.Length - 1] || !go.Findable)
					continue;
				Transform t = go._transform;
				int i = parts.Length - 2;
				for (; i >= 0 && !(t._parent is null) && t._parent.name == parts[i]; i--)
					t = t._parent;
				if (i < 0 && (!name.StartsWith("/") || t._parent is null))
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag nobody uses gives an empty array here, and so does a tag never defined, where
		/// Unity throws instead.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.FindAll(go => go._tag == tag && go.Findable).ToArray();
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		[NonSerialized] internal bool _awoken, _enabledRunning;

		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject?._transform;
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		internal override string GetName() => _gameObject is null ? base.GetName() : _gameObject.name;
		internal override void SetName(string value)
		{
			if (_gameObject is null)
				base.SetName(value);
			else
				_gameObject.name = value;
		}

		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

		internal virtual bool EnabledFlag => true;
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set
			{
				_enabled = value;
				Engine.SetEnabled(this, value);
			}
		}
		public bool isActiveAndEnabled => _enabledRunning;
		internal override bool EnabledFlag => _enabled;
	}

	// Instantiate: clones a hierarchy, pointing references into the clone.
	static class Cloner
	{
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (!Object.Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src is null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			root._transform.position = position;
			root._transform.rotation = rotation;
			Engine.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, Engine.LoadedScene, false) { tag = src.tag, layer = src.layer, _activeSelf = src._activeSelf };
			Transform t = go._transform, st = src._transform;
			t._localPosition = st._localPosition;
			t._localRotation = st._localRotation;
			t._localScale = st._localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src._components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in st._children)
			{
				Transform ct = CloneTree(child._gameObject, map)._transform;
				ct._parent = t;
				t._children.Add(ct);
			}
			return go;
		}

		static List<FieldInfo> Fields(Type type)
		{
			if (!_fields.TryGetValue(type, out List<FieldInfo> list))
			{
				list = new List<FieldInfo>();
				// Each instance field not marked NonSerialized is copied, private ones included,
				// unlike Unity, whose Instantiate copies only serialized fields (public ones or
				// those marked SerializeField) and leaves others at their defaults.
				for (Type t = type; t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false))
							list.Add(f);
				_fields[type] = list;
			}
			return list;
		}

		// Values and references are copied (into the clone when they point into the original), arrays
		// and lists copied, delegates rebound; other class instances the clone already made are kept.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = f.GetValue(src), fixedValue = Fix(v, map);
				bool plainObject = v != null && ReferenceEquals(fixedValue, v) && !f.FieldType.IsValueType && !(v is string || v is Object || v is Delegate);
				if (!plainObject || f.GetValue(dst) == null)
					f.SetValue(dst, fixedValue);
			}
		}

		static object Fix(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out object mapped) ? mapped : o;
				case Array a:
					Array copy = (Array)a.Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < copy.Length; i++)
							copy.SetValue(Fix(copy.GetValue(i), map), i);
					return copy;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList newList = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list)
						newList.Add(Fix(e, map));
					return newList;
				case Delegate d:
					Delegate result = null;
					foreach (Delegate part in d.GetInvocationList())
						result = Delegate.Combine(result, part.Target is Object target && map.TryGetValue(target, out object newTarget) ? Delegate.CreateDelegate(part.GetType(), newTarget, part.Method) : part);
					return result;
				case Events.UnityEventBase e:
					return e.CloneWith(x => Fix(x, map));
				default:
					return v;
			}
		}
	}
}
