/*
 * Holds one weapon's stats as a plain data object. Each private field is exposed through a
 * property whose getter and setter pass the value straight through with no checks, so any value,
 * including negatives or zero, is stored exactly as given. The stats come as groups of a base
 * value, an Add value and a part level. The public Now* fields and MaxDamageparameter sit outside
 * the properties, and nothing in this class computes them from the other values.
 */
using System;
public class Weapon
{
    private int id;
    private string name;
    private int type;//武器类型
    private int price;//购买价格
    private float loadingTime;//装弹时间
    private int star;//MAX等级
    /// <summary>
    /// Crit, its Add value and the sights level are declared together, and the same grouping holds
    /// for each later stat with its Add value and its part level; nothing in this class combines
    /// them.
    /// </summary>
    private float crit;
    private float critAdd;
    private int sightsLevel;//瞄具等级
    private float firingRate;
    private float firingRateAdd;
    private int gunbodyLevel;//枪身等级
    private float cartridge;//弹匣容量
    private float cartridgeAdd;
    private int magazineLevel;//弹匣等级
    private float accurate;
    private float accurateAdd;
    private int muzzleLevel;//枪口等级
    private float damage;//枪口等级弹药等级加成伤害
    private float damageAdd;
    private int bulletLevel;//弹药等级
    private float recoil;//后座力
    private float recoilAdd;
    private int gunstockLevel;//枪托等级
    /// <summary>
    /// Stored separately from the six part levels; no code here derives one from the others.
    /// </summary>
    private int level;

    /// <summary>
    /// Fire and MaxFire are set independently, and nothing here keeps Fire at or below MaxFire.
    /// </summary>
    private float fire;
    private float maxFire;

    private int resetNum;//强化专家的重置次数
    public float MaxDamageparameter;//计算伤害的最大系数
    /// <summary>
    /// These are public fields, so callers read and write them directly without going through a
    /// property.
    /// </summary>
    public float NowDamage;
    public float NowFiringRate;
    public float NowCartridge;
    public float NowCrit;
    public float NowAccurate;
    public float NowRecoil;
    #region Get and Set
    /// <summary>
    /// The setter stores whatever id is passed, with no uniqueness or range check.
    /// </summary>
    public int ID
    {
        set { id = value; }
        get { return id; }
    }
    public string Name
    {
        set { name = value; }
        get { return name; }
    }
    public int Type
    {
        set { type = value; }
        get { return type; }
    }
    public int Price
    {
        set { price = value; }
        get { return price; }
    }
    public float LoadingTime
    {
        set { loadingTime = value; }
        get { return loadingTime; }
    }

    /// <summary>
    /// Star is set independently of Level and the part levels; no property here enforces either one
    /// as a cap on the other.
    /// </summary>
    public int Star
    {
        set { star = value; }
        get { return star; }
    }
    public float Crit
    {
        set { crit = value; }
        get { return crit; }
    }

    public float FiringRate
    {
        set { firingRate = value; }
        get { return firingRate; }
    }
    public float Cartridge
    {
        set { cartridge = value; }
        get { return cartridge; }
    }
    public float Accurate
    {
        set { accurate = value; }
        get { return accurate; }
    }
    public float Damage
    {
        set { damage = value; }
        get { return damage; }
    }
    public float Recoil
    {
        set { recoil = value; }
        get { return recoil; }
    }
    public float CritAdd
    {
        set { critAdd = value; }
        get { return critAdd; }
    }
    public float FiringRateAdd
    {
        set { firingRateAdd = value; }
        get { return firingRateAdd; }
    }
    public float CartridgeAdd
    {
        set { cartridgeAdd= value; }
        get { return cartridgeAdd; }
    }
    public float AccurateAdd
    {
        set { accurateAdd = value; }
        get { return accurateAdd; }
    }
    public float DamageAdd
    {
        set { damageAdd = value; }
        get { return damageAdd; }
    }
    public float RecoilAdd
    {
        set { recoilAdd= value; }
        get { return recoilAdd; }
    }

    public int SightsLevel
    {
        set { sightsLevel = value; }
        get { return sightsLevel; }
    }
    public int GunbodyLevel
    {
        set { gunbodyLevel = value; }
        get { return gunbodyLevel; }
    }
    public int MagazineLevel
    {
        set { magazineLevel = value; }
        get { return magazineLevel; }
    }
    public int MuzzleLevel
    {
        set { muzzleLevel= value; }
        get { return muzzleLevel ; }
    }
    public int BulletLevel
    {
        set { bulletLevel = value; }
        get { return bulletLevel; }
    }
    public int GunstockLevel
    {
        set { gunstockLevel = value; }
        get { return gunstockLevel; }
    }
    public int Level
    {
        set { level = value; }
        get { return level; }
    }
    public float Fire
    {
        set { fire = value; }
        get { return fire; }
    }
    public float MaxFire
    {
        set { maxFire = value; }
        get { return maxFire; }
    }
    /// <summary>
    /// The count is stored as given; nothing here increments it or limits it.
    /// </summary>
    public int ResetNum
    {
        set { resetNum = value; }
        get { return resetNum; }
    }
    #endregion
}
