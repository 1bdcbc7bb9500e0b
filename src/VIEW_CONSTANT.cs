using UnityEngine;

public static class VIEW_CONSTANT
{
    /// <summary>
    /// UID name prefixes by flag index: 0 USA, 1 Germany.
    /// </summary>
    public static readonly string[] NATION_PREFIXES = { "U_", "G_" };

    /// <summary>
    /// Debris of a missed shot bursts upward from the ground.
    /// </summary>
    public static readonly Quaternion DEBRIS_ROTATION = Quaternion.Euler(-90f, 0f, 0f);
}
