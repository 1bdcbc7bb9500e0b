// Stand-in for assorted Unity engine parts: Debug (console log), Gizmos (no-ops: nothing is drawn),
// script attributes, renderers, ParticleSystem and AudioSource (timed state, no output).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("WARNING: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + Text(message)); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("ERROR: " + exception); }
	}

	/// <summary>Editor drawing; there is no renderer here, so the calls only keep their state.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>AddComponent adds the listed components first when they are missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public string componentMenu { get; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		/// <summary>Drops the trail drawn so far (nothing is drawn here, so there is nothing to keep).</summary>
		public void Clear() { }
	}

	/// <summary>A polyline: keeps its points (nothing is drawn).</summary>
	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];

		public int positionCount
		{
			get { return _positions.Length; }
			set { Array.Resize(ref _positions, Math.Max(0, value)); }
		}
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
	}

	/// <summary>Plays for duration seconds of scaled time (forever when loop is set); starts on enable when playOnAwake.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] bool _playing;
		[NonSerialized] double _startTime;

		public bool isPlaying { get { return _playing && (loop || Engine.Now - _startTime < duration); } }
		public bool isStopped { get { return !isPlaying; } }

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			return withChildren && !(_gameObject is null) ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps._playing = true;
				ps._startTime = Engine.Now;
			}
		}
		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps._playing = false;
			}
		}
		public bool IsAlive(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (ps.isPlaying)
				{
					return true;
				}
			}
			return false;
		}

		internal override void EngineEnable()
		{
			if (playOnAwake)
			{
				Play(false);
			}
		}
		internal override void EngineDisable() { _playing = false; }
	}

	public class AudioClip : Object
	{
		/// <summary>Length in seconds (placeholder clips last 1 s).</summary>
		public float length { get; internal set; } = 1f;
	}

	/// <summary>Plays its clip for the clip's length of unscaled time (forever when loop is set).</summary>
	public class AudioSource : Behaviour
	{
		[NonSerialized] bool _playing;
		[NonSerialized] double _startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return _playing && clip != null && (loop || Engine.UnscaledNow - _startTime < clip.length); } }

		public void Play()
		{
			_playing = clip != null;
			_startTime = Engine.UnscaledNow;
		}
		public void Stop() { _playing = false; }

		internal override void EngineEnable()
		{
			if (playOnAwake && clip != null)
			{
				Play();
			}
		}
		internal override void EngineDisable() { _playing = false; }
	}
}
