// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene runs a scene builder the host
// registered (at the end of the frame), keeping DontDestroyOnLoad objects, then fires sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
	}

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>Loads the scene at the end of the current frame; an unknown name logs an error and loads nothing.</summary>
		public static void LoadScene(string sceneName)
		{
			if (sceneName == null || !Engine.Scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
				return;
			}
			Engine.PendingScene = sceneName;
		}

		public static Scene GetActiveScene() { return new Scene(Engine.ActiveSceneName); }

		internal static void RaiseLoaded(string name)
		{
			if (sceneLoaded == null)
			{
				return;
			}
			foreach (Delegate d in sceneLoaded.GetInvocationList())
			{
				try
				{
					((Events.UnityAction<Scene, LoadSceneMode>)d)(new Scene(name), LoadSceneMode.Single);
				}
				catch (Exception e)
				{
					Engine.Report(e);
				}
			}
		}

		internal static void ClearSubscribers() { sceneLoaded = null; }
	}
}
