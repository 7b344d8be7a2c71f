/*
 * Keeps the weapon catalogue in static lists. On Start it records owned weapons from SaveLoad,
 * loads base stats and per-level increments from two JSON resources, and derives the displayed
 * stats. JsonRead builds weaponList with saved part levels from PlayerPrefs. JsonRead1 then
 * attaches the increments to matching IDs and calls OnDataUpdate, so the two must run in that
 * order. OnDataUpdate recomputes every derived value from the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class WeaponData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach instance methods such as GetWeaponType through it.
    /// </summary>
    public static WeaponData _intance;
    public static int maxLevel = 18;
    /// <summary>
    /// Number of star icons each card creates and shows.
    /// </summary>
    public static int maxStar = 9;
    /// <summary>
    /// IDs of owned weapons, appended by UpdateHave and by WeaponCard when a weapon is obtained.
    /// </summary>
    public static List<int> haveWeaponList = new List<int>();
    public static List<Weapon> weaponList = new List<Weapon>();

    public static Weapon weapon1Max;
    public static Weapon weapon2Max;
    public static Weapon thisWeapon;

    void Awake()
    {
        _intance = this;
    }
    // Use this for initialization
    void Start()
    {
        UpdateHave();
        // The JSON files are read only when LogoManger.KAI is false; otherwise weaponList stays as
        // it is, and the two lookups below may return null.
        if (!LogoManger.KAI)
        {
            JsonRead();
            JsonRead1();
        }
        weapon1Max = Get1Weapon();
        weapon2Max = Get2Weapon();
    }

    private void JsonRead()
    {
        string s = Resources.Load("WeaponData").ToString();
        var jsonData = JSON.Parse(s);
        var sum = jsonData.AsArray;
        foreach (JSONNode itemJson in sum)
        {
            Weapon weapon = new Weapon();       
            weapon.ID = itemJson["ID"].AsInt;
            weapon.Name = (string)itemJson["name"];
            weapon.Type = itemJson["type"].AsInt;
            weapon.Price = itemJson["price"].AsInt;
            weapon.LoadingTime = itemJson["reloadTime"].AsFloat;
            weapon.Star = itemJson["star"].AsInt;
            weapon.Crit = itemJson["crit"].AsFloat;
            weapon.FiringRate = itemJson["firingRate"].AsFloat;
            weapon.Cartridge = itemJson["cartridge"].AsFloat;
            weapon.Accurate = itemJson["accurate"].AsFloat;
            weapon.Damage = itemJson["damage"].AsFloat;
            weapon.Recoil = itemJson["recoil"].AsFloat;
            weapon.ResetNum = 0;
            weapon.MaxDamageparameter = weapon.Damage;

            // Only the row whose index plus one equals the weapon ID matches. Keys take the form
            // ID + "Weapon" + slot, for example "3Weapon4" for weapon 3's bullet level. Slots 0–5
            // hold part levels and slot 6 holds the reset count. The inner loop repeats the same
            // reads for each column.
            for (int i = 0; i < SaveLoad.weapon.GetLength(0); i++)
            {
                for (int j = 0; j < SaveLoad.weapon.GetLength(1); j++)
                {
                    if (i + 1 == weapon.ID)
                    {
                        weapon.SightsLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 0); weapon.GunbodyLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 1); weapon.MagazineLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 2); weapon.MuzzleLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 3); weapon.BulletLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 4); weapon.GunstockLevel = PlayerPrefs.GetInt((i + 1) + "Weapon" + 5); weapon.ResetNum = PlayerPrefs.GetInt((i + 1) + "Weapon" + 6);
                    }
                }
            }

            // Damage scales by stars divided by firing rate, using the saved stars or the
            // catalogue star when none are saved. For example, a base of 30, 3 stars and a rate of
            // 10 give 9.
            if (SaveLoad.weaponStar[weapon.ID - 1] != 0)
            {
                weapon.Damage = weapon.MaxDamageparameter * SaveLoad.weaponStar[weapon.ID - 1] / weapon.FiringRate;
            }
            else
            {
                weapon.Damage = weapon.MaxDamageparameter * weapon.Star / weapon.FiringRate;
            }
            // Level is the sum of the six part levels; WeaponCard compares it with maxLevel.
            weapon.Level = weapon.SightsLevel + weapon.GunbodyLevel + weapon.MagazineLevel + weapon.MuzzleLevel + weapon.BulletLevel + weapon.GunstockLevel;
            weaponList.Add(weapon);
        }
    }

    private void JsonRead1()
    {
        string s = Resources.Load("WeaponUpgrade").ToString();
        var jsonData = JSON.Parse(s);
        var sum = jsonData.AsArray;
        foreach (JSONNode itemJson in sum)
        {
            foreach (Weapon weapon in weaponList)
            {
                if (weapon.ID == itemJson["ID"].AsInt)
                {
                    weapon.CritAdd = itemJson["critAdd"].AsFloat;
                    weapon.FiringRateAdd = itemJson["firingRateAdd"].AsFloat;
                    weapon.CartridgeAdd = itemJson["cartridgeAdd"].AsFloat;
                    // Accuracy and recoil increments are negated, so each upgrade level lowers
                    // those stats.
                    weapon.AccurateAdd = -itemJson["accurateAdd"].AsFloat;
                    weapon.DamageAdd = itemJson["damageAdd"].AsFloat;
                    weapon.RecoilAdd = -itemJson["recoilAdd"].AsFloat;
                    if (SaveLoad.weaponStar[weapon.ID - 1] != 0)
                    {
                        // The file's damageAdd is replaced here: each bullet level adds a quarter
                        // of one star's worth of damage.
                        weapon.DamageAdd = weapon.Damage / SaveLoad.weaponStar[weapon.ID - 1] / 4f;
                    }
                    else
                    {
                        weapon.DamageAdd = weapon.Damage / weapon.Star / 4f;
                    }
                }
            }
        }
        OnDataUpdate();
    }

    //界面上显示的数值计算
    public void OnDataUpdate()
    {
        // Damage is rebuilt from MaxDamageparameter each time, so repeated calls do not compound.
        foreach (Weapon weapon in weaponList)
        {
            if (SaveLoad.weaponStar[weapon.ID - 1] != 0)
            {
                weapon.Damage = weapon.MaxDamageparameter * SaveLoad.weaponStar[weapon.ID - 1] / weapon.FiringRate;
            }
            else
            {
                weapon.Damage = weapon.MaxDamageparameter * weapon.Star / weapon.FiringRate;
            }
            if (SaveLoad.weaponStar[weapon.ID - 1] != 0)
            {
                weapon.DamageAdd = weapon.Damage / SaveLoad.weaponStar[weapon.ID - 1] / 4f;
            }
            else
            {
                weapon.DamageAdd = weapon.Damage / weapon.Star / 4f;
            }

            weapon.NowDamage = weapon.Damage + weapon.DamageAdd * weapon.BulletLevel;
            weapon.NowFiringRate = weapon.FiringRate + weapon.FiringRateAdd * weapon.GunbodyLevel;
            weapon.NowCartridge = weapon.Cartridge + weapon.CartridgeAdd * weapon.MagazineLevel;
            // Crit is stored as a percentage.
            weapon.NowCrit = (weapon.Crit + weapon.CritAdd * weapon.SightsLevel) * 100;
            weapon.NowAccurate = weapon.Accurate + weapon.AccurateAdd * weapon.MuzzleLevel;
            weapon.NowRecoil = weapon.Recoil + weapon.RecoilAdd * weapon.GunstockLevel;
            // Fire is the damage of one full magazine divided by the time to empty it and reload.
            // For example, damage 10, 30 rounds, rate 10 and reload 1 give 300 / (3 + 1) = 75.
            weapon.Fire = weapon.NowDamage * weapon.NowCartridge / (weapon.NowCartridge / weapon.NowFiringRate + weapon.LoadingTime);
            // MaxFire assumes nine stars and level 3 on the bullet, magazine and gunbody parts,
            // rounded to a whole number.
            weapon.MaxFire = GameUtils.GetRoundFloat((weapon.MaxDamageparameter * 9 / weapon.FiringRate + weapon.DamageAdd * 3) * (weapon.Cartridge + weapon.CartridgeAdd * 3) / ((weapon.Cartridge + weapon.CartridgeAdd * 3) / (weapon.FiringRate + weapon.FiringRateAdd * 3) + weapon.LoadingTime), 0);
        }
    }

    public void UpdateHave()
    {
        // Appends each owned ID to haveWeaponList. IDs 1–8 raise the highest assault ID, and IDs 9
        // and up raise the highest sniper ID.
        for (int i = 0; i < SaveLoad.weapon.GetLength(0); i++)
        {
            if (SaveLoad.weapon[i, 7] == 1)
            {
                haveWeaponList.Add(i + 1);
                if (i + 1 < 9 && i + 1 > SaveLoad.haveAssaultMaxID)
                {
                    SaveLoad.haveAssaultMaxID = i + 1;
                }
                else if (i + 1 >= 9 && i + 1 > SaveLoad.haveSniperMaxID)
                {
                    SaveLoad.haveSniperMaxID = i + 1;
                }
            }

        }
       
    }

    public string GetWeaponName(int id)
    {
        return SaveLoad.weaponName[id - 1];
    }

    /// <summary>
    /// Returns weapon 8, or null if it is not in weaponList; Get2Weapon does the same for ID 16.
    /// </summary>
    public Weapon Get1Weapon()
    {
        foreach (Weapon weapon in weaponList)
        {
            if (weapon.ID == 8)
            {
                return weapon;
            }
        }
        return null;
    }

    public Weapon Get2Weapon()
    {
        foreach (Weapon weapon in weaponList)
        {
            if (weapon.ID == 16)
            {
                return weapon;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 when no loaded weapon has the ID, so an empty or unknown slot compares as type 0.
    /// </summary>
    public int GetWeaponType(int i)
    {
        foreach (Weapon weapon in WeaponData.weaponList)
        {
            if (weapon.ID == i)
            {
                return weapon.Type;
            }
        }
        return 0;
    }

}
