/// <summary>
/// Collects shared string names in one place, grouped as gun, cannon and other hit, shot and debris
/// names, ragdoll variants, and up and down pairs per nation prefix.
/// </summary>
public static class Str
{
    /// <summary>
    /// The fields are static but neither const nor readonly, so any code can reassign them at run
    /// time.
    /// </summary>
    public static string GunHit = "GunHit";
    public static string GunDebris = "WFXMR_BImpact Dirt";
    public static string GunShot = "PistolMuzzleFire";
    public static string GunShotMulti = "SMGAutoMuzzleFire";

    public static string CannonHit = "MyExplosion_08";
    public static string CannonDebris = "MyExplosion_04_2";
    public static string CannonShot = "CannonMuzzleFire";
    public static string HowitzerDebris = "MyExplosion_06_1";
    public static string RocketShot = "RocketMuzzleFire";
    public static string VehicleExplosion = "MyExplosion_08_Big";
    public static string VehicleFire = "VehicleFire";
    public static string CannonHeavyShot = "CannonHeavyFire";
    public static string BombCrater = "BombCrater";
    public static string GrenadeDebris = "MyExplosion_02";
    public static string BrownSmoke = "BrownSmoke";

    /// <summary>
    /// From here on each value equals its field name. Several values above differ from their names,
    /// so renaming one of those fields does not change the string it holds.
    /// </summary>
    public static string G_RagdollA = "G_RagdollA";
    public static string G_RagdollB = "G_RagdollB";
    public static string U_RagdollA = "U_RagdollA";
    public static string U_RagdollB = "U_RagdollB";

    /// <summary>
    /// The values come in DOWN and UP pairs for the USA, GER and NONE prefixes.
    /// </summary>
    public static string USA_DOWN = "USA_DOWN";
    public static string USA_UP = "USA_UP";
    public static string GER_DOWN = "GER_DOWN";
    public static string GER_UP = "GER_UP";
    public static string NONE_DOWN = "NONE_DOWN";
    public static string NONE_UP = "NONE_UP";
}
