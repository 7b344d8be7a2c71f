/*
 * Runs one store card for a single weapon. Awake caches the card's NGUI widgets, and Init fills
 * them from the Weapon passed to SetWeapon and from the saved progress in SaveLoad. Init and
 * GetHaveShow use the saved debris, star and ownership data to choose the right-hand button's
 * action: buy, equip, strengthen, advance or a special way to get the weapon. BtnShow keeps only
 * one of those child objects visible. OnRightClick then acts on whichever child is active, updates
 * SaveLoad and WeaponData.haveWeaponList, and asks StoreUI to refresh. SetWeapon must run before
 * Start, because Init dereferences the weapon field.
 */
using UnityEngine;

public class WeaponCard : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so with several cards alive it refers to the last one awakened.
    /// </summary>
    public static WeaponCard _instance;
    /// <summary>
    /// Prefab that CreateStar copies once for each star slot.
    /// </summary>
    public GameObject star;
    private UISprite top,icon;
    private UILabel name,type,component,leftLabel,leftLabel1,fireLabel,fireNum,goldNum;
    private Transform starPos;
    private UIButton weaponShow,btnRight;
    private UISlider bar;
    /// <summary>
    /// buy, JJ, ZB, QH and GetWay are the right button's mutually exclusive children, toggled by
    /// BtnShow. dian is a separate marker that BtnShow leaves alone.
    /// </summary>
    private GameObject buy,JJ,ZB,QH,dian,GetWay;
    /// <summary>
    /// Holds the star copies made in CreateStar, so WeaponData.maxStar must not exceed this length
    /// of nine.
    /// </summary>
    private GameObject[] go = new GameObject[9];
    /// <summary>
    /// Copy of weapon.Price, compared with gold or with diamonds depending on the price tier.
    /// </summary>
    private int needGold;
    /// <summary>
    /// The weapon ID, which is also the value stored in haveWeaponList and in the equip slots.
    /// </summary>
    private int num;
    /// <summary>
    /// Counts right-button clicks while GetWay shows the ID 18 label text; reaching 50 grants the
    /// weapon.
    /// </summary>
    private int ClickNum;
    private UISprite goldSprite;
    private Weapon weapon;
    // Use this for initialization
    void Awake()
    {
        _instance = this;
        // Each child path below must exist in the card prefab; a missing one makes Find return
        // null and the GetComponent call throw.
        top = transform.Find("Bg/Sprite").GetComponent<UISprite>();
        name = transform.Find("Name/Name").GetComponent<UILabel>();
        type = transform.Find("Name/Type").GetComponent<UILabel>();
        starPos = transform.Find("Name/Xing").GetComponent<Transform>();
        icon = transform.Find("Weapon").GetComponent<UISprite>();
        bar = transform.Find("bar").GetComponent<UISlider>();
        component = transform.Find("bar/Label").GetComponent<UILabel>();
        weaponShow = transform.Find("Weapon").GetComponent<UIButton>();
        leftLabel = transform.Find("BtnLeft/Label").GetComponent<UILabel>();
        leftLabel1 = transform.Find("BtnLeft/Label1").GetComponent<UILabel>();
        btnRight = transform.Find("BtnRight").GetComponent<UIButton>();
        fireLabel = transform.Find("Label").GetComponent<UILabel>();
        fireNum = transform.Find("Fire").GetComponent<UILabel>();
        goldSprite = transform.Find("BtnRight/buy/Sprite").GetComponent<UISprite>();
        goldNum = transform.Find("BtnRight/buy/Gold").GetComponent<UILabel>();
        buy = transform.Find("BtnRight/buy").gameObject;
        JJ = transform.Find("BtnRight/JJ").gameObject;
        ZB = transform.Find("BtnRight/ZB").gameObject;
        QH = transform.Find("BtnRight/QH").gameObject;
        GetWay = transform.Find("BtnRight/GetWay").gameObject;
        dian = transform.Find("BtnRight/dian").gameObject;
        // Stars are created only once, here; ShowStar later just swaps their sprites.
        CreateStar();
    }

    void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Init needs weapon to be set already and runs before the click handlers are attached.
        Init();
        // EventDelegate binds by method name, so renaming OnRightClick or OnShowClick breaks these
        // bindings without a compile error.
        EventDelegate ed1 = new EventDelegate(this, "OnRightClick");
        btnRight.onClick.Add(ed1);
        EventDelegate ed = new EventDelegate(this, "OnShowClick");
        weaponShow.onClick.Add(ed);

    }

    public void SetWeapon(Weapon weapon)
    {
        this.weapon = weapon;
    }

    void Init()
    {
        // Debris is shown out of 10: 4 pieces give "4/10" and a bar value of 0.4. The saved arrays
        // are indexed by ID minus one because IDs start at 1.
        component.text = SaveLoad.weaponDebris[weapon.ID - 1] + "/10";
        bar.value = SaveLoad.weaponDebris[weapon.ID - 1] / 10f;
        // The bar is hidden only when there is no debris at all.
        if (SaveLoad.weaponDebris[weapon.ID - 1] > 0)
        {
            bar.gameObject.SetActive(true);
        }
        else
        {
            bar.gameObject.SetActive(false);
        }
        // Saved stars 1–3, 4–6 and 7–9 map to three frame sprites; any other value, including 0,
        // leaves the prefab's sprite unchanged.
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
            default:
                break;
        }
        name.text = "【 " + weapon.Name + " 】";
        // Types 1 and 2 get their class labels, with IDs 17 and 18 given their own labels. Any
        // other type leaves the label as it is.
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

        // Icon sprites are named by the weapon's numeric ID.
        icon.spriteName = "" + weapon.ID;
        num = weapon.ID;
        needGold = weapon.Price;
        // Prices of 10000 or more are paid in gold and lower ones in diamonds, the same split
        // OnRightClick uses when charging.
        if (weapon.Price >= 10000)
        {
            goldSprite.spriteName = "金币";
        }
        else
        {
            goldSprite.spriteName = "钻石";
        }
        goldNum.text = needGold + "";
        // For ID 18 only the label text changes here. Unlike IDs 17, 4, 7, 12 and 15, GetWay is
        // not made visible for it.
        if (weapon.ID == 18)
        {
            GetWay.GetComponent<UILabel>().text = "新年待售";
        }
        if (weapon.ID == 17)
        {
            BtnShow(GetWay);
            GetWay.GetComponent<UILabel>().text = "首充礼包";
        }
        if (weapon.ID == 4 || weapon.ID == 7 || weapon.ID == 12 || weapon.ID == 15)
        {
            BtnShow(GetWay);
            GetWay.GetComponent<UILabel>().text = "抽奖获取";
        }

        // GetHaveShow runs last, so its ownership-based button choice replaces the GetWay choice
        // made above.
        GetHaveShow();
    }

    /// <summary>
    /// Starts from the unowned display and then walks haveWeaponList. The entry equal to num
    /// switches to the owned display. Because each BtnShow call hides the others, a later advance
    /// choice overrides an earlier equip or strengthen choice.
    /// </summary>
    public void GetHaveShow()
    {
        ShowStar();
        // Unowned weapons show MaxFire, the fully upgraded value; owned ones overwrite it below
        // with the rounded current Fire.
        fireNum.text = weapon.MaxFire.ToString();
        foreach (int i in WeaponData.haveWeaponList)
        {
            if (num == i)
            {
                fireLabel.text = "当前火力";
                fireNum.text = GameUtils.GetRoundFloat(weapon.Fire, 0) + "";
                // An equipped weapon gets the strengthen button. The dot is lit by a pending reset
                // count or by any affordable part upgrade.
                if (num == SaveLoad.useWeapon1 || num == SaveLoad.useWeapon2)
                {
                    if (btnRight != null)
                    {
                        btnRight.transform.GetComponent<UISprite>().spriteName = "btn_blue";
                        btnRight.normalSprite = "btn_blue";
                        BtnShow(QH);
                    }

                    if (weapon.ResetNum > 0)
                    {
                        if(dian!=null)
                        {
                            dian.SetActive(true);
                        }
                    }
                    else if (weapon.Level < WeaponData.maxLevel)
                    {
                        // A part counts if its level in SaveLoad.weapon is below 3 and the player
                        // has (level + 1) × 1000 gold and level + 1 chips. For example, a part at
                        // level 2 needs 3000 gold and 3 chips. One affordable part among the six
                        // is enough to light the dot.
                        if (((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 0] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 0] + 1)) && SaveLoad.weapon[weapon.ID - 1, 0] < 3)
                            || ((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 1] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 1] + 1)) && SaveLoad.weapon[weapon.ID - 1, 1] < 3)
                            || ((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 2] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 2] + 1)) && SaveLoad.weapon[weapon.ID - 1, 2] < 3)
                            || ((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 3] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 3] + 1)) && SaveLoad.weapon[weapon.ID - 1, 3] < 3)
                            || ((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 4] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 4] + 1)) && SaveLoad.weapon[weapon.ID - 1, 4] < 3)
                            || ((SaveLoad.gold >= (SaveLoad.weapon[weapon.ID - 1, 5] + 1) * 1000 && SaveLoad.chip >= (SaveLoad.weapon[weapon.ID - 1, 5] + 1)) && SaveLoad.weapon[weapon.ID - 1, 5] < 3)
                            )
                        {
                            if(dian!=null)
                            {
                                dian.SetActive(true);
                            }
                        }
                        else
                        {
                            if(dian!=null)
                            {
                                dian.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // At WeaponData.maxLevel no part upgrade is offered, so the dot is
                        // cleared.
                        if(dian!=null)
                        {
                            dian.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (btnRight != null)
                    {
                        btnRight.gameObject.GetComponent<UISprite>().spriteName = "btn_green";
                        btnRight.normalSprite = "btn_green";
                        BtnShow(ZB);
                    }
                }

                // Ten or more debris with fewer than nine stars switches to the advance button and
                // lights the dot, replacing the equip or strengthen button set just above.
                if (SaveLoad.weaponDebris[i - 1] >= 10 && SaveLoad.weaponStar[i - 1] < 9)
                {
                    if (btnRight != null)
                    {
                        btnRight.gameObject.GetComponent<UISprite>().spriteName = "btn_yellow";
                        btnRight.normalSprite = "btn_yellow";
                        BtnShow(JJ);
                        dian.SetActive(true);
                    }
                }

            }
            else
            {
                // This branch runs for each owned ID that differs from the card's own. An unowned
                // weapon with ten debris and fewer than nine stars therefore gets the advance
                // button whenever the list holds some other ID.
                if (num > 0)
                {
                    if (SaveLoad.weaponDebris[num - 1] >= 10 && SaveLoad.weaponStar[num - 1] < 9)
                    {
                        if (btnRight != null)
                        {
                            btnRight.gameObject.GetComponent<UISprite>().spriteName = "btn_yellow";
                            btnRight.normalSprite = "btn_yellow";
                            BtnShow(JJ);
                            dian.SetActive(true);
                        }
                    }
                }
            }

        }
    }

    void CreateStar()
    {
        // Stars sit 20 units apart along x under starPos; for example, the fifth is at x = 80.
        for (int i = 0; i < WeaponData.maxStar; i++)
        {
            go[i] = Instantiate(star) as GameObject;
            go[i].transform.parent = starPos;
            go[i].transform.localPosition = new Vector3(0, 0, 0) + new Vector3(i * 20, 0, 0);
            go[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void ShowStar()
    {
        // The first weaponStar slots get the filled sprite and the remaining slots up to maxStar
        // get the empty one. For example, 3 stars fill slots 0–2 and leave 3–8 empty, so the saved
        // value must stay within 0..maxStar.
        for (int i = 0; i < SaveLoad.weaponStar[weapon.ID - 1]; i++)
        {
            if (go[i] != null)
            {
                go[i].GetComponent<UISprite>().spriteName = "星1";
            }
        }
        for (int i = SaveLoad.weaponStar[weapon.ID - 1]; i < WeaponData.maxStar; i++)
        {
            if (go[i] != null)
            {
                go[i].GetComponent<UISprite>().spriteName = "星2";
            }
        }
    }
    private void OnShowClick()
    {
        StoreUI._instance.WeaponShow();
        WeaponData.thisWeapon = weapon;
    }

    /// <summary>
    /// Hides all five action children before showing the chosen one, so the last call wins. The
    /// parameter shadows the go field.
    /// </summary>
    private void BtnShow(GameObject go)
    {
        buy.SetActive(false);
        ZB.SetActive(false);
        QH.SetActive(false);
        JJ.SetActive(false);
        GetWay.SetActive(false);
        go.SetActive(true);
    }

    public void OnRightClick()
    {
        // When buy is hidden, the click is routed by whichever child BtnShow left active;
        // otherwise it is a purchase attempt.
        if (!buy.activeSelf)
        {
            if (btnRight != null)
            {
                btnRight.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                btnRight.gameObject.GetComponent<UIPlaySound>().Play();
            }
            if (ZB.activeSelf)
            {
                // Equipping replaces the slot whose current weapon has the same type, checking
                // slot 1 first. If neither slot matches, no slot changes, though the weapon is
                // still added and saved below.
                if (weapon.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1))
                {
                    SaveLoad.useWeapon1 = num;
                }
                else if (weapon.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon2))
                {
                    SaveLoad.useWeapon2 = num;
                }
                // Both slots are saved in every case. Field 7 with value 1 matches the owned flag
                // that WeaponData.UpdateHave checks.
                WeaponData.haveWeaponList.Add(num);
                SaveLoad.SaveUseWeapon1();
                SaveLoad.SaveUseWeapon2();
                SaveLoad.SaveWeapon(weapon.ID, 7, 1);
                StoreUI._instance.WeaponUpdateShow();
            }
            else if (JJ.activeSelf || QH.activeSelf)
            {
                // Set before opening the strengthen screen, so the shared selection refers to this
                // card's weapon.
                WeaponData.thisWeapon = weapon;
                StoreUI._instance.WeaponStrengthen();
            }
            else if (GetWay.activeSelf)
            {
                // The action is chosen by comparing label text, so these strings must match the
                // ones written in Init exactly.
                if (GetWay.GetComponent<UILabel>().text == "VIP获取")
                {
                    
                    TopBar._instance.OnVipClick();
                }
                else if (GetWay.GetComponent<UILabel>().text == "新年待售")
                {
                    ClickNum++;
                    // After 50 clicks the weapon is granted and equipped in the same way as the
                    // equip branch.
                    if (ClickNum >= 50)
                    {
                        if (weapon.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1))
                        {
                            SaveLoad.useWeapon1 = num;
                        }
                        else if (weapon.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon2))
                        {
                            SaveLoad.useWeapon2 = num;
                        }
                        WeaponData.haveWeaponList.Add(num);
                        SaveLoad.SaveUseWeapon1();
                        SaveLoad.SaveUseWeapon2();
                        SaveLoad.SaveWeapon(weapon.ID, 7, 1);
                        StoreUI._instance.WeaponUpdateShow();
                    }
                }
                else if (GetWay.GetComponent<UILabel>().text == "首充礼包")
                {
                    // Adds the gift prefab as a child of SMSsuccess and shifts it by −600 on z.
                    NGUITools.AddChild(SMSsuccess._instance.gameObject, Resources.Load("Gift/60") as GameObject).transform.localPosition += new Vector3(0, 0, -600);
                }
                else if (GetWay.GetComponent<UILabel>().text == "抽奖获取")
                {
                    // IDs 4 and 12 set luckyGet to 1 and IDs 7 and 15 set it to 2 before the draw
                    // opens.
                    if (weapon.ID == 4 || weapon.ID == 12)
                    {
                        LuckyDrawUI.luckyGet = 1;
                    }
                    if (weapon.ID == 7 || weapon.ID == 15)
                    {
                        LuckyDrawUI.luckyGet = 2;
                    }
                    StoreUI._instance.LuckyDrawGet();
                }
            }
        }
        else
        {
            

            // The "58-" event is sent on every purchase attempt, whether it is affordable or not.
            GameUtils.DCEvent_OnEvent("58-" + weapon.ID, "1");
            // Uses the same 10000 split as Init: a price of 12000 is checked against gold, and a
            // price of 500 against diamonds.
            if ((needGold <= SaveLoad.gold && weapon.Price >= 10000) || (needGold <= SaveLoad.diamond && weapon.Price < 10000))
            {
                // Row 0 of StatisticsPeople marks that this weapon's "57-" event was sent, so it
                // fires only on the first successful purchase.
                if (SaveLoad.StatisticsPeople[0, weapon.ID - 1] == 0)
                {
                    GameUtils.DCEvent_OnEvent("57-" + weapon.ID, "1");
                    SaveLoad.StatisticsPeople[0, weapon.ID - 1] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(0, weapon.ID - 1);
                }
                if (btnRight != null)
                {
                    btnRight.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                    btnRight.gameObject.GetComponent<UIPlaySound>().Play();
                }

                WeaponData.haveWeaponList.Add(num);
                SaveLoad.SaveWeapon(weapon.ID, 7, 1);
                // IDs 4 to 7 also set giftInfo entries 1 to 4 respectively; other IDs change
                // nothing here.
                switch (weapon.ID)
                {
                    case 4:
                        SaveLoad.giftInfo[1] = 1;
                        SaveLoad.SaveGiftInfo(1);
                        break;
                    case 5:
                        SaveLoad.giftInfo[2] = 1;
                        SaveLoad.SaveGiftInfo(2);
                        break;
                    case 6:
                        SaveLoad.giftInfo[3] = 1;
                        SaveLoad.SaveGiftInfo(3);
                        break;
                    case 7:
                        SaveLoad.giftInfo[4] = 1;
                        SaveLoad.SaveGiftInfo(4);
                        break;
                    default:
                        break;
                }
                // Spending goes through TopBar as a negative amount of the matching currency.
                if (weapon.Price >= 10000)
                {
                    TopBar._instance.OnGold(-needGold);
                }
                else
                {
                    TopBar._instance.OnDiamond(-needGold);
                }

                fireLabel.text = "当前火力";
                if (btnRight != null)
                {
                    btnRight.transform.GetComponent<UISprite>().spriteName = "btn_green";
                    btnRight.normalSprite = "btn_green";
                    // After a purchase the button switches to equip, so the next click equips the
                    // weapon.
                    BtnShow(ZB);
                }
            }
            else
            {
                // A failed purchase plays the second button sound and opens the gold prompt or the
                // diamond prompt, by price tier.
                if (btnRight != null)
                {
                    btnRight.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                    btnRight.gameObject.GetComponent<UIPlaySound>().Play();
                }
                if (weapon.Price >= 10000)
                {
                    StoreUI._instance.PromptShow();
                }
                else
                {
                    StoreUI._instance.AddShow();
                }
            }
        }
        // Runs after every branch, including failed purchases and clicks that change nothing.
        StoreUI._instance.WeaponUpdateShow();
    }
}
