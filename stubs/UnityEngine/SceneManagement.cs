// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene runs a scene builder that the host
// registered (at the end of the frame), keeps DontDestroyOnLoad objects, then fires sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public struct Scene
	{
		internal Scene(string name) => this.name = name;
		public string name { get; }
	}

	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName)
		{
			if (sceneName != null && Engine.Scenes.ContainsKey(sceneName))
				Engine.PendingScene = sceneName;
			else
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
		}

		public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneName);

		internal static void RaiseLoaded(string name)
		{
			foreach (Delegate d in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
				Engine.Try(() => ((Events.UnityAction<Scene, LoadSceneMode>)d)(new Scene(name), LoadSceneMode.Single));
		}

		internal static void ClearSubscribers() => sceneLoaded = null;
	}
}
