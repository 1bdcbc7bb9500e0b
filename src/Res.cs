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
        GameObject prefab;
        if (!_prefabs.TryGetValue(name, out prefab))
        {
            prefab = Resources.Load<GameObject>("Prefabs/" + name);
            _prefabs.Add(name, prefab);
        }
        return prefab;
    }

    public static Sprite GetSprite(UID uid)
    {
        return GetSprite(uid.ToString());
    }

    public static Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (!_sprites.TryGetValue(name, out sprite))
        {
            sprite = Resources.Load<Sprite>("Sprites/" + name);
            _sprites.Add(name, sprite);
        }
        return sprite;
    }
}
