/*
 * Shows a side-by-side stat comparison between the weapon currently equipped in the matching slot
 * (weapon1, left column) and the weapon picked in the store (weapon2, right column), and lets the
 * player equip or buy the picked one. Awake caches every widget and binds the four buttons; each
 * OnEnable runs Init to pick both weapons and then OnMax, so the panel opens on the max-stat view.
 * OnNow and OnMax fill both columns from current or max stats and then call WeaponChange, which
 * reads the label text back to draw difference arrows. OnZB either equips an owned weapon or
 * charges gold or diamonds, and ZB saves the new loadout and closes the panel.
 */
using UnityEngine;

public class CompareUI : MonoBehaviour {

    public GameObject promptUI;
    /// <summary>
    /// Activated by OnZB when the player cannot afford weapon2.
    /// </summary>
    public GameObject topUpUI;

    /// <summary>
    /// Buttons bound in Awake to OnClose, OnNow, OnMax and OnZB.
    /// </summary>
    UIButton btnClose;
    UIButton btnNow;
    UIButton btnMax;
    UIButton btnZB;

    UISprite useWeapon;
    UISprite nowWeapon;
    /// <summary>
    /// Arrow icons for the right column, one per stat row; WeaponChange hides them or sets their
    /// sprite to "up" or "down".
    /// </summary>
    UISprite hlSprite;
    UISprite shSprite;
    UISprite bjSprite;
    UISprite ssSprite;
    UISprite djSprite;
    UISprite tdSprite;
    UISprite jzSprite;
    UISprite hzlSprite;

    /// <summary>
    /// The use* labels form the left column (weapon1), the now* labels the right column (weapon2),
    /// and the change* labels show the size of the difference next to each arrow.
    /// </summary>
    UILabel mainHand;
    UILabel useName;
    UILabel useType;
    UILabel nowName;
    UILabel nowType;
    UILabel useHL;
    UILabel useSH;
    UILabel useBJ;
    UILabel useSS;
    UILabel useDJ;
    UILabel useTD;
    UILabel useJZ;
    UILabel useHZL;
    UILabel nowHL;
    UILabel nowSH;
    UILabel nowBJ;
    UILabel nowSS;
    UILabel nowDJ;
    UILabel nowTD;
    UILabel nowJZ;
    UILabel nowHZL;
    UILabel changeHL;
    UILabel changeSH;
    UILabel changeBJ;
    UILabel changeSS;
    UILabel changeDJ;
    UILabel changeTD;
    UILabel changeJZ;
    UILabel changeHZL;

    /// <summary>
    /// weapon1 is the equipped weapon whose Type matches weapon2; weapon2 is the weapon being
    /// inspected.
    /// </summary>
    Weapon weapon1;
    Weapon weapon2;

    /// <summary>
    /// Set true by OnNow or OnZB once weapon2's ID is found in haveWeaponList, and read by OnZB to
    /// skip payment; OnEnable clears it.
    /// </summary>
    bool isHave;

    /// <summary>
    /// Crit values are kept as numbers here because the BJ labels end in "%", which float.Parse in
    /// WeaponChange could not read back.
    /// </summary>
    float BJ1;
    float BJ2;

    void Awake()
    {
        // Each path must exist under this object; if Find returns null, the chained GetComponent
        // call throws NullReferenceException.
        btnClose = transform.Find("BG/Close").GetComponent<UIButton>();
        btnNow = transform.Find("BG/Nowattribute").GetComponent<UIButton>();
        btnMax = transform.Find("BG/Maxattribute").GetComponent<UIButton>();
        btnZB = transform.Find("BG/ZB").GetComponent<UIButton>();
        useWeapon = transform.Find("BG/LeftWeapon").GetComponent<UISprite>();
        nowWeapon = transform.Find("BG/RightWeapon").GetComponent<UISprite>();
        hlSprite = transform.Find("BG/Right/HL/Sprite").GetComponent<UISprite>();
        shSprite = transform.Find("BG/Right/SH/Sprite").GetComponent<UISprite>();
        bjSprite = transform.Find("BG/Right/BJ/Sprite").GetComponent<UISprite>();
        ssSprite = transform.Find("BG/Right/SS/Sprite").GetComponent<UISprite>();
        djSprite = transform.Find("BG/Right/DJ/Sprite").GetComponent<UISprite>();
        tdSprite = transform.Find("BG/Right/TD/Sprite").GetComponent<UISprite>();
        jzSprite = transform.Find("BG/Right/JZ/Sprite").GetComponent<UISprite>();
        hzlSprite = transform.Find("BG/Right/HZL/Sprite").GetComponent<UISprite>();

        mainHand = transform.Find("BG/MainHand").GetComponent<UILabel>();
        useName = transform.Find("BG/UseName").GetComponent<UILabel>();
        useType = transform.Find("BG/UseType").GetComponent<UILabel>();
        nowName = transform.Find("BG/NowName").GetComponent<UILabel>();
        nowType = transform.Find("BG/NowType").GetComponent<UILabel>();
        useHL = transform.Find("BG/Left/HL/Label").GetComponent<UILabel>();
        useSH = transform.Find("BG/Left/SH/Label").GetComponent<UILabel>();
        useBJ = transform.Find("BG/Left/BJ/Label").GetComponent<UILabel>();
        useSS = transform.Find("BG/Left/SS/Label").GetComponent<UILabel>();
        useDJ = transform.Find("BG/Left/DJ/Label").GetComponent<UILabel>();
        useTD = transform.Find("BG/Left/TD/Label").GetComponent<UILabel>();
        useJZ = transform.Find("BG/Left/JZ/Label").GetComponent<UILabel>();
        useHZL = transform.Find("BG/Left/HZL/Label").GetComponent<UILabel>();
        nowHL = transform.Find("BG/Right/HL/Label").GetComponent<UILabel>();
        nowSH = transform.Find("BG/Right/SH/Label").GetComponent<UILabel>();
        nowBJ = transform.Find("BG/Right/BJ/Label").GetComponent<UILabel>();
        nowSS = transform.Find("BG/Right/SS/Label").GetComponent<UILabel>();
        nowDJ = transform.Find("BG/Right/DJ/Label").GetComponent<UILabel>();
        nowTD = transform.Find("BG/Right/TD/Label").GetComponent<UILabel>();
        nowJZ = transform.Find("BG/Right/JZ/Label").GetComponent<UILabel>();
        nowHZL = transform.Find("BG/Right/HZL/Label").GetComponent<UILabel>();
        changeHL = transform.Find("BG/Right/HL/Label1").GetComponent<UILabel>();
        changeSH = transform.Find("BG/Right/SH/Label1").GetComponent<UILabel>();
        changeBJ = transform.Find("BG/Right/BJ/Label1").GetComponent<UILabel>();
        changeSS = transform.Find("BG/Right/SS/Label1").GetComponent<UILabel>();
        changeDJ = transform.Find("BG/Right/DJ/Label1").GetComponent<UILabel>();
        changeTD = transform.Find("BG/Right/TD/Label1").GetComponent<UILabel>();
        changeJZ = transform.Find("BG/Right/JZ/Label1").GetComponent<UILabel>();
        changeHZL = transform.Find("BG/Right/HZL/Label1").GetComponent<UILabel>();

        // NGUI's EventDelegate looks the handler up by method name, so these strings must match
        // the method names exactly.
        EventDelegate eventDelegate = new EventDelegate(this, "OnClose");
        btnClose.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "OnNow");
        btnNow.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "OnMax");
        btnMax.onClick.Add(eventDelegate);
        eventDelegate = new EventDelegate(this, "OnZB");
        btnZB.onClick.Add(eventDelegate);
    }

    void OnEnable()
    {
        // Init must come first because OnMax reads weapon1 and weapon2.
        Init();
        OnMax();
        isHave = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resolves both weapons and fills the name, icon and type labels, which do not change between
    /// the current and max views.
    /// </summary>
    void Init()
    {
        weapon2 = WeaponData.thisWeapon;

        // Slot 1 is checked first, so if both slots hold this Type, the slot-1 weapon is compared;
        // if neither matches, weapon1 and mainHand keep their previous values.
        if (WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1) == weapon2.Type)
        {
            // The loop has no break, so if two list entries share the ID, the last one wins.
            foreach (var tempWeapon in WeaponData.weaponList)
            {
                if (SaveLoad.useWeapon1 == tempWeapon.ID)
                {
                    weapon1 = tempWeapon;
                    mainHand.text = "主手";
                }
            }
            
        }
        else if (WeaponData._intance.GetWeaponType(SaveLoad.useWeapon2) == weapon2.Type)
        {
            foreach (var tempWeapon in WeaponData.weaponList)
            {
                if (SaveLoad.useWeapon2 == tempWeapon.ID)
                {
                    weapon1 = tempWeapon;
                    mainHand.text = "副手";
                }
            }
        }

        // The icon sprite is named by the numeric ID, e.g. ID 17 gives sprite "17".
        useWeapon.spriteName = "" + weapon1.ID;
        useName.text = "【" + weapon1.Name + "】";
        // Type 1 and 2 get a base label, and IDs 17 and 18 override it; any other Type leaves
        // useType showing its previous text.
        switch (weapon1.Type)
        {
            case 1:
                useType.text = "突击枪";
                if (weapon1.ID == 17) useType.text = "重机枪";
                break;
            case 2:
                useType.text = "狙击枪";
                if (weapon1.ID == 18) useType.text = "爆破弩";
                break;
        }
        nowWeapon.spriteName = "" + weapon2.ID;
        nowName.text = "【" + weapon2.Name + "】";
        switch (weapon2.Type)
        {
            case 1:
                nowType.text = "突击枪";
                if (weapon2.ID == 17) nowType.text = "重机枪";
                break;
            case 2:
                nowType.text = "狙击枪";
                if (weapon2.ID == 18) nowType.text = "爆破弩";
                break;
        }
    }

    /// <summary>
    /// Fills the left column from weapon1's current (Now*) stats, rounded to 0 or 2 places per row.
    /// </summary>
    void Weapon1()//使用武器当前属性
    {
        useHL.text = GameUtils.GetRoundFloat(weapon1.Fire, 0) + "";
        useSH.text = "" + GameUtils.GetRoundFloat(weapon1.NowDamage, 0);
        // BJ1 holds the same rounded figure the label shows.
        BJ1 = GameUtils.GetRoundFloat(weapon1.NowCrit, 0);
        useBJ.text = GameUtils.GetRoundFloat(weapon1.NowCrit, 0) + "%";
        useSS.text = "" + GameUtils.GetRoundFloat(weapon1.NowFiringRate, 2);
        useDJ.text = "" + GameUtils.GetRoundFloat(weapon1.NowCartridge, 0);
        useTD.text = "" + GameUtils.GetRoundFloat(weapon1.LoadingTime, 2);
        useJZ.text = "" + GameUtils.GetRoundFloat(weapon1.NowAccurate, 2);
        useHZL.text = "" + GameUtils.GetRoundFloat(weapon1.NowRecoil, 2);
    }

    /// <summary>
    /// Fills the left column with max stats, mostly computed as the base value plus three times the
    /// matching *Add increment.
    /// </summary>
    void Weapon1Max()
    {
        useHL.text = GameUtils.GetRoundFloat(weapon1.MaxFire, 0) + "";
        // Max damage is MaxDamageparameter * 9 / FiringRate + DamageAdd * 3; e.g. 10 * 9 / 0.5 + 4
        // * 3 = 192.
        useSH.text = GameUtils.GetRoundFloat(weapon1.MaxDamageparameter * 9 / weapon1.FiringRate + weapon1.DamageAdd * 3, 0) + "";
        // Unlike Weapon1, BJ1 is stored unrounded here, so the crit difference is taken before
        // rounding; e.g. Crit 0.05 and CritAdd 0.01 give (0.03 + 0.05) * 100 = 8.
        BJ1 = (weapon1.CritAdd * 3 + weapon1.Crit) * 100;
        useBJ.text = GameUtils.GetRoundFloat((weapon1.CritAdd * 3 + weapon1.Crit) * 100, 0) + "%";
        useSS.text = "" + GameUtils.GetRoundFloat(weapon1.FiringRateAdd * 3 + weapon1.FiringRate, 2);
        useDJ.text = "" + GameUtils.GetRoundFloat(weapon1.CartridgeAdd * 3 + weapon1.Cartridge, 0);
        // LoadingTime has no max variant, so both views show the same value.
        useTD.text = "" + GameUtils.GetRoundFloat(weapon1.LoadingTime, 2);
        useJZ.text = "" + GameUtils.GetRoundFloat(weapon1.AccurateAdd * 3 + weapon1.Accurate, 2);
        useHZL.text = "" + GameUtils.GetRoundFloat(weapon1.RecoilAdd * 3 + weapon1.Recoil, 2);
    }

    /// <summary>
    /// Fills the right column from weapon2's current stats, mirroring Weapon1 with the same
    /// rounding.
    /// </summary>
    void Weapon2()//所选武器当前属性
    {
        nowSH.text = GameUtils.GetRoundFloat(weapon2.NowDamage, 0) + "";
        nowHL.text = GameUtils.GetRoundFloat(weapon2.Fire, 0) + "";
        nowBJ.text = GameUtils.GetRoundFloat(weapon2.NowCrit, 0) + "%";
        nowSS.text = "" + GameUtils.GetRoundFloat(weapon2.NowFiringRate, 2);
        nowDJ.text = "" + GameUtils.GetRoundFloat(weapon2.NowCartridge, 0);
        nowTD.text = "" + GameUtils.GetRoundFloat(weapon2.LoadingTime, 2);
        nowJZ.text = "" + GameUtils.GetRoundFloat(weapon2.NowAccurate, 2);
        nowHZL.text = "" + GameUtils.GetRoundFloat(weapon2.NowRecoil, 2);
        BJ2 = GameUtils.GetRoundFloat(weapon2.NowCrit, 0);
    }

    /// <summary>
    /// Same body as Weapon2; OnNow calls this one when weapon2 is owned.
    /// </summary>
    void Weapon2Have()//所选武器当前属性
    {
        nowSH.text = GameUtils.GetRoundFloat(weapon2.NowDamage, 0) + "";
        nowHL.text = GameUtils.GetRoundFloat(weapon2.Fire, 0) + "";
        nowBJ.text = GameUtils.GetRoundFloat(weapon2.NowCrit, 0) + "%";
        nowSS.text = "" + GameUtils.GetRoundFloat(weapon2.NowFiringRate, 2);
        nowDJ.text = "" + GameUtils.GetRoundFloat(weapon2.NowCartridge, 0);
        nowTD.text = "" + GameUtils.GetRoundFloat(weapon2.LoadingTime, 2);
        nowJZ.text = "" + GameUtils.GetRoundFloat(weapon2.NowAccurate, 2);
        nowHZL.text = "" + GameUtils.GetRoundFloat(weapon2.NowRecoil, 2);
        BJ2 = GameUtils.GetRoundFloat(weapon2.NowCrit, 0);
    }

    /// <summary>
    /// Right-column counterpart of Weapon1Max, using the same formulas on weapon2.
    /// </summary>
    void weapon2Max()
    {
        nowHL.text = GameUtils.GetRoundFloat(weapon2.MaxFire, 0)+"";
        nowSH.text = GameUtils.GetRoundFloat(weapon2.MaxDamageparameter * 9 / weapon2.FiringRate + weapon2.DamageAdd * 3, 0) + "";
        BJ2 = (weapon2.CritAdd * 3 + weapon2.Crit) * 100;
        nowBJ.text = GameUtils.GetRoundFloat((weapon2.CritAdd * 3 + weapon2.Crit) * 100, 0) + "%";
        nowSS.text = "" + GameUtils.GetRoundFloat(weapon2.FiringRateAdd * 3 + weapon2.FiringRate, 2);
        nowDJ.text = "" + GameUtils.GetRoundFloat(weapon2.CartridgeAdd * 3 + weapon2.Cartridge, 0);
        nowTD.text = "" + GameUtils.GetRoundFloat(weapon2.LoadingTime, 2);
        nowJZ.text = "" + GameUtils.GetRoundFloat(weapon2.AccurateAdd * 3 + weapon2.Accurate, 2);
        nowHZL.text = "" + GameUtils.GetRoundFloat(weapon2.RecoilAdd * 3 + weapon2.Recoil, 2);
    }

    /// <summary>
    /// Must run after both columns are filled, because most rows parse the displayed text and so
    /// compare rounded values. A difference smaller than the display precision hides the arrow;
    /// e.g. nowSS "1.25" against useSS "1.2" shows "up" with 0.05.
    /// </summary>
    void WeaponChange()
    {
        // Zero difference hides both the arrow and the change label; otherwise the change label
        // shows the absolute difference and the arrow shows the direction.
        if (float.Parse(nowHL.text) - float.Parse(useHL.text) == 0)
        {
            hlSprite.enabled = false;
            changeHL.enabled = false;
        }
        else if (float.Parse(nowHL.text) - float.Parse(useHL.text) > 0)
        {
            hlSprite.enabled = true;
            changeHL.enabled = true;
            hlSprite.spriteName = "up";
            changeHL.text = "" + GameUtils.GetRoundFloat(float.Parse(nowHL.text) - float.Parse(useHL.text), 0);
        }
        else
        {
            hlSprite.enabled = true;
            changeHL.enabled = true;
            hlSprite.spriteName = "down";
            changeHL.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowHL.text) - float.Parse(useHL.text)), 0);
        }

        if (float.Parse(nowSH.text) - float.Parse(useSH.text) == 0)
        {
            shSprite.enabled = false;
            changeSH.enabled = false;
        }
        else if (float.Parse(nowSH.text) - float.Parse(useSH.text) > 0)
        {
            shSprite.enabled = true;
            changeSH.enabled = true;
            shSprite.spriteName = "up";
            changeSH.text = "" + GameUtils.GetRoundFloat(float.Parse(nowSH.text) - float.Parse(useSH.text), 0);
        }
        else
        {
            shSprite.enabled = true;
            changeSH.enabled = true;
            shSprite.spriteName = "down";
            changeSH.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowSH.text) - float.Parse(useSH.text)), 0);
        }

        // BJ compares the stored fields instead of parsing the "%" labels.
        if (BJ2 - BJ1 == 0)
        {
            bjSprite.enabled = false;
            changeBJ.enabled = false;
        }
        else if (BJ2 - BJ1 > 0)
        {
            bjSprite.enabled = true;
            changeBJ.enabled = true;
            bjSprite.spriteName = "up";
            changeBJ.text = "" + GameUtils.GetRoundFloat(BJ2 - BJ1, 0) + "%";
        }
        else
        {
            bjSprite.enabled = true;
            changeBJ.enabled = true;
            bjSprite.spriteName = "down";
            changeBJ.text = "" + GameUtils.GetRoundFloat(BJ1 - BJ2, 0) + "%";
        }

        if (float.Parse(nowSS.text) - float.Parse(useSS.text) == 0)
        {
            ssSprite.enabled = false;
            changeSS.enabled = false;
        }
        else if (float.Parse(nowSS.text) - float.Parse(useSS.text) > 0)
        {
            ssSprite.enabled = true;
            changeSS.enabled = true;
            ssSprite.spriteName = "up";
            changeSS.text = "" + GameUtils.GetRoundFloat(float.Parse(nowSS.text) - float.Parse(useSS.text), 2);
        }
        else
        {
            ssSprite.enabled = true;
            changeSS.enabled = true;
            ssSprite.spriteName = "down";
            changeSS.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowSS.text) - float.Parse(useSS.text)), 2);
        }

        if (float.Parse(nowDJ.text) - float.Parse(useDJ.text) == 0)
        {
            djSprite.enabled = false;
            changeDJ.enabled = false;
        }
        else if (float.Parse(nowDJ.text) - float.Parse(useDJ.text) > 0)
        {
            djSprite.enabled = true;
            changeDJ.enabled = true;
            djSprite.spriteName = "up";
            changeDJ.text = "" + GameUtils.GetRoundFloat(float.Parse(nowDJ.text) - float.Parse(useDJ.text), 0);
        }
        else
        {
            djSprite.enabled = true;
            changeDJ.enabled = true;
            djSprite.spriteName = "down";
            changeDJ.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowDJ.text) - float.Parse(useDJ.text)), 0);
        }

        // TD compares the weapons' raw LoadingTime and inverts the arrow, so a larger value shows
        // "down"; e.g. 2.5 against 2.0 shows "down" with 0.5.
        if (weapon2.LoadingTime - weapon1.LoadingTime == 0)
        {
            tdSprite.enabled = false;
            changeTD.enabled = false;
        }
        else if (weapon2.LoadingTime - weapon1.LoadingTime > 0)
        {
            tdSprite.enabled = true;
            changeTD.enabled = true;
            tdSprite.spriteName = "down";
            changeTD.text = "" + GameUtils.GetRoundFloat(weapon2.LoadingTime - weapon1.LoadingTime, 2);
        }
        else
        {
            tdSprite.enabled = true;
            changeTD.enabled = true;
            tdSprite.spriteName = "up";
            changeTD.text = "" + GameUtils.GetRoundFloat(-(weapon2.LoadingTime - weapon1.LoadingTime), 2);
        }

        // JZ and HZL also invert the arrow, so a higher right-column value shows "down".
        if (float.Parse(nowJZ.text) - float.Parse(useJZ.text) == 0)
        {
            jzSprite.enabled = false;
            changeJZ.enabled = false;
        }
        else if (float.Parse(nowJZ.text) - float.Parse(useJZ.text) > 0)
        {
            jzSprite.enabled = true;
            changeJZ.enabled = true;
            jzSprite.spriteName = "down";
            changeJZ.text = "" + GameUtils.GetRoundFloat(float.Parse(nowJZ.text) - float.Parse(useJZ.text), 2);
        }
        else
        {
            jzSprite.enabled = true;
            changeJZ.enabled = true;
            jzSprite.spriteName = "up";
            changeJZ.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowJZ.text) - float.Parse(useJZ.text)), 2);
        }

        if (float.Parse(nowHZL.text) - float.Parse(useHZL.text) == 0)
        {
            hzlSprite.enabled = false;
            changeHZL.enabled = false;
        }
        else if (float.Parse(nowHZL.text) - float.Parse(useHZL.text) > 0)
        {
            hzlSprite.enabled = true;
            changeHZL.enabled = true;
            hzlSprite.spriteName = "down";
            changeHZL.text = "" + GameUtils.GetRoundFloat(float.Parse(nowHZL.text) - float.Parse(useHZL.text), 2);
        }
        else
        {
            hzlSprite.enabled = true;
            changeHZL.enabled = true;
            hzlSprite.spriteName = "up";
            changeHZL.text = "" + GameUtils.GetRoundFloat(-(float.Parse(nowHZL.text) - float.Parse(useHZL.text)), 2);
        }
    }

    /// <summary>
    /// Only hides the panel; the next activation runs OnEnable again and rebuilds both columns.
    /// </summary>
    void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows current stats; weapon2 is checked against haveWeaponList before the right column is
    /// filled.
    /// </summary>
    void OnNow()
    {
        Weapon1();
        foreach (var tempWeapon in WeaponData.haveWeaponList)
        {
            if (tempWeapon == weapon2.ID)
            {
                Weapon2Have();
                isHave = true;
            }
        }
        if (!isHave)
        {
            Weapon2();
        }
        WeaponChange();
        // Setting defaultColor keeps the NGUI button white after hover, while the other button's
        // sprite is greyed to mark the inactive view.
        btnNow.gameObject.GetComponent<UISprite>().color = Color.white;
        btnNow.defaultColor = Color.white;
        btnMax.gameObject.GetComponent<UISprite>().color = Color.gray;
    }

    /// <summary>
    /// The max view needs no ownership check, since both columns use computed max stats.
    /// </summary>
    void OnMax()
    {
        Weapon1Max();
        weapon2Max();
        WeaponChange();
        btnMax.gameObject.GetComponent<UISprite>().color = Color.white;
        btnMax.defaultColor = Color.white;
        btnNow.gameObject.GetComponent<UISprite>().color = Color.gray;
    }

    /// <summary>
    /// If weapon2 is owned it is equipped for free. Otherwise a price above 10000 is paid in gold
    /// and one below 10000 in diamonds; e.g. price 15000 with 20000 gold deducts 15000 and equips.
    /// A price of exactly 10000 matches no branch, so the click does nothing.
    /// </summary>
    void OnZB()
    {
        foreach (var tempWeapon in WeaponData.haveWeaponList)
        {
            if (tempWeapon == weapon2.ID)
            {
                ZB();
                isHave = true;
                break;
            }
        }
        if (!isHave)
        {
            if (SaveLoad.gold >= weapon2.Price && weapon2.Price > 10000)
            {
                // OnGold is passed a negative amount to deduct the price.
                TopBar._instance.OnGold(-weapon2.Price);
                ZB();
            }
            else if (weapon2.Price > 10000 && SaveLoad.gold < weapon2.Price)
            {
                // TopUpUI.type is set to 1 on the gold path and 2 on the diamond path before the
                // top-up panel is shown.
                TopUpUI.type = 1;//显示充值界面
                topUpUI.SetActive(true);
            }
            else if (SaveLoad.diamond >= weapon2.Price && weapon2.Price < 10000)
            {
                TopBar._instance.OnDiamond(-weapon2.Price);
                ZB();
            }
            else if (SaveLoad.diamond < weapon2.Price && weapon2.Price < 10000)
            {
                TopUpUI.type = 2;//显示充值界面
                topUpUI.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Puts weapon2 in slot 1 if its Type matches slot 1's weapon, otherwise in slot 2, then saves
    /// both slots either way.
    /// </summary>
    void ZB()
    {
        if (weapon2.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1))
        {
            SaveLoad.useWeapon1 = weapon2.ID;
        }
        else
        {
            SaveLoad.useWeapon2 = weapon2.ID;
        }
        SaveLoad.SaveUseWeapon1();
        SaveLoad.SaveUseWeapon2();
        // Records ownership in memory and in saved data, then refreshes the store list before
        // closing this panel.
        WeaponData.haveWeaponList.Add(weapon2.ID);
        SaveLoad.SaveWeapon(weapon2.ID, 7, 1);
        StoreUI._instance.WeaponUpdateShow();
        gameObject.SetActive(false);
    }
}
