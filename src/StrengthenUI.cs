/*
 * Runs a weapon-strengthening screen on NGUI widgets. On the first Update after the screen is
 * enabled, it loads WeaponData.thisWeapon, spawns that weapon's model, and draws the rank stars,
 * three stars for each of six parts, and a five-piece bar for each of six stats. A part button
 * opens the part panel, records the choice in selectGO, and shows the current and next value with
 * the cost. OnUpgradeClick then reads propertiesLabel.text to decide which part to raise, spending
 * a reset credit first and otherwise gold and chips. Reset turns the summed level into credits,
 * advancement spends ten fragments to unlock the weapon or add a rank star, and OnDisable writes
 * the part levels and credits back through SaveLoad.
 */
using UnityEngine;
using System;

public class StrengthenUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last. The public methods SureReset,
    /// ConsumeUpDateShow, ChipNumShow, Init and the click handlers can be reached through it.
    /// </summary>
    public static StrengthenUI _instance;    
    public GameObject promptUI;
    /// <summary>
    /// Prefab cloned once per rank star by CreateGunStar; star2 below is cloned for the part stars
    /// by CreatePartStar.
    /// </summary>
    public GameObject star1;
    public GameObject star2;
    /// <summary>
    /// Prefab cloned barNum times per stat row by CreateBar. It must carry both a UISprite and a
    /// UIWidget, because ShowBar sets the sprite name on one and the width on the other.
    /// </summary>
    public GameObject bar;
    /// <summary>
    /// Activated after every successful upgrade and every advancement. EffectsUI.isJJ is set just
    /// before: false for an upgrade, true for an advancement.
    /// </summary>
    public GameObject effectsUI;
    /// <summary>
    /// While this is active, Update pauses both hint timers and hides any hint already shown.
    /// OnBulletClick and OnUpgradeClick advance SaveLoad.guide only when it is visible.
    /// </summary>
    public GameObject dialogueUI;    
    public GameObject topUpUI;        

    //枪的等级星
    private GameObject[] gunStar = new GameObject[9];//枪的等级星
    /// <summary>
    /// Parent for the rank stars; CreateGunStar lays them out 20 units apart starting at its local
    /// origin.
    /// </summary>
    private Transform gunStarPos;//枪的等级星位置

    //部件星
    private GameObject[] sightsStar = new GameObject[3];
    /// <summary>
    /// Each part star array has length 3. CreatePartStar fills indexes 0 to partMaxLevel - 1, so
    /// partMaxLevel must not exceed that length.
    /// </summary>
    private GameObject[] gunbodyStar = new GameObject[3];
    private GameObject[] magazineStar = new GameObject[3];
    private GameObject[] muzzleStar = new GameObject[3];
    private GameObject[] bulletStar = new GameObject[3];
    private GameObject[] gunstockStar = new GameObject[3];
    /// <summary>
    /// The highest level a part can reach. It also divides the gap between a weapon's base value
    /// and its level-3 value into equal bar segments.
    /// </summary>
    private int partMaxLevel = 3;//当前部件最大等级
    private Transform sightStarPos;
    private Transform gunbodyStarPos;
    private Transform magazineStarPos;
    private Transform muzzleStarPos;
    private Transform bulletStarPos;
    private Transform gunstockStarPos;

    //武器位置
    private Transform weaponPos;

    //属性进度条
    private int barNum = 5;
    /// <summary>
    /// Layout of each bar array: index 0 is the full-scale background, index 1 is the base value,
    /// and indexes 2 to 4 are one segment per part level. Its length must be at least barNum.
    /// </summary>
    private GameObject[] sightsBar = new GameObject[5];
    private GameObject[] gunbodyBar = new GameObject[5];
    private GameObject[] magazineBar = new GameObject[5];
    private GameObject[] muzzleBar = new GameObject[5];
    private GameObject[] bulletBar = new GameObject[5];
    private GameObject[] gunstockBar = new GameObject[5];
    private Transform critBarPos;
    private Transform firingRateBarPos;
    private Transform cartridgeBarPos;
    private Transform accurateBarPos;
    private Transform damageBarPos;
    private Transform recoilBarPos;
    /// <summary>
    /// Per-stat scale denominator, set to 10/8 of the type's level-3 value. That makes the type
    /// maximum fill 200 of the 250 bar units.
    /// </summary>
    private float[] maxLength = new float[6];//最大值
    /// <summary>
    /// The level-3 value of the type's reference weapon (weapon1Max or weapon2Max), taken from
    /// WeaponData.
    /// </summary>
    private float[] maxLimit = new float[6];//最大值的上限
    /// <summary>
    /// This weapon's own value at level 3. The green and pale segments cover the span between its
    /// base value and this value.
    /// </summary>
    private float[] maxCan = new float[6];

       
    private UILabel weaponName;//枪的名字
    private UILabel weaponType;//枪的类型
    private UILabel propertiesLabel;
    private UILabel descriptionLabel;
    private UILabel nowLabel;
    private UILabel nextLabel;
    private UILabel critLabel;//综合属性-暴击率
    private UILabel firingRateLabel;//综合属性-射速
    private UILabel cartridgeLabel;//综合属性-弹夹
    private UILabel accurateLabel;//综合属性-精准
    private UILabel damageLabel;//综合属性-伤害
    private UILabel recoilLabel;//综合属性-后坐力
    private GameObject resetNumBg;
    private UILabel resetNumLabel;
    private GameObject useUpgrade;
    private GameObject consume;
    private UILabel goldLabel;
    private UILabel chipLabel;
    private UILabel chipUseLabel;
    private UILabel chipNumLabel;
    private UILabel promptLabel;
    private Transform starPos;

    //按钮
    private UIButton btnSights;
    private UIButton btnGunbody;
    private UIButton btnMagazine;
    private UIButton btnMuzzle;
    private UIButton btnBullet;
    private UIButton btnGunstock;
    private UIButton btnWeaponProperties;//综合属性
    private UIButton btnComponentProperties;//部件属性
    private UIButton btnReset;//重置
    private UIButton btnUpgrade;//升级
    private UIButton btnJJ;// 进阶按钮
    private UISlider weaponbar;
    private UILabel component;
    public GameObject resetUI;

    private GameObject entirety;//综合属性窗口
    private GameObject part;//部件属性窗口    
    //武器数据
    private Weapon weapon;
    /// <summary>
    /// Refresh switch. OnEnable sets it, and Update runs Init and the button refresh once and then
    /// clears it.
    /// </summary>
    public bool isShow = true;
    private UISprite top;
    /// <summary>
    /// Model spawned by Init under weaponPos and destroyed in OnDisable.
    /// </summary>
    private GameObject go;
    //花费
    private int ConsumeGold = 1000;
    private int ConsumeChip = 1;

    /// <summary>
    /// Set when OnBulletClick moves the guide to step 62. It arms the upgrade-button hint timer
    /// until the next OnUpgradeClick hands over to isOnGuideTS.
    /// </summary>
    private bool isShowTS;
    /// <summary>
    /// Seconds counted toward showing the "TS" child of the upgrade button. A negative value stops
    /// the counting.
    /// </summary>
    private float timer1;
    /// <summary>
    /// Seconds counted toward TopBar's hint, which is shown through ReturnTSshow(true).
    /// </summary>
    private float timer2;
    private bool isOnGuideTS;
    /// <summary>
    /// 0 means no part is selected. 1 to 6 map to sights, gunbody, magazine, muzzle, bullet and
    /// gunstock, the order ConsumeUpDateShow dispatches on.
    /// </summary>
    private int selectGO;
    private int number;

    void Awake()
    {
        // Assigned in Awake so the reference exists before any other script's Start can reach it.
        _instance = this;
    }

    void OnEnable()
    {       
        // Clearing selectGO makes ConsumeUpDateShow do nothing until a part is clicked again.
        // Setting isShow makes the next Update reload the weapon.
        selectGO = 0;
        isShow = true;

        // Guide steps 12 and 61 are the same two steps OnBulletClick checks before it advances the
        // guide.
        if (SaveLoad.guide == 12 || SaveLoad.guide == 61)
        {
            dialogueUI.SetActive(true);
        }       
    }

    void OnDisable() 
    {
        // Removes the model Init spawned, so the next enable does not stack a second copy under
        // weaponPos.
        Destroy(go);
        // Slot indexes 0 to 5 hold the part levels in the same order as selectGO minus one, and
        // slot 6 holds the reset credit count. BtnShow and OnJinJie read and write slot 7
        // separately.
        SaveLoad.SaveWeapon(weapon.ID, 0, weapon.SightsLevel);
        SaveLoad.SaveWeapon(weapon.ID, 1, weapon.GunbodyLevel);
        SaveLoad.SaveWeapon(weapon.ID, 2, weapon.MagazineLevel);
        SaveLoad.SaveWeapon(weapon.ID, 3, weapon.MuzzleLevel);
        SaveLoad.SaveWeapon(weapon.ID, 4, weapon.BulletLevel);
        SaveLoad.SaveWeapon(weapon.ID, 5, weapon.GunstockLevel);
        SaveLoad.SaveWeapon(weapon.ID, 6, weapon.ResetNum);

        // PartShow turns on the sights highlight after clearing the others, and the next line
        // turns it off again. The screen therefore reopens with no part highlighted.
        PartShow(btnSights.gameObject);
        btnSights.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
    }

    //初始化函数
    void Start()
    {
        timer1 = 0;
        timer2 = 0;

        //初始化星
        gunStarPos = transform.Find("WeaponShow/XingPos").GetComponent<Transform>();
        // Every lookup uses a path under this object. If a child is renamed, Find returns null and
        // the chained GetComponent throws, so Start stops before the event listeners are added.
        sightStarPos = transform.Find("WeaponShow/Component/Sights/XingPos").GetComponent<Transform>();
        gunbodyStarPos = transform.Find("WeaponShow/Component/Gunbody/XingPos").GetComponent<Transform>();
        magazineStarPos = transform.Find("WeaponShow/Component/Magazine/XingPos").GetComponent<Transform>();
        muzzleStarPos = transform.Find("WeaponShow/Component/Muzzle/XingPos").GetComponent<Transform>();
        bulletStarPos = transform.Find("WeaponShow/Component/Bullet/XingPos").GetComponent<Transform>();
        gunstockStarPos = transform.Find("WeaponShow/Component/Gunstock/XingPos").GetComponent<Transform>();

        //初始化进度条
        critBarPos = transform.Find("Attribute/Entirety/CritSprite").GetComponent<Transform>();
        firingRateBarPos = transform.Find("Attribute/Entirety/VelocitySprite").GetComponent<Transform>();
        cartridgeBarPos = transform.Find("Attribute/Entirety/CartridgeSprite").GetComponent<Transform>();
        accurateBarPos = transform.Find("Attribute/Entirety/AccurateSprite").GetComponent<Transform>();
        damageBarPos = transform.Find("Attribute/Entirety/DamageSprite").GetComponent<Transform>();
        recoilBarPos = transform.Find("Attribute/Entirety/RecoilSprite").GetComponent<Transform>();

        //武器位置
        weaponPos = transform.Find("WeaponShow/Weapon/Weapon/Weapon").GetComponent<Transform>();

        //初始化显示数据
        weaponName = transform.Find("WeaponShow/Name").GetComponent<UILabel>();
        weaponType = transform.Find("WeaponShow/Type").GetComponent<UILabel>();
        propertiesLabel = transform.Find("Attribute/Name").GetComponent<UILabel>();
        descriptionLabel = transform.Find("Attribute/Part/Description").GetComponent<UILabel>();
        nowLabel = transform.Find("Attribute/Part/Now").GetComponent<UILabel>();
        nextLabel = transform.Find("Attribute/Part/Next").GetComponent<UILabel>();
        critLabel = transform.Find("Attribute/Entirety/CritLabel").GetComponent<UILabel>();
        firingRateLabel = transform.Find("Attribute/Entirety/VelocityLabel").GetComponent<UILabel>();
        cartridgeLabel = transform.Find("Attribute/Entirety/CartridgeLabel").GetComponent<UILabel>();
        accurateLabel = transform.Find("Attribute/Entirety/AccurateLabel").GetComponent<UILabel>();
        damageLabel = transform.Find("Attribute/Entirety/DamageLabel").GetComponent<UILabel>();
        recoilLabel = transform.Find("Attribute/Entirety/RecoilLabel").GetComponent<UILabel>();
        btnSights = transform.Find("WeaponShow/Component/Sights").GetComponent<UIButton>();
        btnGunbody = transform.Find("WeaponShow/Component/Gunbody").GetComponent<UIButton>();
        btnMagazine = transform.Find("WeaponShow/Component/Magazine").GetComponent<UIButton>();
        btnMuzzle = transform.Find("WeaponShow/Component/Muzzle").GetComponent<UIButton>();
        btnBullet = transform.Find("WeaponShow/Component/Bullet").GetComponent<UIButton>();
        btnGunstock = transform.Find("WeaponShow/Component/Gunstock").GetComponent<UIButton>();
        btnWeaponProperties = transform.Find("Attribute/WeaponProperties").GetComponent<UIButton>();
        btnComponentProperties = transform.Find("Attribute/ComponentProperties").GetComponent<UIButton>();
        btnReset = transform.Find("Attribute/Reset").GetComponent<UIButton>();
        btnUpgrade = transform.Find("Attribute/Upgrade").GetComponent<UIButton>();
        btnJJ = transform.Find("Attribute/jinjie").GetComponent<UIButton>();
        weaponbar = transform.Find("WeaponShow/BG/bar").GetComponent<UISlider>();
        component = transform.Find("WeaponShow/BG/bar/Label").GetComponent<UILabel>();
        resetNumBg = transform.Find("Attribute/Upgrade/Sprite").gameObject;
        resetNumLabel = transform.Find("Attribute/Upgrade/Sprite/Label").GetComponent<UILabel>();
        useUpgrade = transform.Find("Attribute/Part/Use").gameObject;
        consume = transform.Find("Attribute/Part/Consume").gameObject;
        goldLabel = transform.Find("Attribute/Part/Consume/Gold").GetComponent<UILabel>();
        chipLabel = transform.Find("Attribute/Part/Consume/Chip").GetComponent<UILabel>();
        chipUseLabel = transform.Find("Attribute/Part/Consume/ChipUse").GetComponent<UILabel>();
        chipNumLabel = transform.Find("Attribute/Part/Consume/ChipNum").GetComponent<UILabel>();
        promptLabel = transform.Find("Attribute/Part/Prompt").GetComponent<UILabel>();

        entirety = transform.Find("Attribute/Entirety").gameObject;//综合属性显示的窗口
        part = transform.Find("Attribute/Part").gameObject;//部件属性显示的窗口

        top = transform.Find("WeaponShow/BG/top").GetComponent<UISprite>();

        //创建枪的星级
        CreateGunStar();

        //创建部件星星
        CreatePartStar(sightStarPos, sightsStar);
        // Each part gets its own three-star row, parented under that part button's XingPos child.
        CreatePartStar(gunbodyStarPos, gunbodyStar);
        CreatePartStar(magazineStarPos, magazineStar);
        CreatePartStar(muzzleStarPos, muzzleStar);
        CreatePartStar(bulletStarPos, bulletStar);
        CreatePartStar(gunstockStarPos, gunstockStar);

        //创建属性进度条
        CreateBar(critBarPos, sightsBar);
        // Part-to-stat pairing: sights to crit, gunbody to firing rate, magazine to cartridge,
        // muzzle to accurate, bullet to damage, gunstock to recoil. Every ShowBar call must use
        // this pairing with maxLength index 0 to 5 in the same order.
        CreateBar(firingRateBarPos, gunbodyBar);
        CreateBar(cartridgeBarPos, magazineBar);
        CreateBar(accurateBarPos, muzzleBar);
        CreateBar(damageBarPos, bulletBar);
        CreateBar(recoilBarPos, gunstockBar);

        //统一配件按钮事件监听
        EventDelegate ed1 = new EventDelegate(this, "OnSightsClick");
        // The handlers are bound by method-name string through EventDelegate, so renaming a
        // handler method also requires changing its string here.
        btnSights.onClick.Add(ed1);

        EventDelegate ed2 = new EventDelegate(this, "OnGunbodyClick");
        btnGunbody.onClick.Add(ed2);

        EventDelegate ed3 = new EventDelegate(this, "OnMagazineClick");
        btnMagazine.onClick.Add(ed3);

        EventDelegate ed4 = new EventDelegate(this, "OnMuzzleClick");
        btnMuzzle.onClick.Add(ed4);

        EventDelegate ed5 = new EventDelegate(this, "OnBulletClick");
        btnBullet.onClick.Add(ed5);

        EventDelegate ed6 = new EventDelegate(this, "OnGunstockClick");
        btnGunstock.onClick.Add(ed6);

        //界面切换按钮事件监听
        EventDelegate ed7 = new EventDelegate(this, "OnWeaponPropertiesClick");
        btnWeaponProperties.onClick.Add(ed7);
        EventDelegate ed8 = new EventDelegate(this, "OnComponentPropertiesClick");
        btnComponentProperties.onClick.Add(ed8);

        //重置和升级按钮事件监听
        EventDelegate ed9 = new EventDelegate(this, "OnResetClick");
        btnReset.onClick.Add(ed9);
        EventDelegate ed10 = new EventDelegate(this, "OnUpgradeClick");
        btnUpgrade.onClick.Add(ed10);
        // The advance button is wired last. Its enabled state, not OnJinJie itself, decides
        // whether fragments can be spent.
        btnJJ.onClick.Add(new EventDelegate(this, "OnJinJie"));//进阶按钮
    }

    // 刷新界面数据
    void Update()
    {
        // Init spawns a model each time it runs, so it must run only once per enable. Clearing
        // isShow at the end of this block ensures that. Init needs the lookups made in Start,
        // which Unity runs before the first Update.
        if (isShow)//开关，用于刷新界面信息（武器信息，武器等级，武器属性，武器名字类型）
        {
            Init(WeaponData.thisWeapon);
            BarShow();
            BtnShow();
            // Clears the upgrade button's dot after a reload. It comes back only when a part click
            // copies that part's dot through UpGradeRedDotShow.
            btnUpgrade.transform.Find("dian").gameObject.SetActive(false);
            isShow = false;
        }
        // Runs every frame, so the part dots follow gold and chip changes made anywhere. It also
        // calls WeaponData's OnDataUpdate each frame.
        ComponentRedDotShow();
        // A rank of 9 locks the advance button whatever the fragment count. The index weapon.ID -
        // 1 means IDs start at 1.
        if (SaveLoad.weaponStar[weapon.ID - 1] == 9)
        {
            btnJJ.enabled = false;
            btnJJ.GetComponent<UISprite>().color = Color.gray;//进阶按钮显示灰色
            btnJJ.transform.Find("dian").gameObject.SetActive(false);
            btnJJ.transform.Find("Label").GetComponent<UILabel>().text = "已满阶";
        }
        else
        {
            // This branch only ever enables the button. Graying it again when fragments drop below
            // ten is done in BtnShow, which OnJinJie calls.
            if (SaveLoad.weaponDebris[weapon.ID - 1] >= 10)
            {
                btnJJ.enabled = true;
                btnJJ.GetComponent<UISprite>().color = Color.white;//进阶按钮显示白色
            }
            btnJJ.transform.Find("Label").GetComponent<UILabel>().text = "进阶";
        }        
        // The hint timers advance only while none of TopBar's popups, TopBar's own hint, or the
        // dialogue is showing. A frame where any of them is open leaves the timers frozen.
        if(!TopBar._instance.txSelect.activeSelf && !TopBar._instance.promptUI.activeSelf && !TopBar._instance.topUpUI.activeSelf && !TopBar._instance.TS.activeSelf && !dialogueUI.activeSelf)
        {
            // timer1 adds up frame time, so the hint shows once more than 2 idle seconds have
            // built up, about 120 frames at 60 fps. The -1 set below keeps it from rising again.
            if(isShowTS && timer1 >= 0)
            {
                timer1 += Time.deltaTime;
                if(timer1 > 2)
                {
                    btnUpgrade.transform.Find("TS").gameObject.SetActive(true);
                }
            }
            // Counting also requires SaveLoad.IsOneFail to be 0. At more than 2 seconds, TopBar's
            // hint is turned on.
            if(isOnGuideTS && timer2 >= 0 && SaveLoad.IsOneFail == 0)
            {
                timer2 += Time.deltaTime;
                if(timer2 > 2)
                {
                    TopBar._instance.ReturnTSshow(true);
                }
            }
        }
        // Any left click, or any popup becoming visible, dismisses both hints. timer1 restarts
        // from 0 while still in the isShowTS phase, but goes to -1 once isOnGuideTS is set, so the
        // upgrade hint never returns after the first upgrade click. timer2 always restarts.
        if(Input.GetMouseButtonDown(0) || TopBar._instance.txSelect.activeSelf || TopBar._instance.promptUI.activeSelf || TopBar._instance.topUpUI.activeSelf || TopBar._instance.TS.activeSelf || dialogueUI.activeSelf)
        {
            if (btnUpgrade.transform.Find("TS").gameObject.activeSelf)
            {
                btnUpgrade.transform.Find("TS").gameObject.SetActive(false);
                if (isOnGuideTS)
                {
                    timer1 = -1;
                }
                else
                {
                    timer1 = 0;
                }
            }
            if(TopBar._instance.ReturnTS())
            {
                TopBar._instance.ReturnTSshow(false);
                timer2 = 0;
            }
        }
    }

    void BtnShow()
    {
        // Ten fragments is the threshold here, in Update, in OnJinJie's subtraction, and in
        // BarShow's divisor. All four must change together.
        if (SaveLoad.weaponDebris[weapon.ID - 1] >= 10)
        {
            btnJJ.enabled = true;
            btnJJ.GetComponent<UISprite>().color = Color.white;//进阶按钮显示白色
            btnJJ.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btnJJ.enabled = false;
            btnJJ.GetComponent<UISprite>().color = Color.gray;//进阶按钮显示灰色
            btnJJ.transform.Find("dian").gameObject.SetActive(false);
        }

        //武器是否有，按钮是否显示
        if (SaveLoad.weapon[weapon.ID - 1, 7] == 0)
        {
            // Slot 7 of the saved weapon row gates upgrading. It is 0 until OnJinJie sets it to 1
            // and adds the ID to WeaponData.haveWeaponList.
            btnUpgrade.enabled = false;
            btnUpgrade.GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            btnUpgrade.enabled = true;
            btnUpgrade.GetComponent<UISprite>().color = Color.white;
        }
    }

    void ComponentRedDotShow()
    {
        // OnDataUpdate is called before the dots are decided. The levels are then read from the
        // stored weapon field, not from WeaponData.thisWeapon.
        WeaponData._intance.OnDataUpdate();
        DotShow(weapon.SightsLevel, btnSights);
        DotShow(weapon.GunbodyLevel, btnGunbody);
        DotShow(weapon.MagazineLevel, btnMagazine);
        DotShow(weapon.MuzzleLevel, btnMuzzle);
        DotShow(weapon.BulletLevel, btnBullet);
        DotShow(weapon.GunstockLevel, btnGunstock);
    }
    /// <summary>
    /// Red dot on a part when it is below level 3 and gold is at least (lv + 1) * ConsumeGold and
    /// chips are at least lv + 1. Example: lv 1 needs 2000 gold and 2 chips. It ignores free
    /// upgrades.
    /// </summary>
    void DotShow(int lv, UIButton btn)
    {
        if (lv < 3 && SaveLoad.gold >= (lv + 1) * ConsumeGold && SaveLoad.chip >= (lv + 1))
        {
            btn.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btn.transform.Find("dian").gameObject.SetActive(false);
        }
    }
    void UpGradeRedDotShow(GameObject go)
    {
        // Copies a part's dot state onto the upgrade button. Passing the selected part's dot makes
        // the two dots agree whenever a part is clicked or upgraded.
        if (go.activeSelf)
        {
            btnUpgrade.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btnUpgrade.transform.Find("dian").gameObject.SetActive(false);
        }
    }
    //武器属性
    //武器等级
    public void Init(Weapon weapon)
    {
        // Every other method reads this field. It is assigned before TopShow and BarArray because
        // both of those read it instead of the parameter.
        this.weapon = weapon;
        TopShow();
        weaponName.text = "【 " + weapon.Name + " 】";
        // Only types 1 and 2 are handled. Any other type leaves the type label and part sprites as
        // they were from the previous weapon.
        switch (weapon.Type)
        {
            case 1:
                weaponType.text = "突击枪";
                SetComponent(1);
                break;
            case 2:
                weaponType.text = "狙击枪";
                SetComponent(2);
                break;
        }

        // The model is loaded from Resources at "WeaponShow/" plus the ID. Each call spawns a new
        // one and overwrites go, which only holds the latest model.
        go = Instantiate(Resources.Load("WeaponShow/" + weapon.ID)) as GameObject;//武器的预制体
        go.transform.parent = weaponPos;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        // GetComponentsInChildren includes the root and, by default, only active children. Every
        // one gets layer 11, except that the two listed clone names get layer 31 instead.
        foreach (Transform t in go.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = 11;
            if(go.name == "7(Clone)" || go.name == "15(Clone)")
            {
                t.gameObject.layer = 31;
            }
        }
        SetButton();

        //进度条最大值存储
        if (weapon.Type == 1)
        {
            // Type 1 uses weapon1Max and every other type uses weapon2Max. BarArray must run
            // before the ShowBar calls below, because they read the three arrays it fills.
            BarArray(WeaponData.weapon1Max);
        }
        else
        {
            BarArray(WeaponData.weapon2Max);
        }

        // The saved rank is the stars' only source. With rank 0 all stars get the "星2" sprite.
        ShowGunStar(SaveLoad.weaponStar[weapon.ID - 1]);
        ShowPartStar(weapon.SightsLevel, sightsStar);
        ShowPartStar(weapon.GunbodyLevel, gunbodyStar);
        ShowPartStar(weapon.MagazineLevel, magazineStar);
        ShowPartStar(weapon.MuzzleLevel, muzzleStar);
        ShowPartStar(weapon.BulletLevel, bulletStar);
        ShowPartStar(weapon.GunstockLevel, gunstockStar);

        // The last argument is the base stat, not the current value, because ShowBar adds one
        // segment per level on top of it.
        ShowBar(weapon.SightsLevel, sightsBar, maxLength[0], maxLimit[0], maxCan[0], weapon.Crit);
        ShowBar(weapon.GunbodyLevel, gunbodyBar, maxLength[1], maxLimit[1], maxCan[1], weapon.FiringRate);
        ShowBar(weapon.MagazineLevel, magazineBar, maxLength[2], maxLimit[2], maxCan[2], weapon.Cartridge);
        ShowBar(weapon.MuzzleLevel, muzzleBar, maxLength[3], maxLimit[3], maxCan[3], weapon.Accurate);
        ShowBar(weapon.BulletLevel, bulletBar, maxLength[4], maxLimit[4], maxCan[4], weapon.Damage);
        ShowBar(weapon.GunstockLevel, gunstockBar, maxLength[5], maxLimit[5], maxCan[5], weapon.Recoil);

        GetResetIcon();

        // Init finishes on the overall panel even if a part was selected. selectGO keeps its
        // value, so ConsumeUpDateShow can still reopen that part.
        OnWeaponPropertiesClick();
    }

    //配件按钮的图片
    void SetComponent(int i)
    {
        // Sprite names are built from the type number. For example, type 2 gives the sights icon
        // "配件2-1" and every frame "配件2".
        btnSights.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-1";
        btnGunbody.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-2";
        btnMagazine.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-3";
        btnMuzzle.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-4";
        btnBullet.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-5";
        btnGunstock.transform.Find("1").GetComponent<UISprite>().spriteName = "配件" + i + "-6";

        btnSights.GetComponent<UISprite>().spriteName = "配件" + i;
        btnGunbody.GetComponent<UISprite>().spriteName = "配件" + i;
        btnMagazine.GetComponent<UISprite>().spriteName = "配件" + i;
        btnMuzzle.GetComponent<UISprite>().spriteName = "配件" + i;
        btnBullet.GetComponent<UISprite>().spriteName = "配件" + i;
        btnGunstock.GetComponent<UISprite>().spriteName = "配件" + i;

        // normalSprite is set as well as the sprite name, so the button's state changes keep
        // showing the type's frame.
        btnSights.normalSprite = "配件" + i;
        btnGunbody.normalSprite = "配件" + i;
        btnMagazine.normalSprite = "配件" + i;
        btnMuzzle.normalSprite = "配件" + i;
        btnBullet.normalSprite = "配件" + i;
        btnGunstock.normalSprite = "配件" + i;
    }

    void SetButton()
    {
        //重置和升级是否显示
        if (weapon.Level == 0)
        {
            // Level goes up by one with every part upgrade, so 0 means nothing is left to reset.
            // OnResetClick checks the same condition.
            btnReset.defaultColor = Color.gray; ;
            btnReset.enabled = false;
        }
        else
        {
            btnReset.defaultColor = Color.white;
            btnReset.enabled = true;
        }

        // Several methods set this button's state: SetButton, BtnShow and XHShow. The last one
        // called wins; BtnShow sets the sprite color, while the other two set defaultColor.
        if (weapon.Level == WeaponData.maxLevel)
        {
            btnUpgrade.defaultColor = Color.gray;
            btnUpgrade.enabled = false;
        }
        else
        {
            btnUpgrade.defaultColor = Color.white;
            btnUpgrade.enabled = true;
        }
    }

    //进阶回调函数之二
    void TopShow()
    {
        // Ranks 1 to 3 use "img_blue", 4 to 6 "img_purple", and 7 to 9 "img_orange". Rank 0 or any
        // other value keeps whatever sprite was there before.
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
    }

    //配件显示
    void PartShow(GameObject go)
    {
        // Every part button needs a child named "Sprite". All six are switched off first, so at
        // most one highlight stays on.
        btnSights.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
        btnGunbody.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
        btnMagazine.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
        btnMuzzle.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
        btnBullet.gameObject.transform.Find("Sprite").gameObject.SetActive(false);
        btnGunstock.gameObject.transform.Find("Sprite").gameObject.SetActive(false);

        go.transform.Find("Sprite").gameObject.SetActive(true);
    }

    //瞄准镜进阶
    void OnSightsClick()
    {
        // The dot is copied before the panel switches, so the upgrade button shows whether this
        // part is affordable now.
        UpGradeRedDotShow(btnSights.transform.Find("dian").gameObject);
        PartShow(btnSights.gameObject);
        selectGO = 1;

        ComponentProperties();
        //属性
        propertiesLabel.text = "瞄准镜";//武器的瞄准镜
        descriptionLabel.text = "强化瞄准镜，增加暴击率。";
        // The shown value is base plus add times level, scaled to a percent. Example: Crit 0.05,
        // CritAdd 0.02 and level 2 give 9 before GetRoundFloat, and next shows 11.
        nowLabel.text = "暴击率 " + GameUtils.GetRoundFloat((weapon.CritAdd * weapon.SightsLevel + weapon.Crit) * 100, 0) + "%";
        nextLabel.text = "暴击率 " + GameUtils.GetRoundFloat((weapon.CritAdd * (weapon.SightsLevel + 1) + weapon.Crit) * 100, 0) + "%";
        // XHShow picks which panel is visible and sets the upgrade button. ShowConsume fills the
        // cost labels. At level 3 ShowConsume matches no case and leaves the old labels, which
        // XHShow has already hidden.
        XHShow(weapon.SightsLevel);
        ShowConsume(weapon.SightsLevel);
    }

    //枪身进阶
    void OnGunbodyClick()
    {
        UpGradeRedDotShow(btnGunbody.transform.Find("dian").gameObject);
        PartShow(btnGunbody.gameObject);
        selectGO = 2;

        ComponentProperties();
        //属性
        propertiesLabel.text = "枪身";
        descriptionLabel.text = "强化枪身，增加射击速度。";
        // Firing rate is base plus add times level. GetRoundFloat gets 2 here, as it does for
        // accuracy and recoil.
        nowLabel.text = "射速 " + GameUtils.GetRoundFloat(weapon.FiringRateAdd * weapon.GunbodyLevel + weapon.FiringRate, 2);
        nextLabel.text = "射速 " + GameUtils.GetRoundFloat(weapon.FiringRateAdd * (weapon.GunbodyLevel + 1) + weapon.FiringRate, 2);
        XHShow(weapon.GunbodyLevel);
        ShowConsume(weapon.GunbodyLevel);
    }

    //弹夹进阶
    void OnMagazineClick()
    {
        UpGradeRedDotShow(btnMagazine.transform.Find("dian").gameObject);
        PartShow(btnMagazine.gameObject);
        selectGO = 3;

        ComponentProperties();
        //属性
        propertiesLabel.text = "弹夹";
        descriptionLabel.text = "强化弹夹，增加弹夹数量。";
        // The magazine value is base plus add times level. GetRoundFloat gets 0 here, as for
        // damage and crit.
        nowLabel.text = "弹夹 " + GameUtils.GetRoundFloat(weapon.CartridgeAdd * weapon.MagazineLevel + weapon.Cartridge, 0);
        nextLabel.text = "弹夹 " + GameUtils.GetRoundFloat(weapon.CartridgeAdd * (weapon.MagazineLevel + 1) + weapon.Cartridge, 0);
        XHShow(weapon.MagazineLevel);
        ShowConsume(weapon.MagazineLevel);
    }

    //枪口进阶
    void OnMuzzleClick()
    {
        UpGradeRedDotShow(btnMuzzle.transform.Find("dian").gameObject);
        PartShow(btnMuzzle.gameObject);
        selectGO = 4;

        ComponentProperties();
        //属性
        propertiesLabel.text = "枪口";
        descriptionLabel.text = "强化枪口，增加射击精准度。";
        // The accuracy label adds AccurateAdd per level. BarArray subtracts it when working out
        // the bar scale.
        nowLabel.text = "精准 " + GameUtils.GetRoundFloat(weapon.AccurateAdd * weapon.MuzzleLevel + weapon.Accurate, 2);
        nextLabel.text = "精准 " + GameUtils.GetRoundFloat(weapon.AccurateAdd * (weapon.MuzzleLevel + 1) + weapon.Accurate, 2);
        XHShow(weapon.MuzzleLevel);
        ShowConsume(weapon.MuzzleLevel);
    }

    //子弹进阶
    public void OnBulletClick()
    {
        UpGradeRedDotShow(btnBullet.transform.Find("dian").gameObject);

        // This runs only while the dialogue is showing. Step 12 becomes 13 and the dialogue stays
        // open. Step 61 becomes 62, which closes the dialogue and arms isShowTS.
        // ConsumeUpDateShow, OnUpgradeClick and OnJinJie also call this method, so the same steps
        // can advance from them.
        if (dialogueUI.activeSelf)
        {
            if (SaveLoad.guide == 12 || SaveLoad.guide == 61)
            {
                SaveLoad.guide++;
                DialogueUI._instance.Show();
                if (SaveLoad.guide == 62)
                {
                    dialogueUI.SetActive(false);
                    isShowTS = true;
                }
            }
        }


        PartShow(btnBullet.gameObject);
        selectGO = 5;

        ComponentProperties();
        //属性
        propertiesLabel.text = "子弹";
        descriptionLabel.text = "强化子弹，增加伤害值。";
        // The bullet panel computes damage from Damage and DamageAdd. The overall panel and
        // OnJinJie show weapon.NowDamage instead.
        nowLabel.text = "伤害 " + GameUtils.GetRoundFloat(weapon.Damage + weapon.DamageAdd * weapon.BulletLevel, 0);
        nextLabel.text = "伤害 " + GameUtils.GetRoundFloat(weapon.Damage + weapon.DamageAdd * (weapon.BulletLevel + 1), 0);
        XHShow(weapon.BulletLevel);
        ShowConsume(weapon.BulletLevel);

    }

    //枪托进阶
    void OnGunstockClick()
    {
        UpGradeRedDotShow(btnGunstock.transform.Find("dian").gameObject);
        PartShow(btnGunstock.gameObject);
        selectGO = 6;

        ComponentProperties();
        //属性
        propertiesLabel.text = "枪托";
        descriptionLabel.text = "强化枪托，减少后坐力。";
        // Recoil uses the same base-plus-add form as the others. The description says upgrading
        // reduces it.
        nowLabel.text = "后坐力 " + GameUtils.GetRoundFloat(weapon.RecoilAdd * weapon.GunstockLevel + weapon.Recoil, 2);
        nextLabel.text = "后坐力 " + GameUtils.GetRoundFloat(weapon.RecoilAdd * (weapon.GunstockLevel + 1) + weapon.Recoil, 2);
        XHShow(weapon.GunstockLevel);
        ShowConsume(weapon.GunstockLevel);
    }

    /// <summary>
    /// The checks run in order and later ones override earlier ones: part below 3, then part at 3,
    /// then weapon at maxLevel. Example: part level 1 with 2 credits shows useUpgrade and hides
    /// consume. If Level equals maxLevel, the prompt replaces both and the button is disabled.
    /// </summary>
    void XHShow(int level)
    {
        //重置和升级是否显示
        if (weapon.ResetNum == 0)
        {
            // With no credits the reset badge is hidden. When credits exist, the badge is left to
            // GetResetIcon.
            resetNumBg.SetActive(false);
            useUpgrade.SetActive(false);
            consume.SetActive(true);
        }

        if (level < 3)
        {
            promptLabel.gameObject.SetActive(false);//部件以到最大等级
            if (weapon.ResetNum == 0)
            {
                consume.SetActive(true);
                useUpgrade.SetActive(false);
            }
            else
            {
                consume.SetActive(false);
                useUpgrade.SetActive(true);
            }
            // Below level 3 the button follows slot 7 only. Affordability is not checked here;
            // OnUpgradeClick checks it when clicked.
            btnUpgrade.defaultColor = SaveLoad.weapon[weapon.ID - 1, 7] != 0 ? Color.white : Color.gray;
            btnUpgrade.enabled = SaveLoad.weapon[weapon.ID - 1, 7] != 0;
        }

        // The caller has already written nextLabel, and this replaces it once the part is at 3.
        if (level + 1 > 3)
        {

            nextLabel.text = "已是最高等级！";
        }
        if (level >= 3)
        {
            consume.SetActive(false);
            useUpgrade.SetActive(false);
            promptLabel.gameObject.SetActive(true);
            promptLabel.text = "该配件强化已满级！";
            btnUpgrade.defaultColor = Color.gray;
            btnUpgrade.enabled = false;
        }

        if (weapon.Level == WeaponData.maxLevel)
        {
            consume.SetActive(false);
            useUpgrade.SetActive(false);
            promptLabel.gameObject.SetActive(true);
            promptLabel.text = "该武器强化已满级！";
            btnUpgrade.defaultColor = Color.gray;
            btnUpgrade.enabled = false;
        }
    }

    //点击武器综合属性按钮触发的函数
    public void OnWeaponPropertiesClick()
    {
        // "btn_qh1" marks the selected tab and "btn_qh2" the unselected one. OnUpgradeClick
        // compares this exact name to tell which panel is open.
        btnWeaponProperties.gameObject.GetComponent<UISprite>().spriteName = "btn_qh1";//按钮
        btnWeaponProperties.normalSprite = "btn_qh1";//按钮
        btnWeaponProperties.transform.Find("Label1").gameObject.SetActive(true);//按钮
        btnWeaponProperties.transform.Find("Label2").gameObject.SetActive(false);//按钮
        btnComponentProperties.gameObject.GetComponent<UISprite>().spriteName = "btn_qh2";//按钮
        btnComponentProperties.normalSprite = "btn_qh2";//按钮
        btnComponentProperties.transform.Find("Label1").gameObject.SetActive(false);//按钮
        btnComponentProperties.transform.Find("Label2").gameObject.SetActive(true);//按钮

        part.SetActive(false);
        entirety.SetActive(true);//综合属性

        propertiesLabel.text = "武器综合属性";//属性
        // These lines repeat the part panels' formulas, so a change to a stat formula must be made
        // in both places.
        critLabel.text = "暴击率 " + GameUtils.GetRoundFloat((weapon.CritAdd * weapon.SightsLevel + weapon.Crit) * 100, 0) + "%";
        firingRateLabel.text = "射速 " + GameUtils.GetRoundFloat(weapon.FiringRateAdd * weapon.GunbodyLevel + weapon.FiringRate, 2);
        cartridgeLabel.text = "弹夹 " + GameUtils.GetRoundFloat(weapon.CartridgeAdd * weapon.MagazineLevel + weapon.Cartridge, 0);
        accurateLabel.text = "精准 " + GameUtils.GetRoundFloat(weapon.AccurateAdd * weapon.MuzzleLevel + weapon.Accurate, 2);
        // Damage is the one stat read from weapon.NowDamage here instead of being computed from
        // the base and level.
        damageLabel.text = "伤害 " + GameUtils.GetRoundFloat(weapon.NowDamage, 0);
        recoilLabel.text = "后坐力 " + GameUtils.GetRoundFloat(weapon.RecoilAdd * weapon.GunstockLevel + weapon.Recoil, 2);
    }

    //点击部件属性按钮触发的函数
    void OnComponentPropertiesClick()
    {      
        // Always opens the sights panel, whatever selectGO holds.
        OnSightsClick();
    }

    //切换按钮外观
    void ComponentProperties()
    {
        // Setting "btn_qh2" here is what lets OnUpgradeClick go past its overall-panel check and
        // into the part switch.
        btnWeaponProperties.gameObject.GetComponent<UISprite>().spriteName = "btn_qh2";
        btnWeaponProperties.normalSprite = "btn_qh2";
        btnWeaponProperties.transform.Find("Label1").gameObject.SetActive(false);
        btnWeaponProperties.transform.Find("Label2").gameObject.SetActive(true);
        btnComponentProperties.gameObject.GetComponent<UISprite>().spriteName = "btn_qh1";
        btnComponentProperties.normalSprite = "btn_qh1";
        btnComponentProperties.transform.Find("Label1").gameObject.SetActive(true);
        btnComponentProperties.transform.Find("Label2").gameObject.SetActive(false);
        entirety.SetActive(false);
        part.SetActive(true);//部件属性
    }

    //强化点击会自动点击上次选择的部件按钮
    //强化回调函数
    public void OnUpgradeClick()
    {
        // The first upgrade click after the guide hint was armed switches phases. Update then
        // stops the button hint and starts TopBar's hint timer.
        if (isShowTS)
        {
            isShowTS = false;
            isOnGuideTS = true;
        }

        // On the overall panel an upgrade click spends nothing. It plays the click clip and opens
        // the sights panel.
        if (btnWeaponProperties.gameObject.GetComponent<UISprite>().spriteName == "btn_qh1")
        {
            btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
            btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
            OnSightsClick();
            return;
        }
        // The part is chosen by the label text the click handlers set. Each case string must match
        // its handler's text exactly, or no case runs and only the shared tail below executes.
        switch (propertiesLabel.text)
        {
            case "瞄准镜":
                #region 瞄准镜升级
                // If either limit is reached, the case breaks without changes. The shared tail
                // still plays the sound and refreshes stars and dots.
                if (weapon.SightsLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    // A reset credit pays for the upgrade in full, and it is used before any gold
                    // or chips. The decremented count is saved in OnDisable as slot 6.
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }
                    else if (weapon.ResetNum == 0 && (weapon.SightsLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.SightsLevel + 1) * ConsumeChip)
                    {
                        // The pay path uses the same test as DotShow. Example: level 2 needs 3000
                        // gold and 3 chips, which GetChipNum deducts.
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.SightsLevel);
                    }
                    else
                    {
                        // Gold is tested first, so lacking both gold and chips opens only the
                        // top-up popup. The early return skips the level change and the shared
                        // tail.
                        if ((weapon.SightsLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    // The first event is sent on every upgrade. The second is sent only once per
                    // weapon, tracked in row 1 of StatisticsPeople and saved at once.
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化瞄准镜次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0) {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，升级瞄准镜人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }

                    // Level and the part level rise together, so Level stays the sum of the six
                    // part levels. SureReset converts that sum into credits.
                    weapon.SightsLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.SightsLevel, sightsStar);
                    ShowBar(weapon.SightsLevel, sightsBar, maxLength[0], maxLimit[0], maxCan[0], weapon.Crit);
                    // The handler is called again to redraw the now, next and cost labels for the
                    // new level. SetButton and XHShow then reapply the button state, with XHShow
                    // last.
                    OnSightsClick();
                    SetButton();
                    XHShow(weapon.SightsLevel);
                }
                #endregion
                break;
            case "枪身":
                #region 枪身升级
                // The same flow as the sights case, applied to the gunbody level and bar row 1.
                if (weapon.GunbodyLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }
                    else if (weapon.ResetNum == 0 && (weapon.GunbodyLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.GunbodyLevel + 1) * ConsumeChip)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.GunbodyLevel);
                    }
                    else
                    {
                        if ((weapon.GunbodyLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0) {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，强化人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }

                    // As with sights, Level rises with the part so SureReset's credit count stays
                    // correct.
                    weapon.GunbodyLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.GunbodyLevel, gunbodyStar);
                    ShowBar(weapon.GunbodyLevel, gunbodyBar, maxLength[1], maxLimit[1], maxCan[1], weapon.FiringRate);
                    OnGunbodyClick();
                    SetButton();
                    XHShow(weapon.GunbodyLevel);
                }
                #endregion
                break;
            case "弹夹":
                #region 弹夹升级
                if (weapon.MagazineLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }

                    else if (weapon.ResetNum == 0 && (weapon.MagazineLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.MagazineLevel + 1) * ConsumeChip)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.MagazineLevel);
                    }
                    else
                    {
                        if ((weapon.MagazineLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0) {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，强化人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }

                    // The magazine upgrade updates bar row 2, matching the cartridge pairing made
                    // in Start.
                    weapon.MagazineLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.MagazineLevel, magazineStar);
                    ShowBar(weapon.MagazineLevel, magazineBar, maxLength[2], maxLimit[2], maxCan[2], weapon.Cartridge);
                    OnMagazineClick();
                    SetButton();
                    XHShow(weapon.MagazineLevel);
                }
                #endregion
                break;
            case "枪口":
                #region 枪口升级
                if (weapon.MuzzleLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }
                    else if (weapon.ResetNum == 0 && (weapon.MuzzleLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.MuzzleLevel + 1) * ConsumeChip)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.MuzzleLevel);
                    }
                    else
                    {
                        if ((weapon.MuzzleLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0) {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，强化人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }

                    // The muzzle upgrade updates bar row 3, matching the accurate pairing made in
                    // Start.
                    weapon.MuzzleLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.MuzzleLevel, muzzleStar);
                    ShowBar(weapon.MuzzleLevel, muzzleBar, maxLength[3], maxLimit[3], maxCan[3], weapon.Accurate);
                    OnMuzzleClick();
                    SetButton();
                    XHShow(weapon.MuzzleLevel);
                }
                #endregion
                break;
            case "子弹":
                #region 子弹升级
                if (weapon.BulletLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }
                    else if (weapon.ResetNum == 0 && (weapon.BulletLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.BulletLevel + 1) * ConsumeChip)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.BulletLevel);
                    }
                    else
                    {
                        if ((weapon.BulletLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0)
                    {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，强化人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }
                    // The bullet upgrade updates bar row 4. The guide check after the switch reads
                    // this level.
                    weapon.BulletLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.BulletLevel, bulletStar);
                    ShowBar(weapon.BulletLevel, bulletBar, maxLength[4], maxLimit[4], maxCan[4], weapon.Damage);
                    OnBulletClick();
                    SetButton();
                    XHShow(weapon.BulletLevel);
                }
                #endregion
                break;
            case "枪托":
                #region 枪托升级
                if (weapon.GunstockLevel < 3 && weapon.Level < WeaponData.maxLevel)
                {
                    if (weapon.ResetNum > 0)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        weapon.ResetNum--;
                        resetNumLabel.text = "" + weapon.ResetNum;
                    }
                    else if (weapon.ResetNum == 0 && (weapon.GunstockLevel + 1) * ConsumeGold <= SaveLoad.gold && SaveLoad.chip >= (weapon.GunstockLevel + 1) * ConsumeChip)
                    {
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                        GetChipNum(weapon.GunstockLevel);
                    }
                    else
                    {
                        if ((weapon.GunstockLevel + 1) * ConsumeGold > SaveLoad.gold)
                        {
                            TopUpUI.type = 1;
                            topUpUI.SetActive(true);//提示金币不足，应该弹出提示框
                        }
                        else
                        {
                            TopBar.addType = "强化芯片";
                            promptUI.SetActive(true);//提示芯片不足，应该弹出提示框
                        }
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
                        return;
                    }
                    GameUtils.DCEvent_OnEvent("62-" + weapon.ID, "1");//打埋点，强化次数
                    if (SaveLoad.StatisticsPeople[1, weapon.ID - 1] == 0)
                    {
                        GameUtils.DCEvent_OnEvent("61-" + weapon.ID, "1");//打埋点，强化人数
                        SaveLoad.StatisticsPeople[1, weapon.ID - 1] = 1;
                        SaveLoad._instance.SaveStatisticsPeople(1, weapon.ID - 1);
                    }

                    // The gunstock upgrade updates bar row 5, matching the recoil pairing made in
                    // Start.
                    weapon.GunstockLevel += 1;
                    weapon.Level += 1;
                    EffectsUI.isJJ = false;
                    effectsUI.SetActive(true);
                    ShowPartStar(weapon.GunstockLevel, gunstockStar);
                    ShowBar(weapon.GunstockLevel, gunstockBar, maxLength[5], maxLimit[5], maxCan[5], weapon.Recoil);
                    OnGunstockClick();
                    SetButton();
                    XHShow(weapon.GunstockLevel);
                }
                #endregion
                break;
        }
        // This check runs after any part's upgrade, so once the bullet is at 3 any further upgrade
        // made with the dialogue showing advances the guide.
        if (dialogueUI.activeSelf)
        {
            if (weapon.BulletLevel == 3)
            {
                SaveLoad.guide++;
                DialogueUI._instance.Show();
            }
        }
        // On success the clip played is btnAudio[0]. When a case only broke, the clip left from
        // the last assignment plays.
        btnUpgrade.gameObject.GetComponent<UIPlaySound>().Play();
        ShowGunStar(SaveLoad.weaponStar[weapon.ID - 1]);
        ComponentRedDotShow();
        // ComponentRedDotShow has just recomputed the part dots, so the upgrade dot is copied
        // again from the selected part.
        switch (propertiesLabel.text)
        {
            case "瞄准镜":
                UpGradeRedDotShow(btnSights.transform.Find("dian").gameObject);
                break;
            case "枪身":
                UpGradeRedDotShow(btnGunbody.transform.Find("dian").gameObject);
                break;
            case "弹夹":
                UpGradeRedDotShow(btnMagazine.transform.Find("dian").gameObject);
                break;
            case "枪口":
                UpGradeRedDotShow(btnMuzzle.transform.Find("dian").gameObject);
                break;
            case "子弹":
                UpGradeRedDotShow(btnBullet.transform.Find("dian").gameObject);
                break;
            case "枪托":
                UpGradeRedDotShow(btnGunstock.transform.Find("dian").gameObject);
                break;
        }
    }

    void GetChipNum(int partLevel)
    {
        // Deducts level + 1 times each unit cost. Level 0 costs 1 chip and 1000 gold. A level
        // outside 0 to 2 deducts nothing but still saves.
        switch (partLevel)
        {
            case 0://如果当前星级为0
                SaveLoad.chip -= (ConsumeChip * 1);
                TopBar._instance.OnGold(-(ConsumeGold * 1));
                break;
            case 1://如果当前星级为1
                SaveLoad.chip -= (ConsumeChip * 2);
                TopBar._instance.OnGold(-(ConsumeGold * 2));
                break;
            case 2://如果当前星级为2
                SaveLoad.chip -= (ConsumeChip * 3);
                TopBar._instance.OnGold(-(ConsumeGold * 3));
                break;
        }
        // Only chips are saved here. The gold change goes through TopBar.OnGold.
        SaveLoad.SaveChip();
        // Previews the next level's cost. From level 2 this passes 3, which ShowConsume does not
        // handle.
        ShowConsume(partLevel + 1);
    }

    public void ConsumeUpDateShow()
    {
        // Re-renders the last clicked part through its handler. Case 5 goes through OnBulletClick,
        // which can also advance the guide.
        if (selectGO != 0)
        {
            switch (selectGO)
            {
                case 1:
                    OnSightsClick();
                    break;
                case 2:
                    OnGunbodyClick();
                    break;
                case 3:
                    OnMagazineClick();
                    break;
                case 4:
                    OnMuzzleClick();
                    break;
                case 5:
                    OnBulletClick();
                    break;
                case 6:
                    OnGunstockClick();
                    break;
            }
        }
    }

    void ShowConsume(int partLevel)
    {
        // The cost multiplier is level + 1. "[ff0000]" is an NGUI color tag, so a shortfall shows
        // in red. Example: 1 chip at level 1 gives "[ff0000]1[ffffff]/2".
        switch (partLevel)
        {
            case 0://如果当前星级为0
                chipUseLabel.text = (ConsumeChip * 1).ToString();
                chipNumLabel.text = "" + SaveLoad.chip;
                if (SaveLoad.chip < (ConsumeChip * 1))
                {
                    chipLabel.text = "[ff0000]" + SaveLoad.chip + "[ffffff]/" + (ConsumeChip * 1);
                }
                else
                {
                    chipLabel.text = "" + SaveLoad.chip + "/" + (ConsumeChip * 1);
                }
                if (SaveLoad.gold < (ConsumeGold * 1))
                {
                    goldLabel.text = "[ff0000]" + (ConsumeGold * 1);
                }
                else
                {
                    goldLabel.text = "" + (ConsumeGold * 1);
                }

                break;
            case 1://如果当前星级为1
                chipUseLabel.text = (ConsumeChip * 2).ToString();
                chipNumLabel.text = "" + SaveLoad.chip;
                if (SaveLoad.chip < (ConsumeChip * 2))
                {
                    chipLabel.text = "[ff0000]" + SaveLoad.chip + "[ffffff]/" + (ConsumeChip * 2);
                }
                else
                {
                    chipLabel.text = "" + SaveLoad.chip + "/" + (ConsumeChip * 2);
                }
                if (SaveLoad.gold < (ConsumeGold * 2))
                {
                    goldLabel.text = "[ff0000]" + (ConsumeGold * 2);
                }
                else
                {
                    goldLabel.text = "" + (ConsumeGold * 2);
                }
                break;
            case 2://如果当前星级为2
                chipUseLabel.text = (ConsumeChip * 3).ToString();
                chipNumLabel.text = "" + SaveLoad.chip;
                if (SaveLoad.chip < (ConsumeChip * 3))
                {
                    chipLabel.text = "[ff0000]" + SaveLoad.chip + "[ffffff]/" + (ConsumeChip * 3);
                }
                else
                {
                    chipLabel.text = "" + SaveLoad.chip + "/" + (ConsumeChip * 3);
                }
                if (SaveLoad.gold < (ConsumeGold * 3))
                {
                    goldLabel.text = "[ff0000]" + (ConsumeGold * 3);
                }
                else
                {
                    goldLabel.text = "" + (ConsumeGold * 3);
                }
                break;
        }
    }

    //枪的等级显示
    void ShowGunStar(int star)
    {
        // Stars below the rank get "星1" and the rest, up to WeaponData.maxStar, get "星2". Both
        // bounds must stay within the 9 slots of gunStar.
        for (int i = 0; i < star; i++)
        {
            gunStar[i].GetComponent<UISprite>().spriteName = "星1";
        }
        for (int i = star; i < WeaponData.maxStar; i++)
        {
            gunStar[i].GetComponent<UISprite>().spriteName = "星2";
        }
    }

    //枪的等级创建
    void CreateGunStar()
    {
        // Stars are cloned from star1 and placed 20 units apart. WeaponData.maxStar must not
        // exceed 9, the length of gunStar.
        for (int i = 0; i < WeaponData.maxStar; i++)
        {
            gunStar[i] = UnityEngine.Object.Instantiate(star1) as GameObject;
            gunStar[i].transform.parent = gunStarPos;
            gunStar[i].transform.localPosition = Vector3.zero + new Vector3(i * 20, 0, 0);
            gunStar[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //部件等级显示
    void ShowPartStar(int level, GameObject[] go)
    {
        // Level must be between 0 and partMaxLevel. A larger level indexes past the three stars.
        for (int i = 0; i < level; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "星1";
        }
        for (int i = level; i < partMaxLevel; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "星2";
        }
    }

    //部件的等级创建
    void CreatePartStar(Transform pos, GameObject[] go)
    {
        // Part stars are cloned from star2 and spaced 15 units apart. ShowPartStar later swaps
        // their sprites.
        for (int i = 0; i < partMaxLevel; i++)
        {
            go[i] = UnityEngine.Object.Instantiate(star2) as GameObject;
            go[i].transform.parent = pos;
            go[i].transform.localPosition = Vector3.zero + new Vector3(i * 15, 0, 0);
            go[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //进度条最大值存储
    void BarArray(Weapon wq)
    {//仅仅存储最大值，初始的时候是否有提升
        // Scales the type maximum by 10/8. Example: Crit 0.1 and CritAdd 0.05 give 0.25, and
        // maxLength is 0.3125. Accurate and recoil subtract the add instead of adding it.
        maxLength[0] = (wq.Crit + wq.CritAdd * partMaxLevel) / 8f * 10f;
        maxLength[1] = (wq.FiringRate + wq.FiringRateAdd * partMaxLevel) / 8f * 10f;
        maxLength[2] = (wq.Cartridge + wq.CartridgeAdd * partMaxLevel) / 8f * 10f;
        maxLength[3] = (wq.Accurate - wq.AccurateAdd * partMaxLevel) / 8f * 10f;
        maxLength[4] = (wq.Damage + wq.DamageAdd * partMaxLevel) / 8f * 10f;
        maxLength[5] = (wq.Recoil - wq.RecoilAdd * partMaxLevel) / 8f * 10f;

        maxLimit[0] = wq.Crit + wq.CritAdd * partMaxLevel;
        maxLimit[1] = wq.FiringRate + wq.FiringRateAdd * partMaxLevel;
        maxLimit[2] = wq.Cartridge + wq.CartridgeAdd * partMaxLevel;
        maxLimit[3] = wq.Accurate - wq.AccurateAdd * partMaxLevel;
        maxLimit[4] = wq.Damage + wq.DamageAdd * partMaxLevel;
        maxLimit[5] = wq.Recoil - wq.RecoilAdd * partMaxLevel;

        // These use the stored weapon, not wq, so Init must assign that field before calling this.
        maxCan[0] = weapon.Crit + weapon.CritAdd * partMaxLevel;
        maxCan[1] = weapon.FiringRate + weapon.FiringRateAdd * partMaxLevel;
        maxCan[2] = weapon.Cartridge + weapon.CartridgeAdd * partMaxLevel;
        maxCan[3] = weapon.Accurate - weapon.AccurateAdd * partMaxLevel;
        maxCan[4] = weapon.Damage + weapon.DamageAdd * partMaxLevel;
        maxCan[5] = weapon.Recoil - weapon.RecoilAdd * partMaxLevel;
    }

    //进度条显示
    void ShowBar(int level, GameObject[] go, float maxLength, float maxLimit, float maxCan, float init)
    {
        //显示区域
        go[0].GetComponent<UIWidget>().width = (int)((maxLimit / maxLength) * 250);//增加条的长度
        go[1].GetComponent<UIWidget>().width = (int)((init / maxLength) * 250);
        // Green segments are placed after the base at 32-unit steps, at 64, 96 and 128 in the
        // example. At level 2, two are "绿" and one is "浅". Each width is truncated to an int
        // before it is used.
        for (int i = 2; i < level + 2; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "绿";
            go[i].transform.localPosition = Vector3.zero + new Vector3(((int)((init / maxLength) * 250)), 0, 0) + new Vector3((i - 2) * ((int)((maxCan - init) / partMaxLevel / maxLength * 250)), 0, 0);
            go[i].transform.localScale = new Vector3(1, 1, 1);
            go[i].GetComponent<UIWidget>().width = (int)((maxCan - init) / partMaxLevel / maxLength * 250);
        }
        // The remaining segments up to barNum use the "浅" sprite in the same slots, so all three
        // positions are set every time.
        for (int i = level + 2; i < barNum; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "浅";
            go[i].transform.localPosition = Vector3.zero + new Vector3(((int)((init / maxLength) * 250)), 0, 0) + new Vector3((i - 2) * ((int)((maxCan - init) / partMaxLevel / maxLength * 250)), 0, 0);
            go[i].transform.localScale = new Vector3(1, 1, 1);
            go[i].GetComponent<UIWidget>().width = (int)((maxCan - init) / partMaxLevel / maxLength * 250);
        }
    }

    //进度条创建
    void CreateBar(Transform pos, GameObject[] go)
    {
        // Index 0 is the "蓝" background. Index 1 keeps the prefab's sprite. Indexes 2 and up are
        // only parented here and get their sprite, position and width in ShowBar.
        go[0] = UnityEngine.Object.Instantiate(bar) as GameObject;
        go[0].transform.parent = pos;
        go[0].transform.localPosition = Vector3.zero;
        go[0].transform.localScale = new Vector3(1, 1, 1);
        go[0].GetComponent<UISprite>().spriteName = "蓝";
        go[1] = UnityEngine.Object.Instantiate(bar) as GameObject;
        go[1].transform.parent = pos;
        go[1].transform.localPosition = Vector3.zero;
        go[1].transform.localScale = new Vector3(1, 1, 1);
        for (int i = 2; i < barNum; i++)
        {
            go[i] = UnityEngine.Object.Instantiate(bar) as GameObject;
            go[i].transform.parent = pos;
        }
    }

    void OnResetClick()
    {
        // Only opens resetUI. The levels are changed in SureReset.
        if (weapon.Level > 0)
        {
            resetUI.SetActive(true);
        }
    }

    void BarShow()
    {
        //经验进度条
        weaponbar.value = ((float)SaveLoad.weaponDebris[weapon.ID - 1]) / 10f;
        component.text = SaveLoad.weaponDebris[weapon.ID - 1] + "/10";
    }

    //点击进阶按钮
    void OnJinJie()
    {
        // The fragment count is not checked here. This relies on the button being enabled only at
        // ten or more fragments.
        GameUtils.DCEvent_OnEvent("64-" + weapon.ID, "1");//打埋点，进阶次数
        if (SaveLoad.StatisticsPeople[2, weapon.ID - 1] == 0) {
            GameUtils.DCEvent_OnEvent("63-" + weapon.ID, "1");//打埋点，进阶人数
            SaveLoad.StatisticsPeople[2, weapon.ID - 1] = 1;
            SaveLoad._instance.SaveStatisticsPeople(2, weapon.ID - 1);
        }

        // Takes ten fragments and saves at once, before the unlock or rank change.
        SaveLoad.weaponDebris[weapon.ID - 1] -= 10; SaveLoad.SaveWeaponDebris(weapon.ID - 1);
        // The first advancement unlocks the weapon without adding a star. Each later one adds one
        // rank and saves it.
        if(SaveLoad.weapon[weapon.ID-1,7] == 0)//没有武器
        {
            SaveLoad.weapon[weapon.ID - 1, 7] = 1; SaveLoad.SaveWeapon(weapon.ID, 7, 1);
            WeaponData.haveWeaponList.Add(weapon.ID);
        }
        else//有武器
        {
            SaveLoad.weaponStar[weapon.ID - 1]++; SaveLoad.SaveWeaponStar(weapon.ID - 1);//解决进阶星星不加的问题
            ShowGunStar(SaveLoad.weaponStar[weapon.ID - 1]);
        }
        
        BarShow();
        WeaponData._intance.OnDataUpdate();
        // If the bullet panel is open, it is re-rendered after OnDataUpdate.
        if (propertiesLabel.text == "子弹")
        {
            OnBulletClick();
        }
        EffectsUI.isJJ = true;
        effectsUI.SetActive(true);
        // The overall panel's damage label is rewritten directly because it reads NowDamage.
        damageLabel.text = "伤害 " + GameUtils.GetRoundFloat(weapon.NowDamage, 0);//进阶点击后，先要显示对应的动画

        // BtnShow grays the advance button again if fewer than ten fragments remain, and enables
        // upgrading now that slot 7 is set. TopShow recolors the banner for the new rank.
        BtnShow();
        TopShow();

    }

    //重置回调函数
    public void SureReset()
    {
        // Credits grow by the summed level. Example: levels 2, 1, 0, 3, 0, 0 give Level 6, so 1
        // existing credit becomes 7. Each later upgrade uses one credit, and no gold or chips are
        // returned.
        weapon.ResetNum = weapon.Level + weapon.ResetNum;
        weapon.SightsLevel = weapon.GunbodyLevel = weapon.MagazineLevel = weapon.MuzzleLevel = weapon.BulletLevel = weapon.GunstockLevel = weapon.Level = 0;
        ShowGunStar(SaveLoad.weaponStar[weapon.ID - 1]);
        ShowPartStar(weapon.SightsLevel, sightsStar);
        ShowPartStar(weapon.GunbodyLevel, gunbodyStar);
        ShowPartStar(weapon.MagazineLevel, magazineStar);
        ShowPartStar(weapon.MuzzleLevel, muzzleStar);
        ShowPartStar(weapon.BulletLevel, bulletStar);
        ShowPartStar(weapon.GunstockLevel, gunstockStar);

        // The bars are redrawn at level 0 with the stored maxima, so only the base piece and pale
        // segments remain.
        ShowBar(weapon.SightsLevel, sightsBar, maxLength[0], maxLimit[0], maxCan[0], weapon.Crit);
        ShowBar(weapon.GunbodyLevel, gunbodyBar, maxLength[1], maxLimit[1], maxCan[1], weapon.FiringRate);
        ShowBar(weapon.MagazineLevel, magazineBar, maxLength[2], maxLimit[2], maxCan[2], weapon.Cartridge);
        ShowBar(weapon.MuzzleLevel, muzzleBar, maxLength[3], maxLimit[3], maxCan[3], weapon.Accurate);
        ShowBar(weapon.BulletLevel, bulletBar, maxLength[4], maxLimit[4], maxCan[4], weapon.Damage);
        ShowBar(weapon.GunstockLevel, gunstockBar, maxLength[5], maxLimit[5], maxCan[5], weapon.Recoil);

        SetButton();
        // The open part's labels are rewritten for level 0. Apart from crit, these print raw
        // values without GetRoundFloat.
        switch (propertiesLabel.text)
        {//显示界面刷新
            case "瞄准镜":
                nowLabel.text = "暴击率 " + GameUtils.GetRoundFloat(weapon.Crit * 100, 0) + "%";
                nextLabel.text = "暴击率 " + GameUtils.GetRoundFloat((weapon.Crit + weapon.CritAdd) * 100, 0) + "%";
                break;
            case "枪身":
                nowLabel.text = "射速 " + weapon.FiringRate;
                nextLabel.text = "射速 " + (weapon.FiringRate + weapon.FiringRateAdd);
                break;
            case "弹夹":
                nowLabel.text = "弹夹 " + weapon.Cartridge;
                nextLabel.text = "弹夹 " + (weapon.Cartridge + weapon.CartridgeAdd);
                break;
            case "枪口":
                nowLabel.text = "精准 " + weapon.Accurate;
                nextLabel.text = "精准 " + (weapon.Accurate + weapon.AccurateAdd);
                break;
            case "子弹":
                nowLabel.text = "伤害 " + weapon.Damage;
                nextLabel.text = "伤害 " + (weapon.Damage + weapon.DamageAdd);
                break;
            case "枪托":
                nowLabel.text = "后坐力 " + weapon.Recoil;
                nextLabel.text = "后坐力 " + (weapon.Recoil + weapon.RecoilAdd);
                break;
        }
        // GetResetIcon swaps the cost panel for the free-upgrade marker now that credits exist.
        GetResetIcon();
    }

    void GetResetIcon()
    {
        // With credits, the badge count and useUpgrade are shown and the cost panel and prompt are
        // hidden. Without credits, only the cost panel shows.
        if (weapon.ResetNum > 0)
        {
            resetNumBg.SetActive(true);
            resetNumLabel.text = "" + weapon.ResetNum;
            useUpgrade.SetActive(true);
            consume.SetActive(false);
            promptLabel.gameObject.SetActive(false);//部件以到最大等级
        }
        else
        {
            resetNumBg.SetActive(false);
            useUpgrade.SetActive(false);
            consume.SetActive(true);
        }
    }

    public void ChipNumShow()
    {
        // Updates only the owned-chip label. The colored have/need label is refreshed by
        // ShowConsume.
        chipNumLabel.text = "" + SaveLoad.chip;
    }   
}
