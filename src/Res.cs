using System.Collections.Generic;
using game;
using UnityEngine;

/// <summary>
/// Prefabs from Resources/Prefabs and sprites from Resources/Sprites, by UID or name, loaded once.
/// </summary>
public static class Res
{
    private static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
    private static Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// Loads every unit's prefab and sprite; effects load on first use.
    /// </summary>
    public static void Load()
    {
        foreach (UID uid in System.Enum.GetValues(typeof(UID)))
        {
            if (uid == UID.None) continue;
            GetPrefab(uid);
            GetSprite(uid);
        }
    }

    public static GameObject GetPrefab(UID uid)
    {
        return GetPrefab(uid.ToString());
    }

    public static GameObject GetPrefab(string name)
    {
        return Get(_prefabs, "Prefabs/" + name);
    }

    public static Sprite GetSprite(UID uid)
    {
        return GetSprite(uid.ToString());
    }

    public static Sprite GetSprite(string name)
    {
        return Get(_sprites, "Sprites/" + name);
    }

    private static T Get<T>(Dictionary<string, T> loaded, string path) where T : Object
    {
        T asset;
        if (!loaded.TryGetValue(path, out asset))
        {
            asset = Resources.Load<T>(path);
            loaded.Add(path, asset);
        }
        return asset;
    }
}
