/*
 * Holds an avatar's behavior tree, properties and up to four weapon configs, and builds sniper,
 * rifle and grenade configs from weapon data and upgrade levels. Update calls CheckIsInit every
 * frame. Once GameSystem reports playerInit, the base check runs InitProperties, InitWeapons and
 * then AIStart exactly once for any avatar that is not a PlayerController. Subclasses fill those
 * hooks and call the Set*Weapon methods. Those methods read the Weapons prefab slots, so Weapons
 * must be assigned first. Bonuses that apply only to the player read SaveLoad.equip and
 * ButtonClick.Level_Z.
 */
using BehaviorDesigner.Runtime;
using ShootGame.Datas.Equip;
using ShootGame.Datas.Weapon;
using UnityEngine;

public class AvatarController : MonoBehaviour
{
    public PositionType positionType = PositionType.Closed;
    [HideInInspector]
    public BehaviorTree m_tree = null;
    [HideInInspector]
    public AvatarProperties properties = null;

    [HideInInspector]
    public WeaponConfig Sniper = null;
    [HideInInspector]
    public WeaponConfig Rifle = null;
    [HideInInspector]
    public WeaponConfig Grenade = null;
    [HideInInspector]
    public WeaponConfig Heavy = null;

    /// <summary>
    /// Supplies the CurrentSniper, CurrentRifle and CurrentGrenade objects copied into each config;
    /// every Set*Weapon method dereferences it.
    /// </summary>
    public AvatarWeapons Weapons;

    /// <summary>
    /// Set to true only by CheckIsInit and never cleared in this class, so a reused avatar keeps
    /// its first initialization.
    /// </summary>
    protected bool _isInit = false;
    public bool IsInit
    {
        get { return _isInit; }
    }

    protected virtual void Awake()
    {
        properties = GetComponent<AvatarProperties>();
        m_tree = GetComponent<BehaviorTree>();
    }

    /// <summary>
    /// Check属性是否初始化
    /// </summary>
    protected virtual void CheckIsInit()
    {
        // Order matters: weapons are built after properties, and the tree is told to start only
        // once both exist. This base check never initializes a PlayerController.
        if (!_isInit && GameSystem.instance.playerInit && !(this is PlayerController))
        {
            InitProperties();
            InitWeapons();
            AIStart();
            _isInit = true;
        }
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        CheckIsInit();
    }
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void ResetAvatar()
    {

    }

    protected virtual void InitProperties()
    {

    }

    protected virtual void InitWeapons()
    {
    }

    protected virtual void AIStart()
    {
        // Without a BehaviorTree component the AIStart flag is simply not set.
        if (m_tree)
        {
            m_tree.SetVariableValueSafe("AIStart", true);
        }
    }

    /// <summary>
    /// 武器预设ID设置武器
    /// </summary>
    /// <param name="id"></param>
    public virtual void SetWeaponByDataId(int id)
    {

    }

    /// <summary>
    /// Sets the sniper weapon.
    /// </summary>
    /// <param name="weaponData">Weapon data.</param>
    /// <param name="weaponUpgrade">Weapon upgrade.</param>
    /// <param name="weaponStar">Weapon star.</param>
    /// <param name="critPer">Crit per.</param>
    /// <param name="shootSpeed">Shoot speed.</param>
    /// <param name="boxLevel">Box level.</param>
    /// <param name="accurate1">Accurate1.</param>
    /// <param name="damageLv">Damage lv.</param>
    /// <param name="accurate2">Accurate2.</param>
    public void SetSniperWeapon(ShootGame.Datas.Weapon.WeaponData weaponData, WeaponUpgrade weaponUpgrade, int weaponStar = 1, int critPer = 1, int shootSpeed = 1, int boxLevel = 1, int accurate1 = 1, int damageLv = 1, int accurate2 = 1)
    {
        // Each call builds a fresh config, so ammo and settings from an earlier call are
        // discarded.
        Sniper = new WeaponConfig();
        Sniper.weaponObj = Weapons.CurrentSniper;
        Sniper.WeaponDataId = weaponData.ID;
        Sniper.WeaponId = 1;
        Sniper.Name = weaponData.name;
        Sniper.BulletBoxCount = 999;
        // Magazine size grows linearly with box level: cartridge 5, boxLevel 2 and cartridgeAdd 1
        // give 7, and the magazine starts full.
        Sniper.MaxBullets = (int)((weaponData.cartridge) + (boxLevel * weaponUpgrade.cartridgeAdd));
        Sniper.BulletsLeft = Sniper.MaxBullets;
        Sniper.BulletPerShot = 1;
        // Per-shot damage scales with star and is divided by fire rate, and each damage level adds
        // a quarter of the one-star base. Example: damage 100, star 2 and firingRate 0.5 give atk
        // 400 and a per-level bonus of 50, so damageLv 3 gives 550.
        float atk = ((float)(weaponData.damage) * weaponStar) / weaponData.firingRate;
        float damageAddPerLv = atk / 4f / weaponStar;
        Sniper.Damage = (int)(atk + damageAddPerLv * (float)damageLv);
        // A result that truncates to zero falls back to 500.
        Sniper.Damage = Sniper.Damage == 0 ? 500 : Sniper.Damage;
        Sniper.Power = 10;
        Sniper.HasWeapon = true;
        // The delay between shots is the inverse of the upgraded fire rate: 0.5 + 2 × 0.25 gives
        // one shot per second, so a 1 second timeout.
        Sniper.ShootTimeout = 1f / (weaponData.firingRate + shootSpeed * weaponUpgrade.firingRateAdd);
        Sniper.ReloadTimeout = weaponData.reloadTime;
        if (this is PlayerController)
        {
            // For the player, either flag cuts reload time to 20 percent; for example 3 s becomes
            // 0.6 s.
            if (SaveLoad.equip[1] == 1 || ButtonClick.Level_Z == 0)
            {
                Sniper.ReloadTimeout *= 0.2f;
            }
        }
        Sniper.ShootRange = 800;
        Sniper.UseScope = true;
        Sniper.IdleScopeScale = 30.0f;
        Sniper.AimScopeScale = 8.0f;
        // Average of upgraded accuracy and upgraded recoil: 40 and 60 give 50.
        float ShootBump = ((weaponData.accurate + accurate1 * weaponUpgrade.accurateAdd) +
            (weaponData.recoil + accurate2 * weaponUpgrade.recoilAdd)) / 2f;
        Sniper.ShootBump = ShootBump;
        Sniper.UsePreset = true;
        Sniper.BulletCross = true;
        Sniper.Crit = weaponData.crit + critPer * weaponUpgrade.critAdd;
        // Player crit gets a 10 percent multiplier when this equip slot is set, applied after the
        // upgrade bonus.
        if (this is PlayerController)
        {
            if (SaveLoad.equip[0] == 1)
            {
                Sniper.Crit *= 1.1f;
            }
        }

    }

    public void SetRifleWeapon(ShootGame.Datas.Weapon.WeaponData weaponData, WeaponUpgrade weaponUpgrade, int weaponStar = 1, int critPer = 1, int shootSpeed = 1, int boxLevel = 1, int accurate1 = 1, int damageLv = 1, int accurate2 = 1)
    {
        Rifle = new WeaponConfig();
        Rifle.weaponObj = Weapons.CurrentRifle;
        Rifle.WeaponDataId = weaponData.ID;
        Rifle.WeaponId = 2;
        Rifle.Name = weaponData.name;
        Rifle.BulletBoxCount = 100;
        Rifle.MaxBullets = (int)((weaponData.cartridge) + (boxLevel * weaponUpgrade.cartridgeAdd));
        Rifle.BulletsLeft = Rifle.MaxBullets;
        Rifle.BulletPerShot = 1;
        Rifle.ReloadTimeout = weaponData.reloadTime;

        // Same player reload cut as the sniper, applied here before damage is computed.
        if (this is PlayerController)
        {
            if (SaveLoad.equip[1] == 1 || ButtonClick.Level_Z == 0)
            {
                Rifle.ReloadTimeout *= 0.2f;
            }
        }
        // Same damage formula as the sniper, but a result of zero has no fallback.
        float atk = ((float)(weaponData.damage) * weaponStar) / weaponData.firingRate;
        float damageAddPerLv = atk / 4f / weaponStar ;
        Rifle.Damage = (int)(atk + damageAddPerLv * (float)damageLv);
        if (this is PlayerController)
        {
            // For the player, unless GameConst.FromUI is set, the computed rifle damage is
            // replaced by a flat 400.
            if (!GameConst.FromUI)
            {
                Rifle.Damage = 400;
            }
        }
        Rifle.Power = 5;
        Rifle.HasWeapon = true;
        Rifle.ShootTimeout = 1f / (weaponData.firingRate + shootSpeed * weaponUpgrade.firingRateAdd);
        Rifle.ShootRange = 800;
        Rifle.UseScope = false;
        Rifle.IdleScopeScale = 30.0f;
        Rifle.AimScopeScale = 8.0f;
        Rifle.Crit = weaponData.crit + critPer * weaponUpgrade.critAdd;
        if (this is PlayerController)
        {
            if (SaveLoad.equip[0] == 1)
            {
                Rifle.Crit *= 1.1f;
            }
        }
        float ShootBump = ((weaponData.accurate + accurate1 * weaponUpgrade.accurateAdd) +
            (weaponData.recoil + accurate2 * weaponUpgrade.recoilAdd)) / 2f;
        Rifle.ShootBump = ShootBump;
        Rifle.UsePreset = true;
    }

    /// <summary>
    /// 设置手雷不吃子弹
    /// </summary>
    public void SetGrenadeWeapon(float coefficient)
    {
        // The grenade uses no weapon data: it has a fixed 99-round count, no spare box, fixed
        // timing, and CanSeries is off.
        Grenade = new WeaponConfig();
        Grenade.weaponObj = Weapons.CurrentGrenade;
        Grenade.WeaponId = 3;
        Grenade.Name = "手雷";
        Grenade.BulletBoxCount = 0;
        Grenade.BulletsLeft = 99;
        Grenade.MaxBullets = 99;
        Grenade.BulletPerShot = 1;
        // Damage is the OnMaxStar factor times 300, truncated; a factor of 1.5 gives 450.
        Grenade.Damage = (int)(GameSystem.OnMaxStar(coefficient) * 300f);
        Grenade.Power = 100;
        Grenade.HasWeapon = true;
        Grenade.ShootTimeout = 0.5f;
        Grenade.ReloadTimeout = 5f;
        Grenade.ShootRange = 800;
        Grenade.UseScope = false;
        Grenade.CanSeries = false;
        Grenade.IdleScopeScale = 30.0f;
        Grenade.AimScopeScale = 8.0f;
    }

    public enum PositionType
    {
        Closed = 0,
        Near = 1,
        Far = 2,
        Other = 3,
        Plane = 4,
        Boss = 5,
    }
}
