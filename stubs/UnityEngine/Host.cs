// Stand-in for the Unity player itself: the Host API that a player program or a test uses to build
// scenes and prefabs and run frames, plus Time, Input, Application, Screen and QualitySettings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The player's side: registers scenes and prefabs, feeds input and runs frames.</summary>
	public static class Host
	{
		/// <summary>Registers the builder that SceneManager.LoadScene(name) runs to create the scene's objects.</summary>
		public static void RegisterScene(string name, Action build) { Engine.Scenes[name] = build; }

		/// <summary>An inert template registered for Resources.Load(path): no lifecycle, not in any scene; kept across loads and Reset.</summary>
		public static GameObject CreatePrefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), Engine.PrefabScene, false);
			Resources.Register(path, go);
			return go;
		}

		/// <summary>Runs one frame: Starts, due fixed steps and collisions, Update, coroutines and invokes, LateUpdate, destroys, scene load.</summary>
		public static void Step() { Engine.Step(); }
		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Engine.Step();
			}
		}

		/// <summary>The touches seen from the next frame on, kept until changed.</summary>
		public static void SetTouches(params Touch[] touches) { Input._touches = touches ?? new Touch[0]; }
		/// <summary>Mouse position and left button; GetMouseButtonDown/Up fire on the next frame after a change.</summary>
		public static void SetMouse(Vector3 position, bool held)
		{
			Input._mousePosition = position;
			Input._held = held;
		}
		/// <summary>GetKeyDown(key) is true during the next frame only.</summary>
		public static void PressKey(string key) { Input._pendingKeys.Add(key); }
		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}
		/// <summary>Invokes the button's onClick when it is interactable and active; true if it did.</summary>
		public static bool Click(UI.Button button)
		{
			if (!Object.Alive(button) || !button.IsInteractable())
			{
				return false;
			}
			button.onClick.Invoke();
			return true;
		}

		/// <summary>Set by Application.Quit().</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>The last exception thrown by a script message, coroutine, invoke or scene builder (each is also logged).</summary>
		public static Exception LastException { get; set; }

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears time, input and pending work; keeps scenes and prefabs.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			SceneManagement.SceneManager.ClearSubscribers();
			EventSystems.EventSystem.current = null;
			QuitRequested = false;
			LastException = null;
		}
	}

	public static class Time
	{
		static float _timeScale = 1f;

		/// <summary>Scaled seconds since start (Time.fixedTime inside FixedUpdate).</summary>
		public static float time { get { return (float)(Engine.InFixedStep ? Engine.FixedNow : Engine.Now); } }
		public static float deltaTime { get { return Engine.InFixedStep ? fixedDeltaTime : Engine.DeltaTime; } }
		public static float unscaledTime { get { return (float)Engine.UnscaledNow; } }
		public static float unscaledDeltaTime { get { return Engine.UnscaledDeltaTime; } }
		public static float fixedTime { get { return (float)Engine.FixedNow; } }
		public static float fixedDeltaTime { get; set; } = 0.04f;
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }
		public static int frameCount { get { return Engine.FrameCount; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] _touches = new Touch[0];
		internal static Vector3 _mousePosition;
		internal static bool _held;
		internal static HashSet<string> _pendingKeys = new HashSet<string>();
		static HashSet<string> _keys = new HashSet<string>();
		static bool _wasHeld, _down, _up;

		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }
		public static Vector3 mousePosition { get { return _mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && _held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetKeyDown(string name) { return _keys.Contains(name); }

		internal static void BeginFrame()
		{
			_down = _held && !_wasHeld;
			_up = !_held && _wasHeld;
			_wasHeld = _held;
			_keys = _pendingKeys;
			_pendingKeys = new HashSet<string>();
		}
		internal static void EndFrame()
		{
			_down = _up = false;
			_keys.Clear();
		}
		internal static void Reset()
		{
			_touches = new Touch[0];
			_mousePosition = Vector3.zero;
			_held = _wasHeld = false;
			_pendingKeys.Clear();
			EndFrame();
		}
	}

	public enum SystemLanguage
	{
		English,
		Korean,
		Unknown
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying { get { return true; } }
		/// <summary>Korean when LANG starts with "ko", else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
