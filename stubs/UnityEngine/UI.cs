// Stand-in for Unity's UI: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (UIBehaviour,
// EventSystem) and UnityEngine.UI (Graphic mesh rebuilt through mesh effects, Image, Text, Button,
// InputField, Shadow, VertexHelper). Nothing is drawn; a Graphic keeps its vertices.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		List<Delegate> _calls = new List<Delegate>();

		protected void AddCall(Delegate call) => _calls.Add(call);
		protected Delegate[] Calls => _calls.ToArray();

		internal UnityEventBase CloneWith(Func<object, object> remap)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy._calls = _calls.ConvertAll(d => (Delegate)remap(d));
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => AddCall(call);
		public void Invoke() => Array.ForEach(Calls, d => ((UnityAction)d)());
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	// No UI raycasting here: the pointer is never over UI.
	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;

		public static EventSystem current { get => Object.Alive(_current) ? _current : (_current = new EventSystem()); set => _current = value; }
		protected override void OnEnable() => _current = this;
		public bool IsPointerOverGameObject() => false;
		public bool IsPointerOverGameObject(int pointerId) => false;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;
	using UnityEngine.Events;

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public interface IMeshModifier
	{
		void ModifyMesh(VertexHelper verts);
	}

	public class VertexHelper
	{
		internal readonly List<UIVertex> _verts = new List<UIVertex>();
		readonly List<int> _indices = new List<int>();

		public void Clear()
		{
			_verts.Clear();
			_indices.Clear();
		}
		public void AddVert(UIVertex v) => _verts.Add(v);
		public void AddTriangle(int idx0, int idx1, int idx2) => _indices.AddRange(new[] { idx0, idx1, idx2 });
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			for (int i = 0; i < verts.Count; i++)
				_indices.Add(_verts.Count + i);
			_verts.AddRange(verts);
		}
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			_indices.ForEach(i => stream.Add(_verts[i]));
		}
	}

	// Rebuilds its quad (100 x 100, centred) when enabled or changed, runs the object's enabled mesh
	// modifiers over it and keeps the result in Vertices.
	public abstract class Graphic : UIBehaviour
	{
		Color _color = Color.white;
		Vector2 _size = new Vector2(100, 100);
		[NonSerialized] List<UIVertex> _vertices = new List<UIVertex>();

		public virtual Color color { get => _color; set => SetDirty(_color = value); }
		public IReadOnlyList<UIVertex> Vertices => _vertices;
		protected void SetDirty(object changed) => SetVerticesDirty();

		/// <summary>
		/// Rebuilds at once here; Unity only marks the graphic and rebuilds it in the next canvas
		/// update.
		/// </summary>
		public virtual void SetVerticesDirty()
		{
			if (!IsActive())
				return;
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (Component c in _gameObject._components.ToArray())
				if (c is IMeshModifier m && !c._destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
					m.ModifyMesh(vh);
			_vertices = new List<UIVertex>(vh._verts);
		}

		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Vector3 half = _size / 2;
			foreach (Vector3 corner in new[] { new Vector3(-1, -1), new Vector3(-1, 1), new Vector3(1, 1), new Vector3(1, -1) })
				vh.AddVert(new UIVertex { position = Vector3.Scale(corner, half), color = color });
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		protected override void OnEnable() => SetVerticesDirty();
	}

	public class Image : Graphic
	{
		Sprite _sprite;

		public Sprite sprite { get => _sprite; set => SetDirty(_sprite = value); }
	}

	/// <summary>
	/// Its mesh stays the plain quad whatever the text, where Unity's Text builds one quad per
	/// glyph.
	/// </summary>
	public class Text : Graphic
	{
		string _text = "";

		public virtual string text { get => _text; set => SetDirty(_text = value ?? ""); }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() => interactable && IsActive();
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		protected Graphic graphic => GetComponent<Graphic>();
		protected void SetDirty() => graphic?.SetVerticesDirty();
		protected override void OnEnable() => SetDirty();
		protected override void OnDisable() => SetDirty();
		public abstract void ModifyMesh(VertexHelper vh);
	}

	// A copy of the mesh behind it, moved by (1, -1), in half-transparent black (Unity's defaults).
	public class Shadow : BaseMeshEffect
	{
		Color _effectColor = new Color(0f, 0f, 0f, 0.5f);
		Vector2 _effectDistance = new Vector2(1f, -1f);

		/// <summary>
		/// Fixed at true here; Unity lets useGraphicAlpha be set.
		/// </summary>
		public bool useGraphicAlpha { get; } = true;

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
				return;
			List<UIVertex> stream = new List<UIVertex>(), result = new List<UIVertex>();
			vh.GetUIVertexStream(stream);
			foreach (UIVertex v in stream)
			{
				Color32 c = _effectColor;
				c.a = useGraphicAlpha ? (byte)(c.a * v.color.a / 255) : c.a;
				result.Add(new UIVertex { position = v.position + (Vector3)_effectDistance, color = c });
			}
			result.AddRange(stream);
			vh.Clear();
			vh.AddUIVertexTriangleStream(result);
		}
	}
}
