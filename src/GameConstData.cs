/*
 * Maps each DATA_TYPE to the cache key of its data table and loads that table through LoaderLib's
 * Hash<T>.LoadFromCache. The caller chooses T, so it should be the row class that matches the
 * table, such as WeaponData for WEAPON_DATA.
 */
using ShootGame.Datas.Enemy;
using ShootGame.Datas.Texts;
using ShootGame.Datas.Wave;
using ShootGame.Datas.Weapon;
using UnityEngine;

public static class GameConstData
{
    public enum DATA_TYPE 
    {
        WEAPON_DATA,
        WEAPON_UPGRADE,
        ENEMY_INFO,
        ARMSERVICES_DATA,
        GAME_TEXT,
        CHECK_POINT_0,
        CHECK_POINT
    }

    /// <summary>
    /// Returns whatever LoadFromCache gives for the key. A value with no matching case leaves thash
    /// null.
    /// </summary>
    public static LoaderLib.Datas.Hash<T> GetHashByName<T>(DATA_TYPE type)
    {
        LoaderLib.Datas.Hash<T> thash = null;

        switch (type)
        {
            case DATA_TYPE.WEAPON_DATA:                
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("WeaponData");
                break;

            case DATA_TYPE.WEAPON_UPGRADE:                
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("WeaponUpgrade");
                break;

            case DATA_TYPE.ENEMY_INFO:                
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("EnemyInfo");
                break;

            case DATA_TYPE.ARMSERVICES_DATA:
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("Armservices");
                break;

            case DATA_TYPE.GAME_TEXT:
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("GameText");
                break;

            case DATA_TYPE.CHECK_POINT_0:
                // The CHECK_POINT_0 and CHECK_POINT keys differ in more than the digit
                // ("Checkpoint0" against "CheckPoint"), so each key must be spelled exactly as the
                // cache stores it.
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("Checkpoint0");
                break;

            case DATA_TYPE.CHECK_POINT:
                thash = LoaderLib.Datas.Hash<T>.LoadFromCache("CheckPoint");
                break;
            default:
                break;
        }

        return thash;
    }

}
