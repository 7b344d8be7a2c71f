/*
 * Runs the PK lobby screen. On each enable it spawns the player model with its two weapons, shows
 * the battlefield tier for the player's points and, after a recorded win, drops a care package
 * into an empty slot. Box durations, tier thresholds and a 24-entry drop table are read from JSON
 * resources once in Awake. Slot values in SaveLoad encode state: 0 is empty, 1–4 is a closed box
 * of that type, and 5–8 is an opening box of type value−4. One static countdown, ticked in Update,
 * decides through the label text whether a click opens the box or shows the popup.
 */
using UnityEngine;
using SimpleJSON;
using LitJson;

public class PKManager : MonoBehaviour
{
    /// <summary>
    /// Set to this in Awake, giving other code static access to the live instance.
    /// </summary>
    public static PKManager _instance = null;

    private GameObject boxpopup = null;

    private GameObject role=null;
    private GameObject go1;
    private GameObject go2;
    private Transform roleTF=null;
    private UIButton btnBox1 = null;
    private UIButton btnBox2 = null;
    private UIButton btnGO = null;
    private UILabel boxTime1=null;
    private UILabel boxTime2 = null;
    private UILabel boxMaxTime1 = null;
    private UILabel boxMaxTime2 = null;
    private UILabel boxUse1 = null;
    private UILabel boxUse2 = null;
    private GameObject box1 = null;
    private GameObject box2 = null;
    private GameObject boxOpen1 = null;
    private GameObject boxOpen2 = null;
    private UISprite boxGO1 = null;
    private UISprite boxGO2 = null;
    private UILabel name1 = null;
    private UILabel name2 = null;
    // 战场名称
    private UILabel name3 = null;
    // 图标
    private UISprite icon = null;
  

    private UILabel fire=null;
    private UILabel integral = null;
    private string[] boxType = new string[4];
    /// <summary>
    /// Opening duration in seconds per box type, indexed by type−1 and filled from CarePackageType.
    /// BoxShow shows it in whole minutes, and OpenTimeShow subtracts elapsed time from it.
    /// </summary>
    public static int[] boxTime = new int[4];
    /// <summary>
    /// Seconds left before the opening box may be opened. It is static, so the value survives
    /// disabling; Init and UpdateShow recompute it.
    /// </summary>
    public static int timer=0;
    /// <summary>
    /// Fraction of a second accumulated by Update. Each time it reaches 1, timer drops by one;
    /// OnEnable resets it to 0.
    /// </summary>
    private float time=0.0f;
    public GameObject boxEffects;

    // 战场等级展示页面按钮
    private UIButton battlefieLvButton = null;
    // 战场等级展示页面的关闭按钮
    private UIButton battlefieLvClose = null;
    // 战场等级页面的确认按钮
    private UIButton battlefieLvSure = null;
    // 战场等级页面
    private GameObject battlefielv = null;

    // 战场名称
    private string[] BattlefieldName = new string[6];
    // 战场等级
    private int[] BattlefieldLevel = new int[6];

    #region 掉宝数组
    /// <summary>
    /// Box type awarded per win, read at index BoxDrop−1. OnEnable walks it in order and wraps
    /// after the last entry.
    /// </summary>
    int[] CarePackageDrop = new int[24];
    #endregion
    // Use this for initialization
    void Awake()
    {
        _instance = this;
        // Every lookup assumes this exact child hierarchy. A renamed child makes Find return null,
        // and the chained call then throws.
        boxpopup = transform.Find("boxpopup").gameObject;
        roleTF = transform.Find("PlayerShow/Role").transform;
        btnBox1 = transform.Find("box1/box/Sprite").GetComponent<UIButton>();
        btnBox2 = transform.Find("box2/box/Sprite").GetComponent<UIButton>();
        btnGO = transform.Find("right/btnGO").GetComponent<UIButton>();
        boxTime1 = transform.Find("box1/box/open/time").GetComponent<UILabel>();
        boxTime2 = transform.Find("box2/box/open/time").GetComponent<UILabel>();
        boxMaxTime1 = transform.Find("box1/box/notopen/time").GetComponent<UILabel>();
        boxMaxTime2 = transform.Find("box2/box/notopen/time").GetComponent<UILabel>();
        boxUse1 = transform.Find("box1/box/open/Label").GetComponent<UILabel>();
        boxUse2 = transform.Find("box2/box/open/Label").GetComponent<UILabel>();
        boxGO1 = transform.Find("box1").GetComponent<UISprite>();
        boxGO2 = transform.Find("box2").GetComponent<UISprite>();
        box1 = transform.Find("box1/box").gameObject;
        box2 = transform.Find("box2/box").gameObject;
        boxOpen1 = transform.Find("box1/box/open").gameObject;
        boxOpen2 = transform.Find("box2/box/open").gameObject;
        fire = transform.Find("Fire/Label").GetComponent<UILabel>();
        integral = transform.Find("right/jifen").GetComponent<UILabel>();
        name1 = transform.Find("right/name1").GetComponent<UILabel>();
        name2 = transform.Find("right/name2").GetComponent<UILabel>();
        name3 = transform.Find("right/name3").GetComponent<UILabel>();
        icon = transform.Find("right/icon").GetComponent<UISprite>();

        #region 战场等级展示监听
        battlefielv = transform.Find("hierarchy").gameObject;
        // The tier icon doubles as the button that opens the tier overview. Both close and confirm
        // only hide it again.
        battlefieLvButton = icon.gameObject.GetComponent<UIButton>();
        battlefieLvButton.onClick.Add(new EventDelegate(this, "OnbattlefieLvClick"));
        battlefieLvClose = battlefielv.transform.Find("BG/close").GetComponent<UIButton>();
        battlefieLvClose.onClick.Add(new EventDelegate(this, "OnbattlefieLvCloseClick"));
        battlefieLvSure = battlefielv.transform.Find("BG/open").GetComponent<UIButton>();
        battlefieLvSure.onClick.Add(new EventDelegate(this, "OnbattlefieLvCloseClick"));
        #endregion
        // The tables must be loaded here, because Awake runs before OnEnable, which reads boxTime,
        // BattlefieldLevel and CarePackageDrop.
        ReandJson();
        ReandJson1();
        ReandJson2();

       
    }
    void OnEnable()
    {
        SaveLoad.isPK = true;
        SaveLoad.isBoss = false;
        time = 0.0f;
        // The role must exist before OnRoleWeaponShowManger looks up its bones below.
        RoleShow();
        // A value of 1 is promoted to 2 and saved, so this branch runs only on the first entry
        // after it is set.
        if (SaveLoad.isOpenBoss == 1)
        {
            SaveLoad.isOpenBoss = 2;
            SaveLoad._instance.SaveIsOpenBoss();
        }

        // A pending win is consumed once: the flag is cleared and saved before the reward, so
        // enabling the screen again grants nothing more.
        if (SaveLoad.isPKwin){
            SaveLoad.isPKwin = false;
            SaveLoad.SaveIsPKwin();
            // If both slots already hold a box, nothing drops, but the win is still consumed.
            if (SaveLoad.CarePackage1 == 0 || SaveLoad.CarePackage2 == 0)
            {
                // BoxDrop is a 1-based cursor into the drop table. With 24 entries, going from 23
                // to 24 reads index 23, and going from 24 to 25 wraps to 1 and reads index 0.
                SaveLoad.BoxDrop += 1;
                if (SaveLoad.BoxDrop > CarePackageDrop.Length)
                {
                    SaveLoad.BoxDrop = 1;
                }
                SaveLoad._instance.SaveBoxDrop();
                // Slot 1 is filled first; slot 2 is filled only when slot 1 is occupied.
                if (SaveLoad.CarePackage1 == 0)
                {
                    SaveLoad.CarePackage1 = CarePackageDrop[SaveLoad.BoxDrop - 1];
                    SaveLoad._instance.SaveCarePackage1();
                }
                else
                {
                    SaveLoad.CarePackage2 = CarePackageDrop[SaveLoad.BoxDrop - 1];
                    SaveLoad._instance.SaveCarePackage2();
                }
                BoxEffects.Isbroken = false;
                // The effect gets the zero-based type of the dropped box, so a drop of 3 gives 2.
                BoxEffects.boxNum = CarePackageDrop[SaveLoad.BoxDrop-1] - 1;
                AwardUI.selectID = 0;
                boxEffects.SetActive(true);
            }
        }

        #region 展示战场

        BattlefieldShow();
        #endregion
        OnRoleWeaponShowManger();
        Init();
    }
    void OnDisable()
    {
        // Removes the model spawned in OnEnable, so each enable starts from a fresh instance.
        Destroy(role);
           
    }
	void Start () {
        // Handlers are bound by method name through EventDelegate. Renaming OnBox1, OnBox2 or OnGO
        // breaks the binding without any compile error.
        btnBox1.onClick.Add(new EventDelegate(this, "OnBox1"));
        btnBox2.onClick.Add(new EventDelegate(this, "OnBox2"));
        btnGO.onClick.Add(new EventDelegate(this, "OnGO"));
       
	}

    #region 战场等级展示监听响应

    void OnbattlefieLvClick() {

        battlefielv.SetActive(true);
    }
    void OnbattlefieLvCloseClick()
    {
        battlefielv.SetActive(false);
    }
    #endregion
    void Update() {

        // A pending jump request with code 6 is cleared here and triggers nothing else.
        switch (SaveLoad.interfaceJump)
        {
            case 6:
                SaveLoad.interfaceJump = 0;
                break;
            default:
                break;
        }

        // Only one countdown runs at a time. Slot 1 is checked first, and slot 2 ticks only when
        // slot 1 is not showing an opening box.
        if (boxOpen1.activeSelf && box1.activeSelf)
        {
            if (timer <= 0)
            {
                boxTime1.text = "";
                boxUse1.text = "可立即打开";
            }
            else
            {
                // Whole seconds are counted by summing frame times. Any overshoot past 1 second is
                // discarded when time resets to 0.
                time += Time.deltaTime;
                if (time >= 1.0f)
                {
                    timer--;
                    time = 0;
                }
                if (timer <= 0)
                {
                    boxTime1.text = "";
                    boxUse1.text = "可立即打开";
                }
                else
                {
                    // (timer−1)/60+1 gives the minutes left, rounded up: 61 s gives 2 and 60 s
                    // gives 1.
                    boxUse1.text = "X" + ((timer - 1) / 60 + 1) + "可立即打开";
                    TimeShow(boxTime1);
                }
                
            }
        }
        else if (boxOpen2.activeSelf && box2.activeSelf)
        {
            if (timer == 0)
            {
                boxTime2.text = "";
                boxUse2.text = "可立即打开";
            }
            else
            {
                time += Time.deltaTime;
                if (time >= 1.0f)
                {
                    timer--;
                    time = 0;
                }
                if (timer <= 0)
                {
                    boxTime2.text = "";
                    boxUse2.text = "可立即打开";
                }
                else
                {
                    boxUse2.text = "X" + ((timer - 1) / 60 + 1) + "可立即打开";
                    TimeShow(boxTime2);
                }
            }
        }
    }

    void Init()
    {
        // Shows the power figure from TopBar. Points below zero are stored back as 0 before they
        // are displayed.
        fire.text = TopBar._instance.GetZDL() + "";
        if (SaveLoad.CompetitivePoints < 0)
        {
            SaveLoad.CompetitivePoints = 0;
        }
        integral.text = "积分:" + SaveLoad.CompetitivePoints + "";

        // Both slots share one timer. When both are opening, the larger state picks the duration;
        // for example, states 5 and 7 use boxTime[2].
        if (SaveLoad.CarePackage1 > 4 || SaveLoad.CarePackage2 > 4)
        {
            OpenTimeShow(SaveLoad.CarePackage1 > SaveLoad.CarePackage2? SaveLoad.CarePackage1 : SaveLoad.CarePackage2);
        }
        BoxShow(SaveLoad.CarePackage1, box1, boxGO1, boxMaxTime1);
        BoxShow(SaveLoad.CarePackage2, box2, boxGO2, boxMaxTime2);
    }

    // 根据玩家积分展示玩家所在战场
    void BattlefieldShow() {
        // Picks the tier whose range BattlefieldLevel[i] up to BattlefieldLevel[i+1] holds the
        // points. For example, with thresholds 0, 100, 200 and 150 points, i is 1. At or above the
        // last threshold, the top tier is used. Thresholds must ascend, and points below the first
        // leave the labels and PKLevel unchanged.
        for (int i = 0; i < BattlefieldLevel.Length; i++)
        {
            if (SaveLoad.CompetitivePoints >= BattlefieldLevel[BattlefieldLevel.Length - 1])
            {
                string fightingName = BattlefieldName[BattlefieldLevel.Length - 1] + "级战场";
                name1.text = name2.text = name3.text = fightingName;
                icon.spriteName = BattlefieldName[BattlefieldLevel.Length - 1];
                // PKLevel is the zero-based tier index and is saved whenever it is set.
                SaveLoad.PKLevel = BattlefieldLevel.Length - 1;
                SaveLoad.SavePKLevel();
            }
            else
            {
                // The i+1 index stays in range. At i=5 this branch is reached only when points are
                // below the last threshold, so the first test fails and the second is never
                // evaluated.
                if (SaveLoad.CompetitivePoints >= BattlefieldLevel[i] &&
                SaveLoad.CompetitivePoints < BattlefieldLevel[i + 1])
                {
                    string fightingName = BattlefieldName[i] + "级战场";
                    name1.text = name2.text = name3.text = fightingName;
                    icon.spriteName = BattlefieldName[i];
                    SaveLoad.PKLevel = i;
                    SaveLoad.SavePKLevel();
                }
            }
        }
        
    }
    void TimeShow(UILabel label)
    {
        // Formats timer as HH:MM:SS, zero-padding minutes and seconds. Hours always get one
        // leading 0, so 3725 gives 01:02:05.
        if ((timer % 3600) / 60 > 9)
        {
            if (((timer % 3600) % 60) > 9)
            {
                label.text = "0" + timer / 3600 + ":" + (timer % 3600) / 60 + ":" + ((timer % 3600) % 60);
            }
            else
            {
                label.text = "0" + timer / 3600 + ":" + (timer % 3600) / 60 + ":0" + ((timer % 3600) % 60);
            }

        }
        else
        {
            if (((timer % 3600) % 60) > 9)
            {
                label.text = "0" + timer / 3600 + ":0" + (timer % 3600) / 60 + ":" + ((timer % 3600) % 60);
            }
            else
            {
                label.text = "0" + timer / 3600 + ":0" + (timer % 3600) / 60 + ":0" + ((timer % 3600) % 60);
            }
        }
        
    }
    void OpenTimeShow(int carePackage)
    {
        switch (carePackage)
        {
            case 5:
                // Remaining time is duration − (now − BoxOpenTime). For example, a 600 s box
                // opened 250 s ago leaves 350.
                timer = boxTime[0] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BoxOpenTime);
                break;
            case 6:
                timer = boxTime[1] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BoxOpenTime);
                break;
            case 7:
                timer = boxTime[2] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BoxOpenTime);
                break;
            case 8:
                timer = boxTime[3] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BoxOpenTime);
                break;
            // States below 5 leave timer untouched, so UpdateShow(0) after emptying a slot keeps
            // the current countdown.
            default:
                break;
        }
        // A box whose time has passed clamps to 0, which Update shows as openable at once.
        if (timer < 0)
        {
            timer = 0;
        }
    }

    /// <summary>
    /// Recomputes the countdown for the given state, then redraws both slots.
    /// </summary>
    public void UpdateShow(int carepackage)
    {
        OpenTimeShow(carepackage);
        BoxShow(SaveLoad.CarePackage1, box1, boxGO1, boxMaxTime1);
        BoxShow(SaveLoad.CarePackage2, box2, boxGO2, boxMaxTime2);
    }

    void BoxShow(int carePackage,GameObject box ,UISprite boxGO,UILabel boxMaxTime)
    {
        // An empty slot hides its box and draws the frame at half alpha.
        if (carePackage < 1)
        {
            box.SetActive(false);
            boxGO.color = new Vector4(1, 1, 1, 0.5f);          
        }
        else if (carePackage < 5)
        {
            box.SetActive(true);
            boxGO.color = new Vector4(1, 1, 1, 1);
            box.transform.Find("notopen").gameObject.SetActive(true);
            box.transform.Find("open").gameObject.SetActive(false);
            // A closed box shows its full duration in whole minutes; 1800 s gives 30.
            boxMaxTime.text = boxTime[carePackage - 1] / 60 + "分钟后开启";
        }
        else
        {
            box.SetActive(true);
            boxGO.color = new Vector4(1, 1, 1, 1);
            box.transform.Find("notopen").gameObject.SetActive(false);
            box.transform.Find("open").gameObject.SetActive(true);
        }
        BoxUISpriteShow(carePackage, box);
    }

    void BoxUISpriteShow(int carePackage, GameObject box)
    {
         // Closed states 1–4 and opening states 5–8 map to the same sprites, box1 to box4.
         if (carePackage < 5 && carePackage > 0)
         {
             box.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "box" + carePackage;
         }
        else
         {
            box.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "box" + (carePackage - 4);

         }
    }

    void OnBox1()
    {
        // Opening works only when the label reads exactly 可立即打开, which Update writes once timer
        // reaches 0. The countdown text with the X prefix does not match.
        if (SaveLoad.CarePackage1 > 4 && boxUse1.text == "可立即打开")
        {
            // The reward is chosen by box type, which is the state minus 4.
            AwardDate._instance.Select(AwardDate._instance.GetBoxMax(SaveLoad.CarePackage1 - 4));
            if (SaveLoad.CarePackage1 >= 5)
            {
                // Zero-based type for the effect; state 6 gives 1.
                BoxEffects.boxNum = SaveLoad.CarePackage1 - 5;
            }
            else
            {
                BoxEffects.boxNum = SaveLoad.CarePackage1 - 1;
            }
            boxEffects.SetActive(true);
            // The slot is emptied and saved before the redraw, and UpdateShow(0) leaves timer as
            // it is.
            SaveLoad.CarePackage1 = 0;
            SaveLoad._instance.SaveCarePackage1();
            UpdateShow(SaveLoad.CarePackage1);
        }
        else
        {
            // Any other click, such as on a closed box or a running countdown, records slot 1 and
            // opens the box popup.
            BoxPopup.nowOpen = 1;
            boxpopup.SetActive(true);
        }
       
    }
    void OnBox2()
    {
        // Same flow as OnBox1, for slot 2.
        if (SaveLoad.CarePackage2 > 4 && boxUse2.text == "可立即打开")
        {
            AwardDate._instance.Select(AwardDate._instance.GetBoxMax(SaveLoad.CarePackage2 - 4));
            if (SaveLoad.CarePackage2 >= 5)
            {
                BoxEffects.boxNum = SaveLoad.CarePackage2 - 5;
            }
            else
            {
                BoxEffects.boxNum = SaveLoad.CarePackage2 - 1;
            }
            boxEffects.SetActive(true);
            SaveLoad.CarePackage2 = 0;
            SaveLoad._instance.SaveCarePackage2();
            UpdateShow(SaveLoad.CarePackage2);
        }
        else
        {
            BoxPopup.nowOpen = 2;
            boxpopup.SetActive(true);         
        }
    }
    void OnGO()
    {
        // Leaving clears any pending win. Deactivating this object runs OnDisable, which destroys
        // the role model.
        SaveLoad.isPKwin = false;
        TopBar._instance.weaponUI.SetActive(true);
            gameObject.SetActive(false);
            TopBar._instance.OnConv(gameObject,TopBar._instance.weaponUI);
    }
  

    void RoleShow()
    {
        // A sex value of 1 loads the boy model; any other value loads the girl.
        if (SaveLoad.sex == 1)
        {
            role = Instantiate(Resources.Load("role/boy")) as GameObject;
        }
        else
        {
            role = Instantiate(Resources.Load("role/girl")) as GameObject;
        }
        role.transform.parent = roleTF;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.identity;
        role.transform.localScale = new Vector3(300, 300, 300);
    }

    public void OnRoleWeaponShowManger() {

        // tuji sits under the right hand bone and juji under Spine2. The hand mount is passed
        // first.
        RoleWeaponShow(role.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>(), role.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>());
    }

    void RoleWeaponShow(Transform t1,Transform t2)
    {
        // Weapon prefabs are loaded from Resources/Weapon by their ID, so each ID needs a matching
        // prefab.
        go1 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon1)) as GameObject;
        go2 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon2)) as GameObject;
        // Removes whatever was mounted before. The new instances are attached only after these
        // loops, so they are not destroyed here.
        foreach (Transform child in t1.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in t2.transform)
        {
            Destroy(child.gameObject);
        }
        //装备是盾牌
        if (WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1) == 1)
        {
            // A type-1 first weapon goes to the hand and the second to the spine; otherwise the
            // two swap.
            go1.transform.parent = t1;
            go2.transform.parent = t2;
        }
        else
        {
            go1.transform.parent = t2;
            go2.transform.parent = t1;
        }
        // Setting parent keeps the world pose, so the local values are reset to sit exactly on the
        // mount.
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localRotation = Quaternion.identity;
        go1.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform child in go1.GetComponentsInChildren<Transform>())
        {

            // Every child moves to layer 11, except that prefabs named 7 or 15 go to layer 31.
            // They are matched through the (Clone) suffix that Instantiate adds.
            child.gameObject.layer = 11;
            if (go1.name == "7(Clone)" || go1.name == "15(Clone)")
            {
                child.gameObject.layer = 31;
            }

        }
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localRotation = Quaternion.identity;
        go2.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform child in go2.GetComponentsInChildren<Transform>())
        {

            child.gameObject.layer = 11;
            if (go2.name == "7(Clone)" || go2.name == "15(Clone)")
            {
                child.gameObject.layer = 31;
            }

        }
    }

    void ReandJson()
    {
        // Each item's 1-based ID picks its slot. An ID outside 1–4 throws
        // IndexOutOfRangeException.
        string data = Resources.Load("CarePackageType").ToString();
        JSONNode node = JSON.Parse(data);
        JSONArray array = node.AsArray;
        foreach (JSONNode item in array)
        {
            boxType[item["ID"].AsInt - 1] = (string)item["box"];
            boxTime[item["ID"].AsInt - 1] = item["time"].AsInt;
        }
    }

    void ReandJson1()
    {
        string data = (Resources.Load("BattlefieldLevel")).ToString();
        JSONNode node = JSON.Parse(data);
        JSONArray array = node.AsArray;
        foreach (JSONNode item in array)
        {
            // grade is the tier name used for the labels and the icon sprite, and star is the
            // tier's minimum points. IDs must be 1–6.
            BattlefieldName[item["ID"].AsInt - 1] = (string)item["grade"];
            BattlefieldLevel[item["ID"].AsInt - 1] = item["star"].AsInt;
        }
    }



    void ReandJson2()
    {
        string data = (Resources.Load("CarePackageDrop")).ToString();
        JSONNode node = JSON.Parse(data);
        JSONArray array = node.AsArray;
        foreach (JSONNode item in array)
        {
            // IDs must be 1–24. Entries missing from the JSON stay 0.
            CarePackageDrop[item["ID"].AsInt - 1] = item["box"].AsInt;
        }
    }
}
