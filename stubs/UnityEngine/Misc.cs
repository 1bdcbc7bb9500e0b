// Stand-in for assorted Unity parts: Debug (console log), Gizmos (no-ops: nothing is drawn), script
// attributes, renderers (state only), ParticleSystem and AudioSource (timed play state, no output).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) => message == null ? "Null" : message.ToString();
		public static void Log(object message) => Console.Out.WriteLine(Text(message));
		public static void LogWarning(object message) => Console.Out.WriteLine("WARNING: " + Text(message));
		public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + Text(message));
		public static void LogException(Exception exception) => Console.Out.WriteLine("ERROR: " + exception);
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];

		public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, Math.Max(0, value)); }
		public void SetPosition(int index, Vector3 position) => _positions[index] = position;
	}

	// Plays for duration seconds of scaled time (or until stopped, when loop); starts on enable when playOnAwake.
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop, playOnAwake = true;
		[NonSerialized] bool _playing;
		[NonSerialized] double _start;

		public bool isPlaying => _playing && (loop || Engine.Now - _start < duration);
		public bool isStopped => !isPlaying;
		ParticleSystem[] Systems(bool withChildren) => withChildren && !(_gameObject is null) ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play(bool withChildren = true) => Array.ForEach(Systems(withChildren), p => (p._playing, p._start) = (true, Engine.Now));
		/// <summary>
		/// Stop ends play at once, so IsAlive is false right after it, while Unity's default stop
		/// only ends emission and keeps the system alive until its particles die.
		/// </summary>
		public void Stop(bool withChildren = true) => Array.ForEach(Systems(withChildren), p => p._playing = false);
		public bool IsAlive(bool withChildren = true) => Array.Exists(Systems(withChildren), p => p.isPlaying);
		internal override void EngineEnable()
		{
			if (playOnAwake)
				Play(false);
		}
		internal override void EngineDisable() => _playing = false;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here, unlike Unity, where length is the clip's real
		/// duration.
		/// </summary>
		public float length { get; } = 1f;
	}

	// Plays for the clip's length of unscaled time (or until stopped, when loop).
	public class AudioSource : Behaviour
	{
		[NonSerialized] bool _playing;
		[NonSerialized] double _start;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>
		/// Fixed at true with no setter, unlike Unity, where playOnAwake can be set.
		/// </summary>
		public bool playOnAwake { get; } = true;
		public bool isPlaying => _playing && clip != null && (loop || Engine.UnscaledNow - _start < clip.length);
		public void Play() => (_playing, _start) = (clip != null, Engine.UnscaledNow);
		public void Stop() => _playing = false;
		internal override void EngineEnable()
		{
			if (playOnAwake)
				Play();
		}
		internal override void EngineDisable() => _playing = false;
	}
}
