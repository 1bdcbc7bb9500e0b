using UnityEngine.SceneManagement;

namespace Gamestrap
{
    /// <summary>
    /// The menus' control: loads the game's data when the app starts, and the scenes the menu
    /// buttons name.
    /// </summary>
    public class GSAppExampleControl : SceneSingleton<GSAppExampleControl>
    {
        private void Awake()
        {
            Initializer.Awake();
            Initializer.Init();
        }

        public void LoadScene(ESceneNames sceneName)
        {
            SceneManager.LoadScene(sceneName.ToString());
        }
    }
}
