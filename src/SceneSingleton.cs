using UnityEngine;

/// <summary>
/// Instance is the loaded scene's one T, found on first use and again after a scene change;
/// null when the scene has none.
/// </summary>
public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }
}
