/*
 * Runs the weapon loadout screen. OnEnable decides which guide dialogs and hint sprites to show,
 * builds 3D models of the two equipped guns on the character, and fills labels, frame colors,
 * stars and accessory buttons from SaveLoad and WeaponData through init. The handlers bound in
 * Start do one of three things: they hand off to the store or strengthen screen through
 * TopBar.OnConv, they swap the two equipped weapon IDs, or, in OnBtnStart, they spend energy or
 * diamonds, set GameConst map and wave fields and ask the root LoadScreen to load a scene. init is
 * run again by Update on the frame after isShow is set. Star objects are created once in Awake and
 * only restyled later, while gun models are rebuilt on every enable and destroyed on disable.
 */
using UnityEngine;

/// <summary>
/// 武器界面
/// </summary>
public class WeaponUI : MonoBehaviour 
{
    /// <summary>
    /// Opened by both strengthen buttons. The handlers deactivate this object first, then activate
    /// the other screen and pass the pair to TopBar.OnConv.
    /// </summary>
    public GameObject strengthenUI;					// 强化界面
    /// <summary>
    /// Template that CreateGunStar clones WeaponData.maxStar times per gun. Only the clones are
    /// restyled later.
    /// </summary>
    public GameObject star1;						// 武器强化等级
    /// <summary>
    /// Opened by both change buttons, with StoreUI.shopNum set to 1 beforehand.
    /// </summary>
    public GameObject storeUI;						// 商店界面
    /// <summary>
    /// Guide dialog. OnEnable opens it for certain SaveLoad.guide values, and the click handlers
    /// test its activeSelf to decide whether a guide step is being answered.
    /// </summary>
    public GameObject dialogueUI;					// 对话界面
    /// <summary>
    /// Opened by OnBtnStart when energy is below 6, after TopBar.addType is set.
    /// </summary>
    public GameObject promptUI;						// 提示界面
    /// <summary>
    /// Opened when a paid boss entry finds too few diamonds, with TopUpUI.type set to 2 first.
    /// </summary>
    public GameObject topUpUI;						// 充值界面
    /// <summary>
    /// Update sets this every frame to the opposite of TopBar's TS object, so setting it elsewhere
    /// has no lasting effect while this screen is enabled.
    /// </summary>
    public GameObject lens;							// 放大镜特效
    /// <summary>
    /// Only one of the two character rigs is active at a time, chosen from SaveLoad.sex in
    /// OnRoleWeaponShow.
    /// </summary>
    private GameObject boy;							// boy手臂
    private GameObject girl;						// girl手臂
    /// <summary>
    /// Models that RoleWeaponShow instantiates for SaveLoad.useWeapon1 and useWeapon2. OnDisable
    /// destroys them, so each enable builds a fresh pair.
    /// </summary>
    private GameObject go1;							// 主武器模型
    private GameObject go2;							// 副武器模型
    /// <summary>
    /// Cost indicator. It is hidden on every enable, then shown by OnBtnStart with the amount spent
    /// and with either its TL child (energy) or its ZS child (diamonds) visible.
    /// </summary>
    private GameObject use;							// 体力消耗
    /// <summary>
    /// Attachment points under each rig: the first of each pair is under the right hand bone, the
    /// second under the upper spine. RoleWeaponShow decides which model goes where.
    /// </summary>
    private Transform boyTJ;						// 透视
    private Transform boyJJ;						// 聚焦
    private Transform girlTJ;						// 透视
    private Transform girlJJ;						// 聚焦
    private UIButton btnMainChange;					// 主手枪更换
    private UIButton btnMainStrengthen;				// 主手枪强化
    private UIButton btnSecondChange;				// 副手枪更换
    private UIButton btnSecondStrengthen;			// 副手枪强化
    private UIButton btnExchange;					// 交换位置
    private UIButton btnStart;						// 挑战关卡
    private UILabel combatLabel;					// 战斗力
    private UILabel mainWeaponName;					// 主手枪名字
    private UILabel mainWeaponFire;					// 主手枪火力
    private UILabel secondWeaponName;				// 副手枪名字
    private UILabel secondWeaponFire;				// 副手枪火力
    private Transform mainStarPos;					// 主手枪为止
    private Transform secondStarPos;				// 副手枪位置
    private UISprite mainTop;						// 主手枪背景框
    private UISprite secondTop;						// 副手枪背景框
    private UISprite mainWeaponSprite;				// 主手枪图标
    private UISprite secondWeaponSprite;			// 副手枪图标
    private GameObject mainDian;					// 主手枪黄点
    private GameObject secondDian;					// 副手枪黄点
    /// <summary>
    /// All four accessory buttons share OnEquip, and Equip1Show parses their GameObject names as
    /// integers to build icon names.
    /// </summary>
    private UIButton btn1;							// 配件按钮1
    private UIButton btn2;							// 配件按钮2
    private UIButton btn3;							// 配件按钮3
    private UIButton btn4;							// 配件按钮4
    private GameObject equipUI;						// 配件商店界面
    private GameObject gift;						// 可赠武器界面
    private GameObject gift1;						// 勤力钻
    private GameObject gift2;						// 火箭炮
    private GameObject gift3;						// 激雷
    /// <summary>
    /// When true, the next Update calls init and clears the flag. OnEnable and OnExchangeClick set
    /// it.
    /// </summary>
    private bool isShow = true;						// 开启页面是否修改star
    private Vector3 t1;								// 奖励物品位置1
    private Vector3 t2;								// 奖励物品位置2
    private Vector3 t3;								// 奖励物品位置3
    /// <summary>
    /// Resolved in init by matching weapon IDs against SaveLoad.useWeapon1 and useWeapon2.
    /// OnBtnStart, GetWeaponLevel and the strengthen handlers read these, so init must have run
    /// first.
    /// </summary>
    private Weapon mainWeapon;						// 主手枪
    private Weapon secondWeapon;					// 副手枪
    /// <summary>
    /// Both arrays hold 9 slots, while CreateGunStar and ShowGunStar loop up to WeaponData.maxStar
    /// and up to the star count passed in. Neither value may exceed 9.
    /// </summary>
    private GameObject[] mainStar = new GameObject[9];			// 主武器强化等级装备
    private GameObject[] secondStar = new GameObject[9];		// 副武器强化等级
    /// <summary>
    /// Static, so it survives this screen being disabled. OnEnable reads 1 or 2 to show hints, and
    /// the first left click in Update resets it to 0.
    /// </summary>
    public static int lastChallengeNum = 0;			// 记录上一次挑战关卡的序号
    private GameObject WeaponShowgameobject;
    private GameObject MainWeapongameobject;
    private GameObject SecondWeapongameobject;

    // 单例
    public static WeaponUI _instance = null;
    void Awake()
    {
        _instance = this;
        // transform.Find returns null for a missing path, and the chained .gameObject or
        // GetComponent call then throws, so each path here must exist under this object.
        boy = transform.Find("PlayerShow/Role/boy").gameObject;
        girl = transform.Find("PlayerShow/Role/girl").gameObject;
        boyTJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
        boyJJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();
        girlTJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
        girlJJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();

        btnMainChange = transform.Find("MainWeapon/Change").GetComponent<UIButton>();
        btnMainStrengthen = transform.Find("MainWeapon/Strengthen").GetComponent<UIButton>();
        btnSecondChange = transform.Find("SecondWeapon/Change").GetComponent<UIButton>();
        btnSecondStrengthen = transform.Find("SecondWeapon/Strengthen").GetComponent<UIButton>();
        btnExchange = transform.Find("ExchangeWeapon").GetComponent<UIButton>();
        use = transform.Find("energy").gameObject;
        t1 = new Vector3(6, 128, 0);
        t2 = new Vector3(6, 42, 0);
        t3 = new Vector3(6, -44, 0);
        btnStart = transform.Find("Challenge").GetComponent<UIButton>();
        combatLabel = transform.Find("CombatEffectiveness/Label").GetComponent<UILabel>();
        mainWeaponName = transform.Find("MainWeapon/Name/Name").GetComponent<UILabel>();
        mainWeaponFire = transform.Find("MainWeapon/Fire").GetComponent<UILabel>();
        secondWeaponName = transform.Find("SecondWeapon/Name/Name").GetComponent<UILabel>();
        secondWeaponFire = transform.Find("SecondWeapon/Fire").GetComponent<UILabel>();
        mainStarPos = transform.Find("MainWeapon/Name/Xing").GetComponent<Transform>();
        secondStarPos = transform.Find("SecondWeapon/Name/Xing").GetComponent<Transform>();
        mainTop = transform.Find("MainWeapon/top").GetComponent<UISprite>();
        secondTop = transform.Find("SecondWeapon/top").GetComponent<UISprite>();
        mainWeaponSprite = transform.Find("MainWeapon/Weapon").GetComponent<UISprite>();
        secondWeaponSprite = transform.Find("SecondWeapon/Weapon").GetComponent<UISprite>();
        mainDian = transform.Find("MainWeapon/Strengthen/dian").gameObject;
        secondDian = transform.Find("SecondWeapon/Strengthen/dian").gameObject;

        gift = transform.Find("gift").gameObject;
        gift1 = transform.Find("gift/qlz").gameObject;
        gift2 = transform.Find("gift/hj").gameObject;
        gift3 = transform.Find("gift/jy").gameObject;

        btn1 = transform.Find("equip/1").GetComponent<UIButton>();
        btn2 = transform.Find("equip/2").GetComponent<UIButton>();
        btn3 = transform.Find("equip/3").GetComponent<UIButton>();
        btn4 = transform.Find("equip/4").GetComponent<UIButton>();
        equipUI = transform.Find("EquipShow").gameObject;

        // OnEnable toggles these three panels as a group; OnShow and OnEquip toggle only the
        // first.
        WeaponShowgameobject = transform.Find("WeaponShow").gameObject;
        MainWeapongameobject = transform.Find("MainWeapon").gameObject;
        SecondWeapongameobject = transform.Find("SecondWeapon").gameObject;

        // Stars are cloned once per lifetime here rather than on enable, so re-enabling the screen
        // only restyles them through ShowGunStar.
        CreateGunStar(mainStarPos, mainStar);
        CreateGunStar(secondStarPos, secondStar);
        SMSsuccess._instance.ShowChaPing(1);
    }

    void OnEnable()
    {
        // The gift panel is visible only when VersionMark.IS_SNIPER is true, and GiftShow is
        // called before the panel is activated.
        if (VersionMark.IS_SNIPER)
        {
            GiftShow();
            gift.SetActive(true);
        }
        else
            gift.SetActive(false);

        // After a challenge recorded as 1, guide step 60 opens while SaveLoad.IsOneFail is still
        // 0. Once OnMainStrengthenClick has set it to 1, only the hint sprite on the main
        // strengthen button appears.
        if (lastChallengeNum == 1)
        {
            if (SaveLoad.IsOneFail == 0)
            {
                SaveLoad.guide = 60;
                dialogueUI.SetActive(true);
            }
            else
            {
                btnMainStrengthen.transform.Find("Sprite").gameObject.SetActive(true);
            }
        }
        // After a challenge recorded as 2, the hint sprite on accessory button 2 is shown. Update
        // hides both hints again on the next click.
        if (lastChallengeNum == 2)
            btn2.transform.Find("Sprite").gameObject.SetActive(true);

        use.SetActive(false);

        // OnBtnStart advances guide steps 8 and 19 to 9 and 20, then picks the tutorial wave from
        // those values.
        if (SaveLoad.guide == 8 || SaveLoad.guide == 19)
            dialogueUI.SetActive(true);

        // 只有在第4关里第一次挑战boss关卡，配件界面才会有新手引导。只有在进入离开boss关卡的时候，配件界面才会有新手引导
        if (SaveLoad.Levels_NowGKStart == 4 || SaveLoad.Levels_NowGKStart1 == 4)
        {
            // Guide step 50 opens only while isOpenEquip is 0. OnEquip sets it to 1, so this
            // prompt stops once the accessory screen has been opened during the guide.
            if (ButtonClick.Level_G == 4 && SaveLoad.isOpenEquip == 0)
            {
                SaveLoad.guide = 50;
                dialogueUI.SetActive(true);
            }
        }

        // Builds new models on each enable; this pairs with the Destroy calls in OnDisable.
        OnRoleWeaponShow();
        isShow = true;
        // init runs now so the labels are right on the first rendered frame, and isShow makes
        // Update run it once more.
        init();
        WeaponData._intance.UpdateHave();
        // From level 60 on, outside boss and PK modes, the single WeaponShow panel replaces the
        // main and second weapon panels, and the exchange button is hidden.
        if (ButtonClick.Level_G >= 60 && !SaveLoad.isBoss && !SaveLoad.isPK)
        {
            WeaponShowgameobject.SetActive(true);
            MainWeapongameobject.SetActive(false);
            SecondWeapongameobject.SetActive(false);
            btnExchange.gameObject.SetActive(false);
        }
        else
        {
            WeaponShowgameobject.SetActive(false);
            MainWeapongameobject.SetActive(true);
            SecondWeapongameobject.SetActive(true);
            btnExchange.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Destroying the models here keeps them from piling up under the attachment points across
	/// enable cycles.
	/// </summary>
	void OnDisable () {
        Object.Destroy(go1);
        Object.Destroy(go2);
	}

    void Start()
    {
        // NGUI EventDelegate binds these by method name string, so renaming a handler also
        // requires changing its string here.
        btnMainChange.onClick.Add(new EventDelegate(this, "OnMainChangeClick"));
        btnMainStrengthen.onClick.Add(new EventDelegate(this, "OnMainStrengthenClick"));
        btnSecondChange.onClick.Add(new EventDelegate(this, "OnSecondChangeClick"));
        btnSecondStrengthen.onClick.Add(new EventDelegate(this, "OnSecondStrengthenClick"));
        btnExchange.onClick.Add(new EventDelegate(this, "OnExchangeClick"));
        btnStart.onClick.Add(new EventDelegate(this, "OnBtnStart"));
        // The four accessory buttons bind to the same handler.
        btn1.onClick.Add(new EventDelegate(this, "OnEquip"));
        btn2.onClick.Add(new EventDelegate(this, "OnEquip"));
        btn3.onClick.Add(new EventDelegate(this, "OnEquip"));
        btn4.onClick.Add(new EventDelegate(this, "OnEquip"));
    }

    void Update()
    {
        // Deferred refresh requested by OnEnable or OnExchangeClick.
        if (isShow)
        {
            init();
            isShow = false;
        }

        // 如果没有开提示界面，放大镜开启
        if (TopBar._instance.TS.activeSelf)
            lens.SetActive(false);
        else
            lens.SetActive(true);

        // 点击主界面恢复为初始界面
        if (Input.GetMouseButtonDown(0) && lastChallengeNum != 0)
        {
            // Any left click anywhere, not only on a button, clears the hint state and hides both
            // hint sprites.
            lastChallengeNum = 0;
            btnMainStrengthen.transform.Find("Sprite").gameObject.SetActive(false);
            btn2.transform.Find("Sprite").gameObject.SetActive(false);           
        }
    }

    /// <summary>
    /// 开启枪械强化提示后，任意点击返回武器界面 展示武器
    /// </summary>
    public void OnShow()
    {
        // The panel is restored only when the accessory screen is open, at chapter 6, outside boss
        // and PK modes, and only if the panel is currently hidden.
        if (equipUI.activeSelf && !WeaponShowgameobject.activeSelf && ButtonClick.Level_Z == 6 && !SaveLoad.isBoss && !SaveLoad.isPK)
            WeaponShowgameobject.SetActive(true);
    }

    public void GiftShow()
    {
    }

    /// <summary>
    /// 初始化界面信息
    /// </summary>
    public void init()
    {
        // 获取主副枪数据
        foreach (Weapon w in WeaponData.weaponList)
        {
            // If several weapons share an ID, the last one wins. If none matches, the field keeps
            // its previous value, which is null on the first call and makes the lines below throw.
            if (w.ID == SaveLoad.useWeapon1)
                mainWeapon = w;
            if (w.ID == SaveLoad.useWeapon2)
                secondWeapon = w;
        }
        // 更换主副武器时，修改武器的背景框
        if (SaveLoad.weaponStar[mainWeapon.ID - 1] < 4)
            mainTop.spriteName = "img_blue";
        else if (SaveLoad.weaponStar[mainWeapon.ID - 1] >= 4 && SaveLoad.weaponStar[mainWeapon.ID - 1] < 7)
            mainTop.spriteName = "img_purple";
        else
            mainTop.spriteName = "img_orange";

        // Frame color follows the star count, indexed by ID - 1 so IDs start at 1: 0–3 stars give
        // blue, 4–6 purple, 7 or more orange. For example, 5 stars gives "img_purple".
        if (SaveLoad.weaponStar[secondWeapon.ID - 1] < 4)
            secondTop.spriteName = "img_blue";
        else if (SaveLoad.weaponStar[secondWeapon.ID - 1] >= 4 && SaveLoad.weaponStar[secondWeapon.ID - 1] < 7)
            secondTop.spriteName = "img_purple";
        else
            secondTop.spriteName = "img_orange";
        // 初始化武器名字、武器火力
        mainWeaponName.text = "【 " + mainWeapon.Name + " 】";
        // Fire is passed through GameUtils.GetRoundFloat with 0, then concatenated with an empty
        // string to make the label text.
        mainWeaponFire.text = GameUtils.GetRoundFloat(mainWeapon.Fire, 0) + "";
        secondWeaponName.text = "【 " + secondWeapon.Name + " 】";
        secondWeaponFire.text = GameUtils.GetRoundFloat(secondWeapon.Fire, 0) + "";
        // 封面图标
        mainWeaponSprite.spriteName = "" + mainWeapon.ID;
        // Icon sprites are named by the bare weapon ID, so ID 12 needs a sprite called "12" in the
        // atlas.
        secondWeaponSprite.spriteName = "" + secondWeapon.ID;
        // 武器星级
        ShowDian(mainWeapon, mainDian);
        // The yellow dots and star rows are recomputed from the current gold and star data on
        // every init.
        ShowDian(secondWeapon, secondDian);
        ShowGunStar(SaveLoad.weaponStar[mainWeapon.ID - 1], mainStar);
        ShowGunStar(SaveLoad.weaponStar[secondWeapon.ID - 1], secondStar);
        // 初始化战斗力
        combatLabel.text = TopBar._instance.GetZDL() + "";
        // 配件按钮位置初始化部分
        EquipShow();
    }

    /// <summary>
    /// 主界面 人物下方武器显示
    /// </summary>
    public void OnRoleWeaponShow()
    {
        // A sex value of 1 selects the boy rig; any other value selects the girl rig.
        if (SaveLoad.sex == 1)
        {
            boy.SetActive(true);
            girl.SetActive(false);
            // Resets the rig's local pose before the models are attached.
            boy.transform.localPosition = Vector3.zero;
            boy.transform.localRotation = Quaternion.identity;
            RoleWeaponShow(boyTJ, boyJJ);
        }
        else
        {
            boy.SetActive(false);
            girl.SetActive(true);
            girl.transform.localPosition = Vector3.zero;
            girl.transform.localRotation = Quaternion.identity;
            RoleWeaponShow(girlTJ, girlJJ);
        }
    }

    /// <summary>
    /// 运用武器时选择透视或者聚焦来显示相应的武器
    /// </summary>
    private void RoleWeaponShow(Transform t1, Transform t2)
    {
        // Prefabs load from Resources at "Weapon/" plus the ID, for example "Weapon/7". A missing
        // prefab gives null, and Instantiate then throws.
        go1 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon1)) as GameObject;
        go2 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon2)) as GameObject;

        // The new clones are not parented yet, so these loops remove only models left from earlier
        // calls, with Destroy taking effect at end of frame. Moving the parenting above these
        // loops would destroy the fresh models as well.
        foreach (Transform t in t1.transform)
        {
            Object.Destroy(t.gameObject);
        }
        foreach (Transform t in t2.transform)
        {
            Object.Destroy(t.gameObject);
        }

        // 同一武器种类来回切换，不会触发OnEnable和OnDisable方法，所以在下面小地方实现了
        // 换武器时动态改变层
        if (WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1) == 1)
        {
            // The parameters t1 and t2 hide the Vector3 fields of the same names. A type-1 main
            // weapon goes to the hand point and the second weapon to the spine point. Any other
            // type swaps them, so the type of useWeapon1 alone decides placement.
            go1.transform.parent = t1;
            go2.transform.parent = t2;
        }
        else
        {
            go1.transform.parent = t2;
            go2.transform.parent = t1;
        }

        // Zero local position, zero rotation and unit scale seat the model exactly on its
        // attachment point, whatever transform the prefab was saved with.
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localRotation = Quaternion.identity;
        go1.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform tt in go1.GetComponentsInChildren<Transform>())
        {
            // Every descendant goes to layer 11. Clones of the prefabs named 7 and 15 go to layer
            // 31 instead, since Unity appends "(Clone)" to instance names.
            tt.gameObject.layer = 11;
            if (go1.name == "7(Clone)" || go1.name == "15(Clone)")
                tt.gameObject.layer = 31;
        }
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localRotation = Quaternion.identity;
        go2.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform tt in go2.GetComponentsInChildren<Transform>())
        {
            tt.gameObject.layer = 11;
            if (go2.name == "7(Clone)" || go2.name == "15(Clone)")
                tt.gameObject.layer = 31;
        }     
    }

    /// <summary>
    /// 是否显示黄点
    /// </summary>
    private void ShowDian(Weapon weapon, GameObject dian)
    {
        // A pending reset count lights the dot. Otherwise the dot lights when the level is below
        // WeaponData.maxLevel and gold covers (Level + 1) * 100; for example, level 3 needs at
        // least 400 gold.
        if (weapon.ResetNum > 0)
        {
            dian.SetActive(true);
        }
        else
        {
            if (weapon.Level < WeaponData.maxLevel)
            {
                if (SaveLoad.gold >= (weapon.Level + 1) * 100)
                    dian.SetActive(true);        
                else
                    dian.SetActive(false);             
            }
            else  
                dian.SetActive(false);                
        }
    }

    /// <summary>
    /// 挑战按钮
    /// </summary>
    public void OnBtnStart()
    {
        // 无尽血迷数据
        SaveLoad.ADResurg = 0;
        // Resets and saves the revive counter and clears the ad flag on every start press, whether
        // or not a level ends up loading.
        SaveLoad.SaveADResurg();
        TurnoverManger.ADTurnSucc = false;

        // 无尽关卡次数统计
        SaveLoad._instance.SaveMonth();
        // Saved on every start press, before any of the checks below.
        SaveLoad._instance.SaveDay();

        // 获取武器等级
        GetWeaponLevel();
        // 主副武器是手枪还是步枪
        WeaponNum();

        // Three modes follow: normal and 60+ levels, boss levels, and PK.
        if (SaveLoad.isPK == false)
        {
            // 血迷和boss关卡
            if (!SaveLoad.isBoss)
            {
                // Needs at least 6 energy plus any one of: main or second weapon stars at least
                // Level_Z, TSGK set, Level_G above 60, guide below 20, or isLimitStar equal to 1.
                // For example, Level_Z 3 with stars 2 and 3 passes on the second weapon.
                if (SaveLoad.energy >= 6 && (SaveLoad.weaponStar[mainWeapon.ID - 1] >= ButtonClick.Level_Z || SaveLoad.TSGK || ButtonClick.Level_G > 60 
                || SaveLoad.weaponStar[secondWeapon.ID - 1] >= ButtonClick.Level_Z || SaveLoad.guide < 20 || SaveLoad.isLimitStar == 1))
                {
                    // 设置点击播放不同音效
                    btnStart.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                    // Counted for every start that passes the check above, including 60+ starts
                    // that end in a gift prompt rather than a load.
                    SaveLoad.TZGK++;
                    SaveLoad._instance.SaveTZGK();
                    // Moves guide 8 to 9 or 19 to 20; the tutorial branch below tests those values
                    // to pick the wave.
                    if (SaveLoad.guide == 8 || SaveLoad.guide == 19)
                    {
                        SaveLoad.guide++;
                        dialogueUI.SetActive(false);
                    }
                    // 获取关卡进度
                    LoadScreen loadScreen = this.transform.root.GetComponent<LoadScreen>();
                    // These GameConst fields and the LoadScreen scene name must be set before
                    // LoadGameScreen is called.
                    GameConst.FromUI = true;
                    GameConst.IsPvP = false;
                    GameConst.playerIsMale = SaveLoad.sex == 1 ? true : false;

                    // 普通关卡
                    if (ButtonClick.Level_G < 60)
                    {
                        // Normal levels cost 6 energy through TopBar.OnEnergy, saved at once, and
                        // the energy variant of the indicator shows the cost.
                        LogoManger.KAI = true;
                        TopBar._instance.OnReturnClickTop();
                        TopBar._instance.OnEnergy(-6);
                        SaveLoad.SaveEnergy();
                        use.SetActive(true);
                        use.GetComponent<UILabel>().text = "-6";
                        use.transform.Find("TL").gameObject.SetActive(true);
                        use.transform.Find("ZS").gameObject.SetActive(false);

                        // During the guide, map index 0 and Level_Z 0 give the scene "map0".
                        if (SaveLoad.guide < 21)
                        {
                            GameConst.showMapIndex = 0;
                            // Each tutorial event fires once, guarded by a GuideOpenPeople flag
                            // that is set and saved. Guide 9 plays wave 2 and guide 20 plays wave
                            // 3.
                            if (SaveLoad.guide == 9)
                            {
                                if (SaveLoad.GuideOpenPeople[1] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("71-B", "1");
                                    SaveLoad.GuideOpenPeople[1] = 1;
                                    SaveLoad._instance.SaveGuideOpenPeople(1);
                                }
                                GameUtils.DCLevels_begin("72-B");
                                GameConst.showWaveIndex = 2;
                                ButtonClick.Level_Z = 0;
                            }
                            if (SaveLoad.guide == 20)
                            {
                                if (SaveLoad.GuideOpenPeople[2] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("71-C", "1");
                                    SaveLoad.GuideOpenPeople[2] = 1;
                                    SaveLoad._instance.SaveGuideOpenPeople(2);
                                }
                                GameUtils.DCLevels_begin("72-C");
                                GameConst.showWaveIndex = 3;
                                ButtonClick.Level_Z = 0;
                            }
                        }
                        else
                        {
                            // Each chapter holds six levels, so wave = Level_G - (Level_Z - 1) *
                            // 6; Level_Z 3 with Level_G 14 gives wave 2. A Level_G of 0 is first
                            // set to Level_Z * 6, which gives wave 6.
                            GameConst.showMapIndex = ButtonClick.Level_Z;

                            // 从挑战界面挑战后。level_g == 0
                            if (ButtonClick.Level_G == 0)
                                ButtonClick.Level_G = ButtonClick.Level_Z * 6;
                            GameConst.showWaveIndex = ButtonClick.Level_G - (ButtonClick.Level_Z - 1) * 6;

                            GameUtils.DCLevels_begin("72-" + ButtonClick.Level_G);
                            // Row 5 of StatisticsPeople holds one first-time flag per level, at
                            // column Level_G - 1.
                            if (SaveLoad.StatisticsPeople[5, ButtonClick.Level_G - 1] == 0)
                            {
                                GameUtils.DCEvent_OnEvent("71-" + ButtonClick.Level_G, "1");
                                SaveLoad.StatisticsPeople[5, ButtonClick.Level_G - 1] = 1;
                                SaveLoad._instance.SaveStatisticsPeople(5, ButtonClick.Level_G - 1);
                            }

                            // 装备挑战关卡统计
                            EquipStatisticsPos(ButtonClick.Level_G);
                        }
                        // The scene name follows the chapter, so Level_Z 2 loads "map2", unless
                        // one of the overrides below applies.
                        loadScreen.ScreenName = "map" + ButtonClick.Level_Z;

                        // 因为是血迷小于8关，所以只有第4关才会出现GameConst.showMapIndex大于4
                        if (ButtonClick.Level_Z == 4 && ButtonClick.Level_G - (ButtonClick.Level_Z - 1) * 6 == 5)
                        {
                            // Level 23 (chapter 4, wave 5) loads map5 wave 6, and level 30
                            // (chapter 5, wave 6) loads map2 wave 7, overriding the chapter scene.
                            GameConst.showMapIndex = 5;
                            GameConst.showWaveIndex = 6;
                            loadScreen.ScreenName = "map" + 5;
                        }
                        if (ButtonClick.Level_Z == 5 && ButtonClick.Level_G - (ButtonClick.Level_Z - 1) * 6 == 6)
                        {
                            GameConst.showMapIndex = 2;
                            GameConst.showWaveIndex = 7;
                            loadScreen.ScreenName = "map" + 2;
                        }
                        if (SaveLoad.TSGK)
                        {
                            // Runs after the scene name is fixed, so the new Level_Z affects only
                            // later code. The counter index Level_G - 25 means these levels start
                            // at 25; for example, level 27 uses index 2.
                            ButtonClick.Level_Z = ButtonClick.GKL + 1;
                            SaveLoad.TSGKNumber[ButtonClick.Level_G - 25]--;
                            SaveLoad.SaveTSGKNumber(ButtonClick.Level_G - 25);
                        }
                        loadScreen.LoadGameScreen();
                    }
                    else  // 小于3关，不能进入boss关卡，而从无尽血迷计量关卡进入是60后，点击提升此时ButtonClick.Level_Z未设置为1
                    {
                        // boss关卡之后无尽血迷关卡
                        loadScreen.ScreenName = "map" + 6;
                        // Levels above 60 use map6 with wave Level_G - 60, so 62 is wave 2, and
                        // their counter index is Level_G - 61. A Level_G of exactly 60 also lands
                        // here with wave 0, which matches none of the four blocks below, so
                        // nothing loads.
                        GameConst.showMapIndex = 6;
                        GameConst.showWaveIndex = ButtonClick.Level_G - 60;
                        GameUtils.DCLevels_begin("72-" + ButtonClick.Level_G);
                        // Each wave loads only if the listed SaveLoad.weapon entry is 1 or this
                        // level's TSXDNumber is 3. In that case 6 energy is spent, which the outer
                        // condition already guaranteed, and the counter drops by one. Otherwise
                        // SMSsuccess.OnGiftWeaponInstance is called instead.
                        if (GameConst.showWaveIndex == 1)
                        {
                            if (SaveLoad.weapon[3, 7] == 1 || SaveLoad.TSXDNumber[ButtonClick.Level_G - 61] == 3)
                            {
                                LogoManger.KAI = true;
                                TopBar._instance.OnReturnClickTop();
                                TopBar._instance.OnEnergy(-6);
                                SaveLoad.SaveEnergy();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-6";
                                use.transform.Find("TL").gameObject.SetActive(true);
                                use.transform.Find("ZS").gameObject.SetActive(false);
                                SaveLoad.TSXDNumber[ButtonClick.Level_G - 61]--;
                                SaveLoad.SaveTSXDNumber(ButtonClick.Level_G - 61);
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                SMSsuccess._instance.OnGiftWeaponInstance(4, false);
                            }
                        }
                        if (GameConst.showWaveIndex == 2)
                        {
                            if (SaveLoad.weapon[11, 7] == 1 || SaveLoad.TSXDNumber[ButtonClick.Level_G - 61] == 3)
                            {
                                LogoManger.KAI = true;
                                TopBar._instance.OnReturnClickTop();
                                TopBar._instance.OnEnergy(-6);
                                SaveLoad.SaveEnergy();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-6";
                                use.transform.Find("TL").gameObject.SetActive(true);
                                use.transform.Find("ZS").gameObject.SetActive(false);
                                SaveLoad.TSXDNumber[ButtonClick.Level_G - 61]--;
                                SaveLoad.SaveTSXDNumber(ButtonClick.Level_G - 61);
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                SMSsuccess._instance.OnGiftWeaponInstance(4, false);
                            }
                        }
                        if (GameConst.showWaveIndex == 3)
                        {
                            if (SaveLoad.weapon[4, 7] == 1 || SaveLoad.TSXDNumber[ButtonClick.Level_G - 61] == 3)
                            {
                                LogoManger.KAI = true;
                                TopBar._instance.OnReturnClickTop();
                                TopBar._instance.OnEnergy(-6);
                                SaveLoad.SaveEnergy();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-6";
                                use.transform.Find("TL").gameObject.SetActive(true);
                                use.transform.Find("ZS").gameObject.SetActive(false);
                                SaveLoad.TSXDNumber[ButtonClick.Level_G - 61]--;
                                SaveLoad.SaveTSXDNumber(ButtonClick.Level_G - 61);
                                // max.power泰坦60关
                                loadScreen.ScreenName = "map" + 7;
                                GameConst.showMapIndex = 7;
                                GameConst.showWaveIndex = 2;
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                SMSsuccess._instance.OnGiftWeaponInstance(5, false);
                            }
                        }
                        // Waves above 4, from Level_G 65 on, match no block and load nothing.
                        if (GameConst.showWaveIndex == 4)
                        {
                            if (SaveLoad.weapon[5, 7] == 1 || SaveLoad.TSXDNumber[ButtonClick.Level_G - 61] == 3)
                            {
                                LogoManger.KAI = true;
                                TopBar._instance.OnReturnClickTop();
                                TopBar._instance.OnEnergy(-6);
                                SaveLoad.SaveEnergy();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-6";
                                use.transform.Find("TL").gameObject.SetActive(true);
                                use.transform.Find("ZS").gameObject.SetActive(false);
                                SaveLoad.TSXDNumber[ButtonClick.Level_G - 61] -= 1;
                                SaveLoad.SaveTSXDNumber(ButtonClick.Level_G - 61);
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                SMSsuccess._instance.OnGiftWeaponInstance(6, false);
                            }
                        }
                    }
                }
                else
                {
                    // The second clip plays for a refused start.
                    btnStart.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];

                    // Low energy is reported before the star requirement.
                    if (SaveLoad.energy < 6)
                    {
                        TopBar.addType = "体力";
                        promptUI.SetActive(true);
                    }
                    else
                    {
                        // With enough energy, the refusal comes from weapon stars, so guide step
                        // 41 opens, except on TSGK levels.
                        if (!SaveLoad.TSGK)
                        {
                            SaveLoad.guide = 41;
                            dialogueUI.SetActive(true);
                        }
                    }
                }
            }
            else  // boss关卡
            {
                // Boss mode does not check energy; after the first run the cost is paid in
                // diamonds.
                btnStart.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];

                // Set before the switch, so it is true even when the top-up screen opens instead
                // of a level loading.
                LogoManger.KAI = true;
                LoadScreen loadScreen = this.transform.root.GetComponent<LoadScreen>();
                GameConst.FromUI = true;
                GameConst.IsPvP = false;
                GameConst.playerIsMale = SaveLoad.sex == 1 ? true : false;

                // Each boss i (1–4) is free while bossMode[i - 1] is 0; that first run sets it to
                // 1 and stores the start time. Later runs cost 5 * i diamonds, that is 5, 10, 15
                // or 20. Any other bossNum does nothing here.
                switch (BossUI.bossNum)
                {
                    case 1:
                        if (SaveLoad.bossMode[0] == 0)
                        {
                            SaveLoad.isPay = false;
                            // Boss statistics use num 101–104, which EquipStatisticsPos maps to
                            // columns 30–33.
                            EquipStatisticsPos(100 + 1);
                            GameUtils.DCLevels_begin("74-1");
                            if (SaveLoad.StatisticsPeople[6, 0] == 0)
                            {
                                GameUtils.DCEvent_OnEvent("73-1", "1");
                                SaveLoad.StatisticsPeople[6, 0] = 1;
                                SaveLoad._instance.SaveStatisticsPeople(6, 0);
                            }
                            TopBar._instance.OnReturnClickTop();
                            SaveLoad.bossMode[0] = 1;
                            SaveLoad._instance.SaveBossMode(0);
                            // TimeManager's NowTime is cast to int before it is saved.
                            SaveLoad.BossOpenTime[0] = (int)TimeManager.getInstance().NowTime;
                            SaveLoad._instance.SaveBossOpenTime(0);
                            // Boss 1 loads map2 wave 3, boss 2 map3 wave 4, boss 3 map5 wave 6,
                            // and boss 4 map2 wave 7.
                            GameConst.showMapIndex = 2;
                            GameConst.showWaveIndex = 3;
                            loadScreen.ScreenName = "map" + 2;
                            loadScreen.LoadGameScreen();
                        }
                        else
                        {
                            // isPay marks a paid run. The diamonds are taken through
                            // TopBar.OnDiamond, and the indicator shows its diamond variant.
                            if (SaveLoad.diamond >= 5)      // 5钻石进入boss关卡
                            {
                                SaveLoad.isPay = true;
                                EquipStatisticsPos(100 + 1);
                                GameUtils.DCLevels_begin("76-1");
                                if (SaveLoad.StatisticsPeople[7, 0] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("75-1", "1");
                                    SaveLoad.StatisticsPeople[7, 0] = 1;
                                    SaveLoad._instance.SaveStatisticsPeople(7, 0);
                                }
                                // 关闭顶部界面，消耗专属钻石，修改地图信息，加载关卡地图
                                TopBar._instance.OnReturnClickTop();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-5";
                                use.transform.Find("TL").gameObject.SetActive(false);
                                use.transform.Find("ZS").gameObject.SetActive(true);
                                TopBar._instance.OnDiamond(-5);
                                GameConst.showMapIndex = 2;
                                GameConst.showWaveIndex = 3;
                                loadScreen.ScreenName = "map" + 2;
                                loadScreen.LoadGameScreen();
                            }
                            else   // 钻石不够，弹出窗口
                            {
                                // Type 2 is set before the top-up screen is activated.
                                TopUpUI.type = 2;
                                topUpUI.SetActive(true);
                            }
                        }
                        break;
                    case 2:
                        if (SaveLoad.bossMode[1] == 0)
                        {
                            SaveLoad.isPay = false;
                            EquipStatisticsPos(100 + 2);
                            GameUtils.DCLevels_begin("74-2");
                            if (SaveLoad.StatisticsPeople[6, 1] == 0)
                            {
                                GameUtils.DCEvent_OnEvent("73-2", "1");
                                SaveLoad.StatisticsPeople[6, 1] = 1;
                                SaveLoad._instance.SaveStatisticsPeople(6, 1);
                            }
                            TopBar._instance.OnReturnClickTop();
                            SaveLoad.bossMode[1] = 1;
                            SaveLoad._instance.SaveBossMode(1);
                            SaveLoad.BossOpenTime[1] = (int)TimeManager.getInstance().NowTime;
                            SaveLoad._instance.SaveBossOpenTime(1);
                            GameConst.showMapIndex = 3;
                            GameConst.showWaveIndex = 4;
                            loadScreen.ScreenName = "map" + 3;
                            loadScreen.LoadGameScreen();
                        }
                        else
                        {
                            if (SaveLoad.diamond >= 10)
                            {
                                SaveLoad.isPay = true;
                                EquipStatisticsPos(100 + 2);
                                GameUtils.DCLevels_begin("76-2");
                                if (SaveLoad.StatisticsPeople[7, 1] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("75-2", "1");
                                    SaveLoad.StatisticsPeople[7, 1] = 1;
                                    SaveLoad._instance.SaveStatisticsPeople(7, 1);
                                }
                                TopBar._instance.OnReturnClickTop();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-10";
                                use.transform.Find("TL").gameObject.SetActive(false);
                                use.transform.Find("ZS").gameObject.SetActive(true);
                                TopBar._instance.OnDiamond(-10);
                                GameConst.showMapIndex = 3;
                                GameConst.showWaveIndex = 4;
                                loadScreen.ScreenName = "map" + 3;
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                TopUpUI.type = 2;
                                topUpUI.SetActive(true);
                            }
                        }
                        break;
                    case 3:
                        if (SaveLoad.bossMode[2] == 0)
                        {
                            SaveLoad.isPay = false;
                            EquipStatisticsPos(100 + 3);
                            GameUtils.DCLevels_begin("74-3");
                            if (SaveLoad.StatisticsPeople[6, 2] == 0)
                            {
                                GameUtils.DCEvent_OnEvent("73-3", "1");
                                SaveLoad.StatisticsPeople[6, 2] = 1;
                                SaveLoad._instance.SaveStatisticsPeople(6, 2);
                            }
                            TopBar._instance.OnReturnClickTop();
                            SaveLoad.bossMode[2] = 1;
                            SaveLoad._instance.SaveBossMode(2);
                            SaveLoad.BossOpenTime[2] = (int)TimeManager.getInstance().NowTime;
                            SaveLoad._instance.SaveBossOpenTime(2);
                            GameConst.showMapIndex = 5;
                            GameConst.showWaveIndex = 6;
                            loadScreen.ScreenName = "map" + 5;
                            loadScreen.LoadGameScreen();
                        }
                        else
                        {
                            if (SaveLoad.diamond >= 15)
                            {
                                SaveLoad.isPay = true;
                                EquipStatisticsPos(100 + 3);
                                GameUtils.DCLevels_begin("76-3");
                                if (SaveLoad.StatisticsPeople[7, 2] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("75-3", "1");
                                    SaveLoad.StatisticsPeople[7, 2] = 1;
                                    SaveLoad._instance.SaveStatisticsPeople(7, 2);
                                }
                                TopBar._instance.OnReturnClickTop();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-15";
                                use.transform.Find("TL").gameObject.SetActive(false);
                                use.transform.Find("ZS").gameObject.SetActive(true);
                                TopBar._instance.OnDiamond(-15);
                                GameConst.showMapIndex = 5;
                                GameConst.showWaveIndex = 6;
                                loadScreen.ScreenName = "map" + 5;
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                TopUpUI.type = 2;
                                topUpUI.SetActive(true);
                            }
                        }
                        break;
                    case 4:
                        if (SaveLoad.bossMode[3] == 0)
                        {
                            SaveLoad.isPay = false;
                            EquipStatisticsPos(100 + 4);
                            GameUtils.DCLevels_begin("74-4");
                            if (SaveLoad.StatisticsPeople[6, 3] == 0)
                            {
                                GameUtils.DCEvent_OnEvent("73-4", "1");
                                SaveLoad.StatisticsPeople[6, 3] = 1;
                                SaveLoad._instance.SaveStatisticsPeople(6, 3);
                            }
                            TopBar._instance.OnReturnClickTop();
                            SaveLoad.bossMode[3] = 1;
                            SaveLoad._instance.SaveBossMode(3);
                            SaveLoad.BossOpenTime[3] = (int)TimeManager.getInstance().NowTime;
                            SaveLoad._instance.SaveBossOpenTime(3);
                            GameConst.showMapIndex = 2;
                            GameConst.showWaveIndex = 7;
                            loadScreen.ScreenName = "map" + 2;
                            loadScreen.LoadGameScreen();
                        }
                        else
                        {
                            if (SaveLoad.diamond >= 20)
                            {
                                SaveLoad.isPay = true;
                                EquipStatisticsPos(100 + 4);
                                GameUtils.DCLevels_begin("76-4");
                                if (SaveLoad.StatisticsPeople[7, 3] == 0)
                                {
                                    GameUtils.DCEvent_OnEvent("75-4", "1");
                                    SaveLoad.StatisticsPeople[7, 3] = 1;
                                    SaveLoad._instance.SaveStatisticsPeople(7, 3);
                                }
                                TopBar._instance.OnReturnClickTop();
                                use.SetActive(true);
                                use.GetComponent<UILabel>().text = "-20";
                                use.transform.Find("TL").gameObject.SetActive(false);
                                use.transform.Find("ZS").gameObject.SetActive(true);
                                TopBar._instance.OnDiamond(-20);
                                GameConst.showMapIndex = 2;
                                GameConst.showWaveIndex = 7;
                                loadScreen.ScreenName = "map" + 2;
                                loadScreen.LoadGameScreen();
                            }
                            else
                            {
                                TopUpUI.type = 2;
                                topUpUI.SetActive(true);
                            }
                        }
                        break;
                }
            }
        }
        else
        {
            // PK
            GameUtils.DCLevels_begin("72-" + (900 + SaveLoad.PKLevel));
            btnStart.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
            TopBar._instance.OnReturnClickTop();
            LogoManger.KAI = true;
            LoadScreen loadScreen = this.transform.root.GetComponent<LoadScreen>();
            GameConst.FromUI = true;
            GameConst.IsPvP = true;
            GameConst.playerIsMale = SaveLoad.sex == 1 ? true : false;
            // PK uses map index 100 and the "mapPVP" scene, takes no energy or diamonds, and
            // counts the match in PvPNumber.
            GameConst.showMapIndex = 100;
            GameConst.showWaveIndex = 1;
            SaveLoad.PvPNumber++;
            SaveLoad.SavePvPNumber();
            loadScreen.ScreenName = "mapPVP";
            loadScreen.LoadGameScreen();
        }
        // Plays whichever clip the branch above chose. For an unmatched bossNum, this is the
        // success clip set before the switch.
        btnStart.gameObject.GetComponent<UIPlaySound>().Play();
    }

    /// <summary>
    /// 主武器更换
    /// </summary>
    public void OnMainChangeClick()
    {
        // Deactivating this screen first triggers OnDisable, which destroys the gun models.
        this.gameObject.SetActive(false);
        StoreUI.shopNum = 1;
        storeUI.SetActive(true);
        if (dialogueUI.activeSelf)
        {
            // Answering the guide here sets isLimitStar to 1, which on its own satisfies the star
            // condition in OnBtnStart.
            SaveLoad.isLimitStar = 1;
            SaveLoad._instance.SaveIsLimitStar();
            StoreUI._instance.WeaponTS(0);
            dialogueUI.SetActive(false);
            // Store scroll index: chapters 1–4 use Level_Z - 1, chapter 5 uses 5, and later
            // chapters don't move it. For example, Level_Z 3 gives 2.
            if (ButtonClick.Level_Z < 5)
                StoreUI._instance.WeaponMove(ButtonClick.Level_Z - 1);
            else if (ButtonClick.Level_Z == 5)
                StoreUI._instance.WeaponMove(ButtonClick.Level_Z);
        }
        // TopBar.OnConv receives the screen being hidden and the one being shown.
        TopBar._instance.OnConv(this.gameObject, storeUI); 
    }

    /// <summary>
    /// 主武器强化
    /// </summary>
    public void OnMainStrengthenClick()
    {
        // Answering the strengthen guide sets IsOneFail to 1, so OnEnable later shows only the
        // hint sprite instead of reopening step 60.
        if (dialogueUI.activeSelf)
        {
            SaveLoad.guide++;
            dialogueUI.SetActive(false);
            SaveLoad.IsOneFail = 1;
            SaveLoad.SaveIsOneFail();
        }
        this.gameObject.SetActive(false);
        strengthenUI.SetActive(true);
        // The strengthen screen reads the weapon to work on from WeaponData.thisWeapon.
        WeaponData.thisWeapon = mainWeapon;
        TopBar._instance.OnConv(this.gameObject, strengthenUI);  
    }

    /// <summary>
    /// 副武器更换
    /// </summary>
    void OnSecondChangeClick()
    {
        // Unlike the main change button, this path has no guide handling.
        this.gameObject.SetActive(false);
        StoreUI.shopNum = 1;
        storeUI.SetActive(true);
        TopBar._instance.OnConv(this.gameObject, storeUI); 
    }

    /// <summary>
    /// 副武器强化
    /// </summary>
    void OnSecondStrengthenClick()
    {
        this.gameObject.SetActive(false);
        strengthenUI.SetActive(true);
        // Selects the second weapon for strengthening.
        WeaponData.thisWeapon = secondWeapon;
        TopBar._instance.OnConv(this.gameObject, strengthenUI);
    }

    /// <summary>
    /// 交换按钮
    /// </summary>
    void OnExchangeClick()
    {
        // Swaps both slot IDs and saves them, and isShow makes the next Update refresh labels,
        // frames and stars. The character models are rebuilt only on the next OnEnable.
        int a = SaveLoad.useWeapon1;
        SaveLoad.useWeapon1 = SaveLoad.useWeapon2;
        SaveLoad.useWeapon2 = a;
        SaveLoad.SaveUseWeapon1();
        SaveLoad.SaveUseWeapon2();
        isShow = true;
    }

    /// <summary>
    /// 展示武器星级
    /// </summary>
    private void ShowGunStar(int star, GameObject[] go)
    {
        // The first star entries get the "星1" sprite and the rest up to maxStar get "星2". For
        // example, star 3 with maxStar 9 styles indices 0–2 one way and 3–8 the other.
        for (int i = 0; i < star; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "星1";
        }
        for (int i = star; i < WeaponData.maxStar; i++)
        {
            go[i].GetComponent<UISprite>().spriteName = "星2";
        }       
    }

    /// <summary>
    /// 生成武器星级
    /// </summary>
    private void CreateGunStar(Transform pos, GameObject[] go)
    {       
        // Stars are laid out 20 units apart from the anchor, so index 4 sits at x = 80.
        for (int i = 0; i < WeaponData.maxStar; i++)
        {
            go[i] = (GameObject)Instantiate(star1);
            go[i].transform.parent = pos;
            go[i].transform.localPosition = Vector3.zero + new Vector3(i * 20, 0, 0);
            go[i].transform.localScale = new Vector3(1, 1, 1);
        }            
    }

    /// <summary>
    /// 获取当前武器的等级
    /// </summary>
    private void GetWeaponLevel()
    {
        // 给各个部件赋值，便于过关地图中武器伤害数值的计算
        if (mainWeapon.Type == 1)
        {
            // A type-1 main weapon fills assaultLevel and the second weapon fills sniperLevel; any
            // other type swaps the roles. Both arrays take six entries in the order sights, body,
            // magazine, muzzle, bullet, stock.
            SaveLoad.assaultLevel[0] = mainWeapon.SightsLevel;
            SaveLoad.assaultLevel[1] = mainWeapon.GunbodyLevel;
            SaveLoad.assaultLevel[2] = mainWeapon.MagazineLevel;
            SaveLoad.assaultLevel[3] = mainWeapon.MuzzleLevel;
            SaveLoad.assaultLevel[4] = mainWeapon.BulletLevel;
            SaveLoad.assaultLevel[5] = mainWeapon.GunstockLevel;

            SaveLoad.sniperLevel[0] = secondWeapon.SightsLevel;
            SaveLoad.sniperLevel[1] = secondWeapon.GunbodyLevel;
            SaveLoad.sniperLevel[2] = secondWeapon.MagazineLevel;
            SaveLoad.sniperLevel[3] = secondWeapon.MuzzleLevel;
            SaveLoad.sniperLevel[4] = secondWeapon.BulletLevel;
            SaveLoad.sniperLevel[5] = secondWeapon.GunstockLevel;
        }
        else
        {
            SaveLoad.assaultLevel[0] = secondWeapon.SightsLevel;
            SaveLoad.assaultLevel[1] = secondWeapon.GunbodyLevel;
            SaveLoad.assaultLevel[2] = secondWeapon.MagazineLevel;
            SaveLoad.assaultLevel[3] = secondWeapon.MuzzleLevel;
            SaveLoad.assaultLevel[4] = secondWeapon.BulletLevel;
            SaveLoad.assaultLevel[5] = secondWeapon.GunstockLevel;

            SaveLoad.sniperLevel[0] = mainWeapon.SightsLevel;
            SaveLoad.sniperLevel[1] = mainWeapon.GunbodyLevel;
            SaveLoad.sniperLevel[2] = mainWeapon.MagazineLevel;
            SaveLoad.sniperLevel[3] = mainWeapon.MuzzleLevel;
            SaveLoad.sniperLevel[4] = mainWeapon.BulletLevel;
            SaveLoad.sniperLevel[5] = mainWeapon.GunstockLevel;          
        }
    }

    // 判断主副武器是什么武器
    private void WeaponNum()
    {
        // Both counters restart at 0. Each loop adds the 1-based position of an equipped weapon
        // among weaponList entries of its own type, stopping at that weapon. For example, types
        // [1,2,1,2] with useWeapon1 third and useWeapon2 fourth give handWeapon 2 and backWeapon
        // 2. Two equipped weapons of the same type add into the same counter.
        SaveLoad.handWeapon = 0;
        SaveLoad.backWeapon = 0;
        foreach (Weapon w in WeaponData.weaponList)
        {
            if (w.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1))
            {
                if (w.Type == 1)
                {
                    SaveLoad.handWeapon++;
                    // 确保在主武器之前的武器都为手枪
                    if (w.ID == SaveLoad.useWeapon1)
                        break;
                }
                else
                {
                    SaveLoad.backWeapon++;
                    if (w.ID == SaveLoad.useWeapon1)
                        break;
                }
            }
        }
        foreach (Weapon w in WeaponData.weaponList)
        {
            if (w.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon2))
            {
                if (w.Type == 1)
                {
                    SaveLoad.handWeapon++;
                    if (w.ID == SaveLoad.useWeapon2)
                        break;
                }
                else
                {
                    SaveLoad.backWeapon++;
                    if (w.ID == SaveLoad.useWeapon2)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 装备统计
    /// </summary>
    private void EquipStatisticsPos(int num)
    {
        // For each owned accessory 0–3, an event ("80-", "82-", "84-" or "86-" plus num) fires on
        // every start. A first-time event ("79-", "81-", "83-" or "85-") fires once per num,
        // guarded by StatisticsPeople rows 8–11.
        if (SaveLoad.equip[0] == 1)
        {
            GameUtils.DCEvent_OnEvent("80-" + num, "1");
            // Levels (num below 100) use column num - 1. Bosses 101–104 use num - 71, that is
            // columns 30–33, so those rows need at least 34 columns.
            if (num < 100)
            {
                if (SaveLoad.StatisticsPeople[8, num - 1] == 0)
                {
                    GameUtils.DCEvent_OnEvent("79-" + num, "1");
                    SaveLoad.StatisticsPeople[8, num - 1] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(8, num - 1);
                }
            }
            else
            {
                if (SaveLoad.StatisticsPeople[8, num - 71] == 0)
                {
                    GameUtils.DCEvent_OnEvent("79-" + num, "1");
                    SaveLoad.StatisticsPeople[8, num - 71] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(8, num - 71); 
                }
            }
        }
        if (SaveLoad.equip[1] == 1)
        {
            GameUtils.DCEvent_OnEvent("82-" + num, "1");
            if (num < 100)
            {
                if (SaveLoad.StatisticsPeople[9, num - 1] == 0)
                {
                    GameUtils.DCEvent_OnEvent("81-" + num, "1");
                    SaveLoad.StatisticsPeople[9, num - 1] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(9, num - 1);
                }
            }
            else
            {
                if (SaveLoad.StatisticsPeople[9, num - 71] == 0)
                {
                    GameUtils.DCEvent_OnEvent("81-" + num, "1");
                    SaveLoad.StatisticsPeople[9, num - 71] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(9, num - 71);
                }
            }
        }
        if (SaveLoad.equip[2] == 1)
        {
            GameUtils.DCEvent_OnEvent("84-" + num, "1");
            if (num < 100)
            {
                if (SaveLoad.StatisticsPeople[10, num - 1] == 0)
                {
                    GameUtils.DCEvent_OnEvent("83-" + num, "1");
                    SaveLoad.StatisticsPeople[10, num - 1] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(10, num - 1);
                }
            }
            else
            {
                if (SaveLoad.StatisticsPeople[10, num - 71] == 0)
                {
                    GameUtils.DCEvent_OnEvent("83-" + num, "1");
                    SaveLoad.StatisticsPeople[10, num - 71] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(10, num - 71);
                }
            }
        }
        if (SaveLoad.equip[3] == 1)
        {
            GameUtils.DCEvent_OnEvent("86-" + num, "1");
            if (num < 100)
            {
                if (SaveLoad.StatisticsPeople[11, num - 1] == 0)
                {
                    GameUtils.DCEvent_OnEvent("85-" + num, "1");
                    SaveLoad.StatisticsPeople[11, num - 1] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(11, num - 1);
                }
            }
            else
            {
                if (SaveLoad.StatisticsPeople[11, num - 71] == 0)
                {
                    GameUtils.DCEvent_OnEvent("85-" + num, "1");
                    SaveLoad.StatisticsPeople[11, num - 71] = 1;
                    SaveLoad._instance.SaveStatisticsPeople(11, num - 71);
                }
            }
        }
    }

    // 配件按钮部分
    public void EquipShow()
    {
        // Flags equip[0] to equip[3] map to btn1 to btn4. Here 0 means missing and any other value
        // means owned, while EquipStatisticsPos counts only a value of 1.
        if (SaveLoad.equip[0] == 0)
        {
            Equip1Show(btn1, false);
        }
        else
        {
            Equip1Show(btn1, true);
        }
        if (SaveLoad.equip[1] == 0)
        {
            Equip1Show(btn2, false);
        }
        else
        {
            Equip1Show(btn2, true);
        }
        if (SaveLoad.equip[2] == 0)
        {
            Equip1Show(btn3, false);
        }
        else
        {
            Equip1Show(btn3, true);
        }
        if (SaveLoad.equip[3] == 0)
        {
            Equip1Show(btn4, false);
        }
        else
        {
            Equip1Show(btn4, true);
        }
    }
    /// <summary>
    /// Swaps the frame sprite, the icon, and the have/no child objects between owned and missing
    /// states.
    /// </summary>
    void Equip1Show(UIButton btn, bool ishave)
    {
        if (ishave)
        {
            // normalSprite is set along with spriteName, so NGUI returns to the same sprite after
            // hover or press.
            btn.GetComponent<UISprite>().spriteName = "配件2";
            btn.normalSprite = "配件2";
            // Owned icons use the button name, so button "2" gives "img_zb2".
            btn.transform.Find("equip").GetComponent<UISprite>().spriteName = "img_zb" + btn.gameObject.name;
            btn.transform.Find("have").gameObject.SetActive(true);
            btn.transform.Find("no").gameObject.SetActive(false);
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "配件1";
            btn.normalSprite = "配件1";
            // Missing icons add 4 to the parsed name, so button "2" gives "img_zb6". int.Parse
            // throws if a button name is not numeric.
            btn.transform.Find("equip").GetComponent<UISprite>().spriteName = "img_zb" + (int.Parse(btn.gameObject.name) + 4);
            btn.transform.Find("have").gameObject.SetActive(false);
            btn.transform.Find("no").gameObject.SetActive(true);
        }
    }
    public void OnEquip()
    {
        // Answering the guide advances the step, lets DialogueUI show the next one, and saves
        // isOpenEquip = 1, which stops OnEnable from reopening guide step 50.
        if (dialogueUI.activeSelf)
        {
            SaveLoad.guide++;
            DialogueUI._instance.Show();
            SaveLoad.isOpenEquip = 1;
            SaveLoad._instance.SaveIsOpenEquip();
        }
        equipUI.SetActive(true);
        // Above level 60, the WeaponShow panel is hidden while the accessory screen is open, and
        // OnShow restores it only at chapter 6. This test excludes 60 itself, while the one in
        // OnEnable includes it.
        if (ButtonClick.Level_G > 60)
            WeaponShowgameobject.SetActive(false);
    }
}
