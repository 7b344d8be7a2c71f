/*
 * Shows one weapon's card when enabled: the weapon is picked from ButtonClick.Level_G, its labels
 * and stats are filled in, and a 3D model is placed under the Weapon slot. Init runs on the first
 * Update after each enable; OnDisable destroys the model and resets the flags so the next enable
 * rebuilds everything. Owned weapons show current stats, others computed max-level stats. The
 * compare button swaps this panel for the compare panel.
 */
using UnityEngine;

public class WeaponShow2 : MonoBehaviour
{

    UILabel name;
    UILabel type;
    Transform weaponPos;

    /// <summary>
    /// Kept between enables; a Level_G outside 61 to 64 leaves the previous weapon in place.
    /// </summary>
    Weapon weapon;
    public GameObject weaponShow;
    public GameObject compare;
    GameObject go;

    //武器属性相关参数
    UILabel state;
    UILabel hl;
    UILabel hdsj;
    UILabel ss;
    UILabel jzd;
    UILabel sh;
    UILabel bjl;
    UILabel dj;
    UILabel hzl;
    UIButton btnCompare;
    bool isHave;
    UISprite top;
    UILabel character;

    /// <summary>
    /// True until Init has run for the current enable.
    /// </summary>
    bool isShow = true;

    void Awake()
    {
        name = transform.Find("Name").GetComponent<UILabel>();
        type = transform.Find("Type").GetComponent<UILabel>();
        weaponPos = transform.Find("Weapon/Weapon/Weapon").GetComponent<Transform>();
        //武器属性相关参数
        state = transform.Find("state").GetComponent<UILabel>();
        hl = transform.Find("HL/Label").GetComponent<UILabel>();
        hdsj = transform.Find("HDSJ/Label").GetComponent<UILabel>();
        ss = transform.Find("SS/Label").GetComponent<UILabel>();
        jzd = transform.Find("JZD/Label").GetComponent<UILabel>();
        sh = transform.Find("SH/Label").GetComponent<UILabel>();
        bjl = transform.Find("BJL/Label").GetComponent<UILabel>();
        dj = transform.Find("DJ/Label").GetComponent<UILabel>();
        hzl = transform.Find("HZL/Label").GetComponent<UILabel>();
        btnCompare = transform.Find("CompareButton").GetComponent<UIButton>();

        top = transform.Find("top").GetComponent<UISprite>();
        character = transform.Find("character").GetComponent<UILabel>();

        EventDelegate eventDel = new EventDelegate(this, "OnCompare");
        btnCompare.onClick.Add(eventDel);
    }
    void OnDisable()
    {
        // Destroys the model Init instantiated and re-arms Init for the next enable.
        Destroy(go);
        isShow = true;
        isHave = false;
    }
    void Update()
    {
        if (isShow)
        {
            Init();
            isShow = false;
        }
    }

    void Init()
    {
        // Levels 61, 62, 63 and 64 map to weaponList indices 3, 11, 4 and 5.
        switch (ButtonClick.Level_G)
        {
            case 61:
                weapon = WeaponData.weaponList[3];
                break;
            case 62:
                weapon = WeaponData.weaponList[11];
                break;
            case 63:
                weapon = WeaponData.weaponList[4];
                break;
            case 64:
                weapon = WeaponData.weaponList[5];
                break;
        }
        switch (weapon.ID)
        {
            case 1:
                character.text = "";
                break;
            case 2:
                character.text = "";
                break;
            case 3:
                character.text = "";
                break;
            case 4:
                character.text = "武器特性：极高的射速";
                break;
            case 5:
                character.text = "武器特性：击杀掉落金币";
                break;
            case 6:
                character.text = "武器特性：击杀掉落钻石";
                break;
            case 7:
                character.text = "武器特性：极高的射速";
                break;
            case 8:
                character.text = "";
                break;
            case 9:
                character.text = "";
                break;
            case 10:
                character.text = "";
                break;
            case 11:
                character.text = "";
                break;
            case 12:
                character.text = "武器特性：可击穿盾牌";
                break;
            case 13:
                character.text = "武器特性：击杀掉落金币";
                break;
            case 14:
                character.text = "武器特性：击杀掉落钻石";
                break;
            case 15:
                character.text = "武器特性：可击穿盾牌";
                break;
            case 16:
                character.text = "";
                break;
            case 17:
                character.text = "武器特性：极高的射速";
                break;
            case 18:
                character.text = "武器特性：范围爆炸伤害";
                break;
        }
        // weaponStar is indexed by ID minus 1: stars 1 to 3 give a blue frame, 4 to 6 purple and 7
        // to 9 orange; other values leave the sprite unchanged.
        switch (SaveLoad.weaponStar[weapon.ID - 1])
        {
            case 1:
                top.spriteName = "img_blue";
                break;
            case 2:
                top.spriteName = "img_blue";
                break;
            case 3:
                top.spriteName = "img_blue";
                break;
            case 4:
                top.spriteName = "img_purple";
                break;
            case 5:
                top.spriteName = "img_purple";
                break;
            case 6:
                top.spriteName = "img_purple";
                break;
            case 7:
                top.spriteName = "img_orange";
                break;
            case 8:
                top.spriteName = "img_orange";
                break;
            case 9:
                top.spriteName = "img_orange";
                break;
        }

        name.text = "【 " + weapon.Name + " 】";
        switch (weapon.Type)
        {
            case 1:
                type.text = "突击枪";
                if (weapon.ID == 17)
                {
                    type.text = "重机枪";
                }
                break;
            case 2:
                type.text = "狙击枪";
                if (weapon.ID == 18)
                {
                    type.text = "爆破弩";
                }
                break;
        }

        // Shows MaxFire by default; an owned weapon overwrites it with Fire below.
        hl.text = GameUtils.GetRoundFloat(weapon.MaxFire, 0).ToString();

        // A match in haveWeaponList switches every label to the weapon's current values and sets
        // isHave.
        foreach (int i in WeaponData.haveWeaponList)
        {
            if (i == weapon.ID)
            {
                state.text = "武器当前属性";
                hl.text = GameUtils.GetRoundFloat(weapon.Fire, 0).ToString();
                hdsj.text = GameUtils.GetRoundFloat(weapon.LoadingTime, 2) + "S";
                ss.text = GameUtils.GetRoundFloat(weapon.NowFiringRate, 2) + "/S";
                jzd.text = GameUtils.GetRoundFloat(weapon.NowAccurate, 2) + "";
                sh.text = GameUtils.GetRoundFloat(weapon.NowDamage, 0) + "";
                bjl.text = GameUtils.GetRoundFloat(weapon.NowCrit, 0) + "%";
                dj.text = GameUtils.GetRoundFloat(weapon.NowCartridge, 0) + "发/弹夹";
                hzl.text = GameUtils.GetRoundFloat(weapon.NowRecoil, 2) + "";
                isHave = true;
                break;
            }
        }
        // Unowned weapons show base plus three times the per-level Add. For example, FiringRate 8
        // with FiringRateAdd 0.5 shows 9.5/S, and Crit 0.05 with CritAdd 0.01 shows 8%.
        if (!isHave)
        {
            state.text = "武器满级属性";
            hdsj.text = GameUtils.GetRoundFloat(weapon.LoadingTime, 2) + "S";
            ss.text = GameUtils.GetRoundFloat((weapon.FiringRateAdd * 3.0f + weapon.FiringRate), 2) + "/S";
            jzd.text = GameUtils.GetRoundFloat((weapon.AccurateAdd * 3.0f + weapon.Accurate), 2) + "";
            // Damage is MaxDamageparameter times 9 divided by FiringRate, plus three times
            // DamageAdd.
            sh.text = GameUtils.GetRoundFloat(weapon.MaxDamageparameter * 9.0f / weapon.FiringRate + weapon.DamageAdd * 3, 0) + "";
            bjl.text = GameUtils.GetRoundFloat((weapon.CritAdd * 3.0f + weapon.Crit) * 100, 0) + "%";
            dj.text = GameUtils.GetRoundFloat((weapon.CartridgeAdd * 3.0f + weapon.Cartridge), 0) + "发/弹夹";
            hzl.text = GameUtils.GetRoundFloat((weapon.RecoilAdd * 3.0f + weapon.Recoil), 2) + "";
        }
        // The model prefab is loaded from "WeaponShow/" plus the weapon ID and reset to the slot's
        // origin at unit scale.
        go = Instantiate(Resources.Load("WeaponShow/" + weapon.ID)) as GameObject;
        go.transform.parent = weaponPos;
        go.transform.localPosition= Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        // Every part goes on layer 11, except models 7 and 15 (their clone names), which go on
        // layer 31.
        foreach (Transform child in go.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 11;
            if (go.name == "7(Clone)" || go.name == "15(Clone)")
            {
                child.gameObject.layer = 31;
            }
        }
        // Comparing is disabled and greyed for a weapon equipped in either slot, and for ID 18.
        if (weapon.ID == SaveLoad.useWeapon1 || weapon.ID == SaveLoad.useWeapon2)
        {
            btnCompare.enabled = false;
            btnCompare.gameObject.GetComponent<UISprite>().color = Color.gray;
        }
        else if(weapon.ID == 18) {
            btnCompare.enabled = false;
            btnCompare.gameObject.GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            btnCompare.enabled = true;
            btnCompare.gameObject.GetComponent<UISprite>().color = Color.white;
        }
    }
    public void HideUI()
    {
        weaponShow.SetActive(false);
    }
    void OnCompare()
    {
        weaponShow.SetActive(false);
        compare.SetActive(true);
    }
}
