// Stand-in for Unity's physics and camera: BoxCollider, Rigidbody, Collision (OnCollisionEnter when
// boxes begin to overlap), Physics.Raycast against boxes, Camera (Camera.main, ScreenPointToRay).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		/// <summary>
		/// Always true and read-only here; Unity's Collider.enabled can be set to switch a collider
		/// off.
		/// </summary>
		public bool enabled { get; } = true;
		internal virtual Vector3[] WorldBox() => null;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		// World centre, three unit axes, three half-extent vectors.
		internal override Vector3[] WorldBox()
		{
			Transform t = transform;
			Vector3[] box = { t.TransformPoint(center), t.rotation * Vector3.right, t.rotation * Vector3.up, t.rotation * Vector3.forward, default, default, default };
			for (int i = 1; i < 4; i++)
				box[i + 3] = box[i] * t.TransformVector(Vector3.Scale(size / 2, i == 1 ? Vector3.right : i == 2 ? Vector3.up : Vector3.forward)).magnitude;
			return box;
		}
	}

	/// <summary>
	/// An empty marker here; Unity's Rigidbody also moves its object under gravity and forces.
	/// </summary>
	public class Rigidbody : Component
	{
	}

	/// <summary>
	/// Carries no data here, unlike Unity's Collision, which gives the other collider, the contacts
	/// and the relative velocity.
	/// </summary>
	public class Collision
	{
		internal Collision() { }
	}

	/// <summary>
	/// Holds only point and distance, where Unity's RaycastHit also gives the collider, normal and
	/// transform.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<long> _touching = new HashSet<long>();

		// The nearest enabled box on an active object in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>())
			{
				Vector3[] box = Usable(c) && (layerMask & (1 << c._gameObject.layer)) != 0 ? c.WorldBox() : null;
				if (box == null)
					continue;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 1; i < 4; i++)
				{
					float e = box[i + 3].magnitude, o = Vector3.Dot(ray.origin - box[0], box[i]), d = Vector3.Dot(ray.direction, box[i]);
					if (Math.Abs(d) < 1e-9f)
					{
						if (Math.Abs(o) > e)
							exit = float.NegativeInfinity;
						continue;
					}
					float t0 = (-e - o) / d, t1 = (e - o) / d;
					enter = Math.Max(enter, Math.Min(t0, t1));
					exit = Math.Min(exit, Math.Max(t0, t1));
				}
				if (enter <= exit && enter >= 0 && enter <= maxDistance && !(found && enter >= hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter };
				}
			}
			return found;
		}

		static bool Usable(Collider c) => !c._destroyed && c.enabled && c._gameObject._running;

		static bool HasRigidbody(Transform t) => !(t is null) && (t._gameObject.GetComponent<Rigidbody>() != null || HasRigidbody(t._parent));

		static bool Overlap(Vector3[] a, Vector3[] b)
		{
			List<Vector3> axes = new List<Vector3>();
			for (int i = 1; i < 4; i++)
			{
				axes.Add(a[i]);
				axes.Add(b[i]);
				for (int j = 1; j < 4; j++)
					axes.Add(Vector3.Cross(a[i], b[j]));
			}
			foreach (Vector3 axis in axes)
			{
				float reach = 0;
				for (int i = 4; i < 7; i++)
					reach += Math.Abs(Vector3.Dot(a[i], axis)) + Math.Abs(Vector3.Dot(b[i], axis));
				if (axis.sqrMagnitude > 1e-12f && Math.Abs(Vector3.Dot(b[0] - a[0], axis)) > reach)
					return false;
			}
			return true;
		}

		// OnCollisionEnter for box pairs (one with a Rigidbody) that began to overlap.
		internal static void Step()
		{
			List<Collider> cs = Engine.Live<Collider>().Where(c => Usable(c) && c.WorldBox() != null).ToList();
			List<Vector3[]> boxes = cs.ConvertAll(c => c.WorldBox());
			List<bool> rigid = cs.ConvertAll(c => HasRigidbody(c.transform));
			HashSet<long> touching = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < cs.Count; i++)
			{
				for (int j = i + 1; j < cs.Count; j++)
				{
					if (!(rigid[i] || rigid[j]) || ReferenceEquals(cs[i]._gameObject, cs[j]._gameObject) || !Overlap(boxes[i], boxes[j]))
						continue;
					long key = ((long)cs[i]._instanceId << 32) | (uint)cs[j]._instanceId;
					touching.Add(key);
					if (!_touching.Contains(key))
						entered.Add(new[] { cs[i], cs[j] });
				}
			}
			_touching = touching;
			foreach (Collider[] pair in entered)
			{
				Send(pair[0]);
				Send(pair[1]);
			}
		}

		static void Send(Collider self)
		{
			foreach (Component c in self._gameObject._components.ToArray())
				if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed && mb.Message(Msg.OnCollisionEnter) != null)
					Engine.Call(mb, mb.Message(Msg.OnCollisionEnter), new object[] { new Collision() });
		}

		internal static void Reset() => _touching.Clear();
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// Fixed at 60 degrees and 0.3 here; Unity lets fieldOfView and nearClipPlane be set.
		/// </summary>
		public float fieldOfView { get; } = 60f;
		public float nearClipPlane { get; } = 0.3f;
		public float aspect => pixelWidth / (float)pixelHeight;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.tag == "MainCamera" && go.Findable && go.GetComponent<Camera>() is Camera cam && cam.enabled)
						return cam;
				return null;
			}
		}

		// Screen pixels, origin bottom-left.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float nx = position.x / pixelWidth * 2 - 1, ny = position.y / pixelHeight * 2 - 1;
			if (orthographic)
				return new Ray(t.position + t.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane), t.forward);
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = t.rotation * new Vector3(nx * tan * aspect, ny * tan, 1);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}
	}
}
