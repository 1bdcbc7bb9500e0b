// Stand-in for Unity's UI system: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems
// (UIBehaviour, EventSystem) and UnityEngine.UI (Graphic mesh rebuild with mesh effects, Image, Text,
// Button, InputField, Shadow, VertexHelper). Nothing is drawn; a Graphic keeps its vertices.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		List<Delegate> _calls = new List<Delegate>();

		protected void AddCall(Delegate call) { _calls.Add(call); }
		protected void RemoveCall(Delegate call) { _calls.Remove(call); }
		protected Delegate[] Calls { get { return _calls.ToArray(); } }
		public void RemoveAllListeners() { _calls.Clear(); }

		// A copy for Instantiate: listeners on objects inside the cloned hierarchy move to their clones.
		internal UnityEventBase CloneWith(Func<object, object> remap)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy._calls = _calls.ConvertAll(d => (Delegate)remap(d));
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke()
		{
			foreach (Delegate d in Calls)
			{
				((UnityAction)d)();
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Calls)
			{
				((UnityAction<T0>)d)(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	/// <summary>There is no UI raycasting here, so the pointer is never over a UI object.</summary>
	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;

		public static EventSystem current
		{
			get { return Object.Alive(_current) ? _current : (_current = new EventSystem()); }
			set { _current = value; }
		}
		protected override void OnEnable() { _current = this; }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public interface IMeshModifier
	{
		void ModifyMesh(VertexHelper verts);
	}

	/// <summary>A mesh under construction: vertices and triangle indices.</summary>
	public class VertexHelper
	{
		internal readonly List<UIVertex> _verts = new List<UIVertex>();
		readonly List<int> _indices = new List<int>();

		public int currentVertCount { get { return _verts.Count; } }
		public int currentIndexCount { get { return _indices.Count; } }
		public void Clear()
		{
			_verts.Clear();
			_indices.Clear();
		}
		public void AddVert(UIVertex v) { _verts.Add(v); }
		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			_indices.Add(idx0);
			_indices.Add(idx1);
			_indices.Add(idx2);
		}
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _verts[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { _verts[i] = vertex; }
		/// <summary>Adds the vertices as consecutive triangles.</summary>
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			int start = _verts.Count;
			_verts.AddRange(verts);
			for (int i = 0; i < verts.Count; i++)
			{
				_indices.Add(start + i);
			}
		}
		/// <summary>Fills stream with one vertex per triangle corner.</summary>
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in _indices)
			{
				stream.Add(_verts[i]);
			}
		}
	}

	/// <summary>Rebuilds its quad (Size, centred) on enable and on change, runs the object's enabled mesh modifiers over it and keeps the result in Vertices.</summary>
	public abstract class Graphic : UIBehaviour
	{
		Color _color = Color.white;
		Vector2 _size = new Vector2(100, 100);
		[NonSerialized] List<UIVertex> _vertices = new List<UIVertex>();

		public virtual Color color { get { return _color; } set { _color = value; SetVerticesDirty(); } }
		/// <summary>Width and height of the quad (host-side; Unity takes it from the RectTransform).</summary>
		public Vector2 Size { get { return _size; } set { _size = value; SetVerticesDirty(); } }
		/// <summary>The vertices of the last rebuild, after the mesh modifiers.</summary>
		public IReadOnlyList<UIVertex> Vertices { get { return _vertices; } }

		public virtual void SetVerticesDirty()
		{
			if (IsActive())
			{
				Rebuild();
			}
		}

		void Rebuild()
		{
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (Component c in _gameObject._components.ToArray())
			{
				if (c is IMeshModifier m && !c._destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
				{
					m.ModifyMesh(vh);
				}
			}
			_vertices = new List<UIVertex>(vh._verts);
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			float w = _size.x / 2, h = _size.y / 2;
			Color32 c = color;
			vh.AddVert(new UIVertex { position = new Vector3(-w, -h), color = c });
			vh.AddVert(new UIVertex { position = new Vector3(-w, h), color = c });
			vh.AddVert(new UIVertex { position = new Vector3(w, h), color = c });
			vh.AddVert(new UIVertex { position = new Vector3(w, -h), color = c });
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		protected override void OnEnable() { SetVerticesDirty(); }
	}

	public class Image : Graphic
	{
		Sprite _sprite;

		public Sprite sprite { get { return _sprite; } set { _sprite = value; SetVerticesDirty(); } }
	}

	public class Text : Graphic
	{
		string _text = "";

		public virtual string text { get { return _text; } set { _text = value ?? ""; SetVerticesDirty(); } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() { return interactable && IsActive(); }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	/// <summary>A mesh modifier; enabling or disabling it rebuilds its Graphic.</summary>
	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		protected void SetDirty()
		{
			Graphic g = graphic;
			if (g != null)
			{
				g.SetVerticesDirty();
			}
		}
		protected override void OnEnable() { SetDirty(); }
		protected override void OnDisable() { SetDirty(); }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	/// <summary>Adds a copy of the mesh behind it, moved by effectDistance, in effectColor.</summary>
	public class Shadow : BaseMeshEffect
	{
		Color _effectColor = new Color(0f, 0f, 0f, 0.5f);
		Vector2 _effectDistance = new Vector2(1f, -1f);

		public Color effectColor { get { return _effectColor; } set { _effectColor = value; SetDirty(); } }
		public Vector2 effectDistance { get { return _effectDistance; } set { _effectDistance = value; SetDirty(); } }
		public bool useGraphicAlpha { get; set; } = true;

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
			{
				return;
			}
			List<UIVertex> stream = new List<UIVertex>();
			vh.GetUIVertexStream(stream);
			List<UIVertex> result = new List<UIVertex>(stream.Count * 2);
			foreach (UIVertex v in stream)
			{
				UIVertex s = v;
				s.position += new Vector3(_effectDistance.x, _effectDistance.y);
				Color32 c = _effectColor;
				if (useGraphicAlpha)
				{
					c.a = (byte)(c.a * v.color.a / 255);
				}
				s.color = c;
				result.Add(s);
			}
			result.AddRange(stream);
			vh.Clear();
			vh.AddUIVertexTriangleStream(result);
		}
	}
}
