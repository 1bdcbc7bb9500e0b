/*
 * Keeps the player's progress in PlayerPrefs under fixed keys, and each getter returns a default
 * when its key is unset. Level setters clamp to 1..MAX_LEVEL, and gems are read and rewritten on
 * every change.
 */
using game;
using UnityEngine;

/// <summary>
/// The player's saved progress: current and last unlocked level, gems and bought units.
/// </summary>
public static class GameData
{
    /// <summary>
    /// Upper bound for both level clamps, and the number of buttons the Level scene builds.
    /// </summary>
    public const int MAX_LEVEL = 40;
    private const int START_GEM = 100;

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public static void SetCurrentLevel(int level)
    {
        // SetCurrentLevel(41) stores 40, and SetCurrentLevel(0) stores 1.
        PlayerPrefs.SetInt("CurrentLevel", Mathf.Clamp(level, 1, MAX_LEVEL));
    }

    /// <summary>
    /// Levels up to this one are unlocked.
    /// </summary>
    public static int GetLastLevel()
    {
        return PlayerPrefs.GetInt("LastLevel", 1);
    }

    public static void SetLastLevel(int level)
    {
        PlayerPrefs.SetInt("LastLevel", Mathf.Clamp(level, 1, MAX_LEVEL));
    }

    public static int GetGem()
    {
        return PlayerPrefs.GetInt("Gem", START_GEM);
    }

    public static string GetGemStr()
    {
        // A value of 12345 formats as "12,345", with the current culture's group separator.
        return GetGem().ToString("#,##0");
    }

    public static void AddGem(int gem)
    {
        // Adds to the stored total, or to START_GEM when none is stored; a negative amount spends
        // gems.
        PlayerPrefs.SetInt("Gem", GetGem() + gem);
    }

    public static bool CheckUnitPurchased(UID uid)
    {
        // The key is "Purchased_" plus the UID member name, and a value of 1 marks the unit as
        // bought.
        return PlayerPrefs.GetInt("Purchased_" + uid, 0) == 1;
    }

    public static void AddUnitPurchased(UID uid)
    {
        PlayerPrefs.SetInt("Purchased_" + uid, 1);
    }
}
