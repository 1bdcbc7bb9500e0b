using UnityEngine;

/// <summary>
/// Conversions between the game core's units (hundredths of a unit, hundredths of a degree) and
/// Unity's, and the lobby grid.
/// </summary>
public static class Util
{
    private const int GRID_MIN_X = -26;
    private const int GRID_MAX_X = 26;
    private const int GRID_MIN_Z = -40;
    private const int GRID_MAX_Z = 0;

    public static float ToFloat(int val)
    {
        return val / 100f;
    }

    /// <summary>
    /// The core's y is Unity's z; height becomes y.
    /// </summary>
    public static Vector3 ToVector3(this beltezo.Vector pos, int height)
    {
        return new Vector3(ToFloat(pos._x), ToFloat(height), ToFloat(pos._y));
    }

    public static beltezo.Vector ToD2Vector(this Vector3 pos)
    {
        return new beltezo.Vector(Mathf.RoundToInt(pos.x * 100), Mathf.RoundToInt(pos.z * 100));
    }

    /// <summary>
    /// The core's 0 faces +x and 9000 faces +y (Unity's +z); Unity's yaw turns the other way.
    /// </summary>
    public static Quaternion ToQuaternion(int rotation)
    {
        return Quaternion.Euler(0, (45000 - rotation) / 100f, 0);
    }

    /// <summary>
    /// Grid lines every cellWidth along x and cellHeight along z over the lower half, where the
    /// player places units.
    /// </summary>
    public static void DrawDownGrid(int cellWidth, int cellHeight)
    {
        GameObject grid = new GameObject("Grid");
        for (int x = GRID_MIN_X; x <= GRID_MAX_X; x += cellWidth)
            DrawLine(grid, new Vector3(x, 0, GRID_MIN_Z), new Vector3(x, 0, GRID_MAX_Z));
        for (int z = GRID_MIN_Z; z <= GRID_MAX_Z; z += cellHeight)
            DrawLine(grid, new Vector3(GRID_MIN_X, 0, z), new Vector3(GRID_MAX_X, 0, z));
    }

    private static void DrawLine(GameObject grid, Vector3 from, Vector3 to)
    {
        GameObject line = new GameObject("Line");
        line.transform.SetParent(grid.transform);
        LineRenderer lineRenderer = line.AddComponent<LineRenderer>();
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, from);
        lineRenderer.SetPosition(1, to);
    }
}
