/*
 * Builds the localized label and value rows for a unit's stat panel. Get reads the unit's Props
 * once through Stat.Get and turns each field into a labelled string, converting the stored numbers
 * to display values along the way. The list always holds the same twelve rows in a fixed order,
 * and callers read the rows by position.
 */
using System;
using System.Collections.Generic;
using game;

public class StatDisplay
{
    /// <summary>
    /// The array is indexed by the integer value of stat._type, so the order of these names must
    /// line up with that enum's values.
    /// </summary>
    private static string[] UNIT_TYPE_STR = {
        "HUMAN", "LIGHT", "VEHICLE", "BUILDING", "AIR", "ETC"
    };
    /// <summary>
    /// The array is indexed by (int)stat._attackType, so the position of each name must match that
    /// enum's value.
    /// </summary>
    private static string[] ATTACK_TYPE_STR = {
        "NONE", "GUN", "CANNON",
        "EXPLOSIVE", "FLAME", "GRENADE", "SNIPER"
    };

    public string key;
    public string val;

    public StatDisplay(string k, string v)
    {
        key = k; val = v;
    }

    public static List<StatDisplay> Get(UID uid)
    {
        List<StatDisplay> list = new List<StatDisplay>();
        Props stat = Stat.Get(uid);
        list.Add(new StatDisplay(Lang.Get("TYPE"), Lang.Get(UNIT_TYPE_STR[(int)stat._type])));
        list.Add(new StatDisplay(Lang.Get("ATTACK TYPE"), Lang.Get(ATTACK_TYPE_STR[(int)stat._attackType])));
        list.Add(new StatDisplay(Lang.Get("HP"), Convert.ToString(stat._hp)));
        // The three damage rows call Damage.GetDamage for the target types H, L and M. They are
        // labelled human, light armor and heavy armor.
        list.Add(new StatDisplay(Lang.Get("DAMAGE to HUMAN"), Convert.ToString(Damage.GetDamage(stat, UNIT_TYPE.H))));
        list.Add(new StatDisplay(Lang.Get("DAMAGE to LIGHT ARMOR"), Convert.ToString(Damage.GetDamage(stat, UNIT_TYPE.L))));
        list.Add(new StatDisplay(Lang.Get("DAMAGE to HEAVY ARMOR"), Convert.ToString(Damage.GetDamage(stat, UNIT_TYPE.M))));
        list.Add(new StatDisplay(Lang.Get("SPEED"), Convert.ToString(stat._speed)));
        // Integer division by 100 drops the remainder, so a _maxRange of 750 displays as 7.
        list.Add(new StatDisplay(Lang.Get("MAX RANGE"), Convert.ToString(stat._maxRange / 100)));
        // Frames are divided by 25f and shown with two decimals, so 50 frames display as "2.00"
        // followed by the localized SEC word.
        list.Add(new StatDisplay(Lang.Get("COOLDOWN"), string.Format("{0:0.00}", stat._attackCoolFrame / 25f) + " " + Lang.Get("SEC")));
        // Float division keeps fractions, so a _radius of 125 displays as "1.25".
        list.Add(new StatDisplay(Lang.Get("RADIUS"), string.Format("{0:0.00}", stat._radius / 100f)));
        list.Add(new StatDisplay(Lang.Get("COST"), Convert.ToString(stat._coin)));
        list.Add(new StatDisplay(Lang.Get("ACCURACY"), Convert.ToString(stat._accuracy) + " %"));
        return list;
    }
}
