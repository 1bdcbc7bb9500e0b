// Stand-in for Unity's physics and camera: BoxCollider, Rigidbody, Collision (OnCollisionEnter on
// overlap), Physics.Raycast against boxes, and Camera (Camera.main, ScreenPointToRay).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual bool GetBox(out Vector3 center, out Vector3[] halfAxes)
		{
			center = Vector3.zero;
			halfAxes = null;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		// World centre and the three half-extent vectors (rotation and scale applied).
		internal override bool GetBox(out Vector3 worldCenter, out Vector3[] halfAxes)
		{
			Transform t = transform;
			worldCenter = t.TransformPoint(center);
			halfAxes = new[]
			{
				t.TransformVector(new Vector3(size.x / 2, 0, 0)),
				t.TransformVector(new Vector3(0, size.y / 2, 0)),
				t.TransformVector(new Vector3(0, 0, size.z / 2))
			};
			return true;
		}
	}

	/// <summary>Marks an object as moved by physics: its colliders report OnCollisionEnter.</summary>
	public class Rigidbody : Component
	{
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<long> _touching = new HashSet<long>();

		/// <summary>The nearest enabled box on an active object of a layer in layerMask that the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Engine.Colliders)
			{
				if (!Usable(c) || (layerMask & (1 << c._gameObject.layer)) == 0 || !c.GetBox(out Vector3 center, out Vector3[] axes))
				{
					continue;
				}
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				bool miss = false;
				foreach (Vector3 a in axes)
				{
					float len2 = a.sqrMagnitude;
					float o = len2 > 0 ? Vector3.Dot(ray.origin - center, a) / len2 : 0;
					float d = len2 > 0 ? Vector3.Dot(ray.direction, a) / len2 : 0;
					if (Math.Abs(d) < 1e-12f)
					{
						miss |= Math.Abs(o) > 1;
						continue;
					}
					float t0 = (-1 - o) / d, t1 = (1 - o) / d;
					if (Math.Min(t0, t1) > enter)
					{
						enter = Math.Min(t0, t1);
						normal = a.normalized * (d > 0 ? -1 : 1);
					}
					exit = Math.Min(exit, Math.Max(t0, t1));
				}
				if (miss || enter > exit || enter < 0 || enter > maxDistance || found && enter >= hitInfo.distance)
				{
					continue;
				}
				found = true;
				hitInfo = new RaycastHit { point = ray.GetPoint(enter), normal = normal, distance = enter, collider = c };
			}
			return found;
		}

		static bool Usable(Collider c) { return !c._destroyed && c.enabled && c._gameObject._running; }

		static bool HasRigidbody(GameObject go)
		{
			for (Transform t = go.transform; !(t is null); t = t._parent)
			{
				if (t._gameObject.GetComponent<Rigidbody>() != null)
				{
					return true;
				}
			}
			return false;
		}

		static bool Overlap(Vector3 ca, Vector3[] a, Vector3 cb, Vector3[] b)
		{
			Vector3 d = cb - ca;
			List<Vector3> tests = new List<Vector3>(a);
			tests.AddRange(b);
			foreach (Vector3 u in a)
			{
				foreach (Vector3 v in b)
				{
					tests.Add(Vector3.Cross(u, v));
				}
			}
			foreach (Vector3 axis in tests)
			{
				if (axis.sqrMagnitude < 1e-12f)
				{
					continue;
				}
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += Math.Abs(Vector3.Dot(a[i], axis));
					rb += Math.Abs(Vector3.Dot(b[i], axis));
				}
				if (Math.Abs(Vector3.Dot(d, axis)) > ra + rb)
				{
					return false;
				}
			}
			return true;
		}

		// One fixed step: OnCollisionEnter for box pairs (at least one with a Rigidbody) that began to overlap.
		internal static void Step()
		{
			List<Collider> boxes = new List<Collider>();
			List<Vector3> centers = new List<Vector3>();
			List<Vector3[]> axes = new List<Vector3[]>();
			List<bool> rigid = new List<bool>();
			foreach (Collider c in Engine.Colliders)
			{
				if (Usable(c) && c.GetBox(out Vector3 center, out Vector3[] ax))
				{
					boxes.Add(c);
					centers.Add(center);
					axes.Add(ax);
					rigid.Add(HasRigidbody(c._gameObject));
				}
			}
			HashSet<long> touching = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if ((rigid[i] || rigid[j]) && !ReferenceEquals(boxes[i]._gameObject, boxes[j]._gameObject) && Overlap(centers[i], axes[i], centers[j], axes[j]))
					{
						long key = ((long)boxes[i]._instanceId << 32) | (uint)boxes[j]._instanceId;
						touching.Add(key);
						if (!_touching.Contains(key))
						{
							entered.Add(new[] { boxes[i], boxes[j] });
						}
					}
				}
			}
			_touching = touching;
			foreach (Collider[] pair in entered)
			{
				Send(pair[0], pair[1]);
				Send(pair[1], pair[0]);
			}
		}

		static void Send(Collider self, Collider other)
		{
			Collision collision = new Collision(other);
			foreach (Component c in self._gameObject._components.ToArray())
			{
				if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed && mb.Messages.OnCollisionEnter != null)
				{
					Engine.Call(mb, mb.Messages.OnCollisionEnter, new object[] { collision });
				}
			}
		}

		internal static void Reset() { _touching.Clear(); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect { get { return pixelWidth / (float)pixelHeight; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (go._running && !go._destroyed && go.tag == "MainCamera")
					{
						foreach (Component c in go._components)
						{
							if (c is Camera cam && cam.isActiveAndEnabled)
							{
								return cam;
							}
						}
					}
				}
				return null;
			}
		}

		/// <summary>The ray from the near plane through the screen point (pixels, origin bottom-left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float nx = position.x / pixelWidth * 2 - 1, ny = position.y / pixelHeight * 2 - 1;
			if (orthographic)
			{
				Vector3 offset = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(t.position + t.rotation * offset, t.forward);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = t.rotation * new Vector3(nx * tan * aspect, ny * tan, 1);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}
	}
}
