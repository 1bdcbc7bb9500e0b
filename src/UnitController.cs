/*
 * Drives a pooled unit's visuals from the core's callbacks, turning core positions and hundredths
 * of a degree into Unity transforms through Util. OnInit must come first: it caches the renderers
 * once, shows them again because a previous death may have hidden them, and creates the vehicle
 * smoke only once per object so reuse keeps it. Moves show and play the smoke, while stops and
 * deaths stop it. Each attack spawns a muzzle flash chosen by the unit's projectile. OnRelease
 * drops the unit and hands the object to MyPool, which deactivates it until the next OnInit.
 */
using System.Collections.Generic;
using UnityEngine;
using game;
using beltezo;

/// <summary>
/// A unit's view: follows its unit's moves and turns, shows the muzzle flash when it fires, brown
/// smoke while a vehicle drives, a ragdoll when a soldier dies and an explosion and fire when a
/// vehicle does, and goes back to the pool when the unit is destroyed. A child named Turret turns
/// with the turret.
/// </summary>
public class UnitController : MonoBehaviour, IUnitView
{
    protected BaseUnit _unit;
    protected int _id;
    protected Vector3 _newPos;

    private List<Renderer> _renderers;
    private Transform _turret;
    private BrownSmoke _brownSmoke;

    public virtual void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude)
    {
        // Renderers are collected once per pooled object, inactive children included, so Show and
        // Hide reach all of them.
        if (_renderers == null)
            SetAllRenderers();
        // A soldier's death hides the renderers, so a reused object must show them again.
        Show();

        _unit = unit;
        _id = _unit.Id;
        // Looked up on every init; it is null for units without a Turret child, and the turret
        // code below then does nothing.
        _turret = transform.Find("Turret");

        SetPosition(pos, altitude);
        SetRotation(rotation);
        // The turret starts aligned with the hull.
        if (_turret != null)
            _turret.rotation = transform.rotation;

        // The smoke survives pool reuse; it is only hidden here until the first move.
        if (IsVehicle() && _brownSmoke == null)
            _brownSmoke = BrownSmoke.Create(gameObject).GetComponent<BrownSmoke>();
        if (_brownSmoke != null)
            _brownSmoke.Hide();
    }

    public virtual void OnMove(Vector pos, int altitude)
    {
        SetPosition(pos, altitude);
        if (_brownSmoke != null)
        {
            _brownSmoke.Show();
            _brownSmoke.Play();
        }
    }

    public virtual void OnRotate(int rotation, int turretRotation)
    {
        SetRotation(rotation);
        if (_turret != null)
            _turret.rotation = Util.ToQuaternion(turretRotation);
    }

    public virtual void OnStop(Vector pos)
    {
        if (_brownSmoke != null)
            _brownSmoke.Stop();
    }

    public virtual void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
    {
        string muzzle = GetMuzzle();
        if (muzzle != null)
            MyPool.Instantiate(Res.GetPrefab(muzzle), transform.position, Util.ToQuaternion(turretRotation));
    }

    public virtual void OnExplode(BaseUnit target, Vector hitPos, int hitHeight)
    {
    }

    public virtual void OnDie(ATTACK_TYPE attackType)
    {
        if (_brownSmoke != null)
            _brownSmoke.Stop();

        // Each type H unit gets a ragdoll of its nation, with variant A or B picked by
        // Random.Range(0, 2), which returns 0 or 1.
        if (_unit.Type == UNIT_TYPE.H)
        {
            bool usa = Stat.Get(_unit.Uid)._nation == NATION.USA;
            string ragdoll = Random.Range(0, 2) == 0 ? (usa ? Str.U_RagdollA : Str.G_RagdollA) : (usa ? Str.U_RagdollB : Str.G_RagdollB);
            MyPool.Instantiate(Res.GetPrefab(ragdoll), transform.position, transform.rotation);
            // The ragdoll replaces the body while the object itself stays until release.
            Hide();
            SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);
        }
        else if (IsVehicle())
        {
            // The wreck stays until the unit is destroyed.
            MyPool.Instantiate(Res.GetPrefab(Str.VehicleExplosion), transform.position, Quaternion.identity);
            MyPool.Instantiate(Res.GetPrefab(Str.VehicleFire), transform.position, Quaternion.identity);
            SceneSingleton<CameraShake>.Instance.ShakeSmall();
            SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);
        }
    }

    public virtual void OnRelease()
    {
        // Cleared so that the pooled object holds no reference to the dead unit.
        _unit = null;
        MyPool.Destroy(gameObject);
    }

    public void SetPosition(Vector pos, int altitude)
    {
        transform.position = pos.ToVector3(altitude);
    }

    public void SetRotation(int rotation)
    {
        transform.rotation = Util.ToQuaternion(rotation);
    }

    public void SetAllRenderers()
    {
        _renderers = new List<Renderer>(GetComponentsInChildren<Renderer>(true));
    }

    public void Show()
    {
        foreach (Renderer renderer in _renderers)
            renderer.enabled = true;
    }

    public void Hide()
    {
        foreach (Renderer renderer in _renderers)
            renderer.enabled = false;
    }

    public AudioSource CreateAudioSource()
    {
        return gameObject.AddComponent<AudioSource>();
    }

    private bool IsVehicle()
    {
        // Types L and M are the vehicles; only they get smoke and the explosion on death.
        return _unit.Type == UNIT_TYPE.L || _unit.Type == UNIT_TYPE.M;
    }

    /// <summary>
    /// The flash by what the unit fires: rifle or automatic fire, rockets, cannon or howitzer
    /// shells; none for grenades.
    /// </summary>
    private string GetMuzzle()
    {
        Props props = Stat.Get(_unit.Uid);
        switch (props._deploy)
        {
            case UID.GunProjectile:
                return props._multiFireSize > 1 ? Str.GunShotMulti : Str.GunShot;
            case UID.RocketProjectile:
                return Str.RocketShot;
            case UID.CannonProjectile:
                return Str.CannonShot;
            case UID.CannonBallistic:
            case UID.MortarShell:
                // Any deploy type not listed returns null, and OnAttack then spawns nothing.
                return Str.CannonHeavyShot;
        }
        return null;
    }
}
