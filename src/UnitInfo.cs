using game;

/// <summary>
/// A unit of an army: its uid and position in hundredths of a unit.
/// </summary>
public class UnitInfo
{
    public UID uid;
    public beltezo.Vector pos;

    public UnitInfo(UID uid, beltezo.Vector pos)
    {
        this.uid = uid;
        // Copied, since callers reuse one Vector for a whole list.
        this.pos = new beltezo.Vector(pos._x, pos._y);
    }
}
