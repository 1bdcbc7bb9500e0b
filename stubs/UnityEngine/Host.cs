// Stand-in for the Unity player itself: the Host API that the player program or a test uses to build
// scenes and prefabs and run frames, plus Time, Input, Application, Screen and QualitySettings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// The builder that SceneManager.LoadScene(name) runs; its objects form the scene.
		public static void RegisterScene(string name, Action build) => Engine.Scenes[name] = build;

		// An inert template for Resources.Load(path): no lifecycle, in no scene, kept by loads and Reset.
		public static GameObject CreatePrefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), Engine.PrefabScene, false);
			Resources.Register(path, go);
			return go;
		}

		// One frame: Starts, due fixed steps with collisions, Update, coroutines, invokes, LateUpdate,
		// then destroys and a pending scene load.
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Engine.Step();
		}

		// Input from the next frame on: touches and mouse are kept until changed, a key is down one frame.
		public static void SetTouches(params Touch[] touches) => Input._touches = touches ?? new Touch[0];
		public static void SetMouse(Vector3 position, bool held)
		{
			Input._mousePosition = position;
			Input._held = held;
		}
		public static void PressKey(string key) => Input._pendingKeys.Add(key);

		public static bool Click(UI.Button button)
		{
			if (!Object.Alive(button) || !button.IsInteractable())
				return false;
			button.onClick.Invoke();
			return true;
		}

		public static bool QuitRequested { get; internal set; }

		// Destroys every object (DontDestroyOnLoad ones too), clears time, input and pending work and
		// sceneLoaded subscribers; keeps registered scenes and prefabs.
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			SceneManagement.SceneManager.ClearSubscribers();
			EventSystems.EventSystem.current = null;
			QuitRequested = false;
		}
	}

	public static class Time
	{
		static float _timeScale = 1f;

		public static float time => (float)(Engine.InFixedStep ? Engine.FixedNow : Engine.Now);
		public static float deltaTime => Engine.InFixedStep ? fixedDeltaTime : Engine.DeltaTime;
		public static float fixedTime => (float)Engine.FixedNow;
		public static float fixedDeltaTime { get; } = 0.04f;
		public static float timeScale { get => _timeScale; set => _timeScale = Math.Max(0f, value); }
	}

	public enum TouchPhase
	{
		Began, Moved, Ended, Canceled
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
		internal static HashSet<string> _pendingKeys = new HashSet<string>();
		internal static bool _held;
		static HashSet<string> _keys = new HashSet<string>();
		static bool _wasHeld, _down;

		public static int touchCount => _touches.Length;
		public static Touch GetTouch(int index) => _touches[index];
		public static Vector3 mousePosition => _mousePosition;
		public static bool GetMouseButton(int button) => button == 0 && _held;
		public static bool GetMouseButtonDown(int button) => button == 0 && _down;
		public static bool GetKeyDown(string name) => _keys.Contains(name);

		internal static void BeginFrame()
		{
			_down = _held && !_wasHeld;
			_wasHeld = _held;
			_keys = _pendingKeys;
			_pendingKeys = new HashSet<string>();
		}
		internal static void EndFrame()
		{
			_down = false;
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
		English, Korean
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage => (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English;
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
