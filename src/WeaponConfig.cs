/*
 * Serializable per-weapon settings record pairing a WeaponObj with ammo, damage, timing and scope
 * values, with no logic. Its defaults describe a seven-round weapon named "9mm" firing one bullet
 * per shot.
 */
using UnityEngine;

[System.Serializable]
public class WeaponConfig
{
    public WeaponObj weaponObj;
    /// <summary>
    /// Hidden from the Inspector but still public, so it is serialized and settable from code.
    /// </summary>
    [HideInInspector]
    public int WeaponDataId;

    public int WeaponId;
    public bool HasWeapon;
    public bool IsSelected;
    public bool UseScope;

    public int BulletsLeft;
    public int Accuracy;
    public float ShootBump;
    public bool UsePreset;
    public bool BulletCross;
    public float Crit;
    public string Name = "9mm";
    public bool CanSeries = true; 
    public bool InfinitBBC = true; 
    public int MaxBullets = 7; 
    public int Power = 100; 
    public int Damage = 100; 
    public int ShootRange = 500; 
    public int CapsuleForce = 50; 
    public int BulletPerShot = 1; 
    public int BulletBoxCount = 1; 
    public int BulletCrossNum = 2; 
    public float ShootTimeout = 0.25F; 
    public float ReloadTimeout = 0.5F; 
    public float IdleScopeScale = 60.0F; 
    public float AimScopeScale = 8.0F; 
    public float ShootCursor = 11.0F; 
}
