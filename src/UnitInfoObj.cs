using game;
using UnityEngine;

/// <summary>
/// A unit placed in the lobby or the stage editor, with its display object.
/// </summary>
public class UnitInfoObj : UnitInfo
{
    /// <summary>
    /// Half the side of a unit's square, in hundredths: at least half a grid cell.
    /// </summary>
    private const int MIN_HALF_SIZE = 50;

    public GameObject obj;

    public UnitInfoObj(UID uid, beltezo.Vector pos, GameObject obj)
        : base(uid, pos)
    {
        this.obj = obj;
    }

    /// <summary>
    /// True when the point lies inside the unit's square, whose half side is its width.
    /// </summary>
    public bool CheckInRect(Vector3 point)
    {
        beltezo.Vector p = point.ToD2Vector();
        int half = Mathf.Max(MIN_HALF_SIZE, Stat.Get(uid)._width);
        return Mathf.Abs(p._x - pos._x) < half && Mathf.Abs(p._y - pos._y) < half;
    }
}
