// Stand-in for Unity's object model: UnityEngine.Object (identity, "fake null" after Destroy,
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

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string value) { _name = value ?? ""; }
		public int GetInstanceID() { return _instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
		public override int GetHashCode() { return _instanceId; }

		internal static bool Alive(Object o) { return !(o is null) && !o._destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Cloner.Clone(original, parent, instantiateInWorldSpace, null, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, position, rotation); }

		/// <summary>Removes the object at the end of the frame (or of the first frame at least t seconds of scaled time later).</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj))
			{
				Engine.ScheduleDestroy(obj, t);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (Alive(go))
			{
				Engine.SetScene(go.transform.root.gameObject, Engine.DontDestroyScene);
			}
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type))
			{
				return o;
			}
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T)))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> _components = new List<Component>();
		[NonSerialized] internal readonly Transform _transform;
		[NonSerialized] internal bool _activeSelf = true;
		[NonSerialized] internal bool _running;
		[NonSerialized] internal int _scene;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, Engine.CurrentScene, !Engine.Suspended)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}
		internal GameObject(string name, int scene, bool running)
		{
			SetName(name);
			_scene = scene;
			_running = running && scene != Engine.PrefabScene;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Engine.Objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && (_transform._parent is null || _transform._parent._gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return _tag == t; }

		public void SetActive(bool value)
		{
			if (_activeSelf != value)
			{
				_activeSelf = value;
				Engine.Refresh(this);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (_destroyed || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
				return null;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && GetComponent(t) is null)
					{
						AddComponent(t);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			if (_running)
			{
				Engine.Activate(c);
			}
			return c;
		}
		internal void AttachComponent(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
			Engine.Register(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list, true, false);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive, true);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive, bool recurse)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go._components)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			if (recurse)
			{
				foreach (Transform child in go._transform._children)
				{
					Collect(child._gameObject, list, includeInactive, true);
				}
			}
		}

		/// <summary>Calls every method of that name (any visibility) on each MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb._destroyed)
				{
					MethodInfo m = Engine.FindMessage(c.GetType(), methodName, value);
					if (m != null)
					{
						ParameterInfo[] ps = m.GetParameters();
						object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
						received = true;
						Engine.Call(mb, m, args);
					}
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.Objects)
			{
				if (!go._running || go._destroyed || go.name != parts[parts.Length - 1])
				{
					continue;
				}
				Transform t = go._transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t._parent;
					if (t is null || t.name != parts[i])
					{
						break;
					}
				}
				if (i < 0 && (!rooted || t._parent is null))
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects)
			{
				if (go._running && !go._destroyed && go._tag == tag)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;
		[NonSerialized] internal bool _awoken;
		[NonSerialized] internal bool _enabledRunning;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject?._transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }
		internal override string GetName() { return _gameObject is null ? base.GetName() : _gameObject.name; }
		internal override void SetName(string value)
		{
			if (_gameObject is null)
			{
				base.SetName(value);
			}
			else
			{
				_gameObject.name = value;
			}
		}

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { _gameObject.SendMessage(methodName, value); }

		// The engine's own hooks, run with the component's lifecycle (before the script messages).
		internal virtual bool EnabledFlag { get { return true; } }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled { get { return _enabled; } set { _enabled = value; Engine.SetEnabled(this, value); } }
		public bool isActiveAndEnabled { get { return _enabledRunning; } }
		internal override bool EnabledFlag { get { return _enabled; } }
	}

	/// <summary>Instantiate: clones a hierarchy with its components and remaps references into the clone.</summary>
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation)
		{
			if (!Object.Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot = original is Component oc ? oc.gameObject : original as GameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (srcRoot is null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			int scene = parent is null ? Engine.CurrentScene : parent._gameObject._scene;
			GameObject root = CloneTree(srcRoot, scene, map);
			root.name = srcRoot.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component src && !(src is Transform))
				{
					CopyFields(src, pair.Value, map);
				}
			}
			Transform rt = root._transform, st = srcRoot._transform;
			if (!(parent is null))
			{
				rt._parent = parent;
				parent._children.Add(rt);
			}
			if (position.HasValue)
			{
				rt.position = position.Value;
				rt.rotation = rotation;
			}
			else if (parent is null || worldStays)
			{
				rt.position = st.position;
				rt.rotation = st.rotation;
			}
			Engine.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, int scene, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, scene, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go._activeSelf = src._activeSelf;
			Transform t = go._transform, st = src._transform;
			t._localPosition = st._localPosition;
			t._localRotation = st._localRotation;
			t._localScale = st._localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src._components)
			{
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.AttachComponent(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in st._children)
			{
				Transform ct = CloneTree(child._gameObject, scene, map)._transform;
				ct._parent = t;
				t._children.Add(ct);
			}
			return go;
		}

		static List<FieldInfo> GetFields(Type type)
		{
			if (!_fields.TryGetValue(type, out List<FieldInfo> list))
			{
				list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Fields))
					{
						// [NonSerialized] fields keep what the clone's constructor gave them, as in Unity.
						if (!f.IsDefined(typeof(NonSerializedAttribute), false))
						{
							list.Add(f);
						}
					}
				}
				_fields[type] = list;
			}
			return list;
		}

		// Copies every field (values, references remapped into the clone, arrays and lists copied,
		// delegates rebound); a class instance that the clone's own constructor already made is kept.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in GetFields(src.GetType()))
			{
				object v = f.GetValue(src);
				object fixedValue = Fix(v, map);
				if (ReferenceEquals(fixedValue, v) && v != null && !f.FieldType.IsValueType && !(v is string) && !(v is Object) && !(v is Delegate) && f.GetValue(dst) != null)
				{
					continue;
				}
				f.SetValue(dst, fixedValue);
			}
		}

		internal static object Fix(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null:
				case string _:
					return v;
				case Object o:
					return map.TryGetValue(o, out object mapped) ? mapped : o;
				case Array a:
					Array copy = (Array)a.Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					{
						for (int i = 0; i < copy.Length; i++)
						{
							copy.SetValue(Fix(copy.GetValue(i), map), i);
						}
					}
					return copy;
				case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList newList = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in list)
					{
						newList.Add(Fix(e, map));
					}
					return newList;
				case Delegate d:
					Delegate result = null;
					foreach (Delegate part in d.GetInvocationList())
					{
						Delegate p = part;
						if (part.Target is Object target && map.TryGetValue(target, out object newTarget))
						{
							p = Delegate.CreateDelegate(part.GetType(), newTarget, part.Method);
						}
						result = Delegate.Combine(result, p);
					}
					return result;
				case Events.UnityEventBase e:
					return e.CloneWith(x => Fix(x, map));
				default:
					return v;
			}
		}
	}
}
