/*
 * Drives the boss-challenge screen, where the player browses four bosses, sees their stats and
 * award weapon, and starts a fight for free or for diamonds. Awake caches child widgets, wires the
 * buttons and loads the boss table from JSON. Each time the panel opens, TimeGet works out the
 * cooldown from saved open times, then BossShow spawns the boss model and UpdateShow fills the
 * labels. Update runs the per-second countdown, follows jump requests left in
 * SaveLoad.interfaceJump, and toggles the model and its chains. Boss index, cooldown modes and
 * open times live in static SaveLoad fields shared with other screens.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class BossUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can reach the live panel; it holds whichever BossUI woke last.
    /// </summary>
    public static BossUI _instance;
    public GameObject topUpUI;
    public GameObject txSelect;
    public GameObject promptUI;
    public GameObject storeUI;
    public GameObject giftPrompt;
    public GameObject weaponUI;
    public GameObject diamondPopup;
    public GameObject TS;

    UIButton btnChallenge;              // 挑战
    UIButton btnLeft;                   // 左
    UIButton btnRight;                  // 右
    UIButton btnPopup;                  // 弹窗确定
    /// <summary>
    /// Filled once by JsonRead with one BossInfo per JSON entry; UpdateShow searches it by ID.
    /// </summary>
    ArrayList boss = new ArrayList();
    GameObject diamonObj;               // 钻石弹窗
    Transform pos;                      // boss父对象
    /// <summary>
    /// The boss model spawned by BossShow under pos; it is replaced on every boss change and
    /// destroyed when the panel is disabled.
    /// </summary>
    GameObject go;
    /// <summary>
    /// Static, so the selected boss (1 to 4) is kept between panel openings; BossShow hides the
    /// left button at 1 and the right at 4, which keeps OnLeft and OnRight inside that range.
    /// </summary>
    public static int bossNum = 1;
    /// <summary>
    /// Paid-challenge cooldown in seconds for each boss, indexed bossNum - 1; for example, boss 2
    /// waits 1200 s, which is 20 minutes.
    /// </summary>
    int[] BossTime = { 900, 1200, 1500, 1800 };
    UISprite grade;
    UISprite weapon;
    UISprite map;
    UILabel nameLeft;
    UILabel nameRight;
    UILabel nameWeapon;
    UILabel typeWeapon;
    UILabel txt;
    UILabel fire;
    UILabel nowFire;
    UILabel diamond;
    UISlider HP;
    UISlider ATK;
    UISlider DEF;
    GameObject label1;
    GameObject label2;
    /// <summary>
    /// True while the selected boss is in its paid period (bossMode nonzero); only then does Update
    /// count down and rewrite the timer label.
    /// </summary>
    bool isShow = false;
    int time = 0;               // 剩余时间
    /// <summary>
    /// Accumulates Time.deltaTime so that time drops by one whole second at a time.
    /// </summary>
    float second = 0;           // 一秒

    private void Awake()
    {
        _instance = this;
        // Every path is relative to this panel's own hierarchy, so a renamed or moved child makes
        // Find return null and GetComponent throw here.
        btnChallenge = transform.Find("Panel/right/challenge/Sprite").GetComponent<UIButton>();
        btnLeft = transform.Find("left/left").GetComponent<UIButton>();
        btnRight = transform.Find("left/right").GetComponent<UIButton>();
        btnPopup = transform.Find("diamond/Diamond/Button/sure").GetComponent<UIButton>();
        diamonObj = transform.Find("diamond").gameObject;
        pos = transform.Find("left/Scroll View").transform;
        grade = transform.Find("left/grade").GetComponent<UISprite>();
        weapon = transform.Find("Panel/right/award/weapon").GetComponent<UISprite>();
        map = transform.Find("Panel/right/map").GetComponent<UISprite>();
        nameLeft = transform.Find("left/grade/name").GetComponent<UILabel>();
        nameRight = transform.Find("Panel/right/topbar/name").GetComponent<UILabel>();
        nameWeapon = transform.Find("Panel/right/award/name").GetComponent<UILabel>();
        typeWeapon = transform.Find("Panel/right/award/type").GetComponent<UILabel>();
        txt = transform.Find("left/txt").GetComponent<UILabel>();
        fire = transform.Find("Panel/right/fire/num").GetComponent<UILabel>();
        nowFire = transform.Find("Panel/right/nowFire/num").GetComponent<UILabel>();
        diamond = transform.Find("Panel/right/challenge/Sprite/Label2/Label").GetComponent<UILabel>();
        HP = transform.Find("left/HP").GetComponent<UISlider>();
        ATK = transform.Find("left/ATK").GetComponent<UISlider>();
        DEF = transform.Find("left/EDF").GetComponent<UISlider>();
        label1 = transform.Find("Panel/right/challenge/Sprite/Label1").gameObject;
        label2 = transform.Find("Panel/right/challenge/Sprite/Label2").gameObject;
        // NGUI EventDelegate finds these handlers by method name, so renaming OnChallenge, OnLeft,
        // OnRight or OnPopup breaks the buttons without a compile error.
        btnChallenge.onClick.Add(new EventDelegate(this, "OnChallenge"));
        btnLeft.onClick.Add(new EventDelegate(this, "OnLeft"));
        btnRight.onClick.Add(new EventDelegate(this, "OnRight"));
        btnPopup.onClick.Add(new EventDelegate(this, "OnPopup"));
        // Awake runs before the first OnEnable, so boss is filled before TimeGet and UpdateShow
        // first search it.
        JsonRead();
    }
	void OnEnable () {
        second = 0;
        // Recomputes the remaining cooldown from stored timestamps and respawns the model, so time
        // spent away from the panel is counted.
        TimeGet();
        SaveLoad.isBoss = true;
        SaveLoad.isPK = false;
        // 引导打开的
        if (SaveLoad.isOpenBoss == 0)
        {
            SaveLoad.isOpenBoss = 1;
            SaveLoad._instance.SaveIsOpenBoss();
        }
    }
    private void OnDisable()
    {
        // Removes the spawned model when the panel closes; OnEnable creates a fresh one through
        // TimeGet.
        Destroy(go);
    }

    /// <summary>
    /// 更新弹窗
    /// </summary>
    private void Update()
    {
        // 屏蔽模型
        if (bossNum == 3)
        {
            // Only boss 3's model is hidden while any overlay is open; for the other bosses the
            // model is forced visible every frame.
            if (topUpUI.activeSelf || txSelect.activeSelf || promptUI.activeSelf || diamonObj.activeSelf || TS.activeSelf || giftPrompt.activeSelf)
            {
                go.SetActive(false);
            }
            else
            {
                go.SetActive(true);
            }
            
        }
        else
        {
            go.SetActive(true);
        }


        // 跳转界面
        switch (SaveLoad.interfaceJump)
        {
            // Cases 1 to 3 only call OnEnergy(0) and clear the request; 4 and 5 also set
            // WeaponUI.lastChallengeNum to 1 or 2 and start the challenge at once. Clearing
            // interfaceJump to 0 keeps each request from firing again on the next frame.
            case 1:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                break;
            case 2:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                break;
            case 3:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                break;
            case 4:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                WeaponUI.lastChallengeNum = 1;
                // Runs the same free-or-paid check as the button, so a paid boss without enough
                // diamonds opens the top-up panel.
                OnChallenge();
                break;
            case 5:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                WeaponUI.lastChallengeNum = 2;
                OnChallenge();
                break;
        }
        if (isShow == true)
        {
            second += Time.deltaTime;
            // Carries no leftover, so a frame that overshoots one second drops the extra fraction.
            if (second >= 1)
            {
                time -= 1;
                second = 0;
            }
            // Seconds below 10 get a leading zero: time 605 gives 10 minutes and "05" seconds,
            // while 615 gives 10 and 15.
            if (time % 60 < 10)
            {
                txt.text = (time / 60) + "分0" + (time % 60) + "秒之后免费";
            }
            else
            {
                txt.text = (time / 60) + "分" + (time % 60) + "秒之后免费";
            }
            // When the countdown ends, the selected boss's mode is cleared and saved, and
            // UpdateShow switches the button back to the free label and sets isShow to false.
            if (time <= 0)
            {
                // 重置按钮
                time = 0;
                isShow = false;
                switch (bossNum)
                {
                    case 1:
                        SaveLoad.bossMode[0] = 0;
                        SaveLoad._instance.SaveBossMode(0);
                        break;
                    case 2:
                        SaveLoad.bossMode[1] = 0;
                        SaveLoad._instance.SaveBossMode(1);
                        break;
                    case 3:
                        SaveLoad.bossMode[2] = 0;
                        SaveLoad._instance.SaveBossMode(2);
                        break;
                    case 4:
                        SaveLoad.bossMode[3] = 0;
                        SaveLoad._instance.SaveBossMode(3);
                        break;
                }
                UpdateShow(bossNum);
            }
        }
        // boss擒获时隐藏铁链
        if (TopBar._instance.TS.activeSelf==true)
        {
            // While TopBar's TS panel is showing, the shield and body chains of the boss1 and
            // boss4 prefabs are hidden; these bone paths must match the boss2 rig in those
            // prefabs.
            if (go.name == "boss1(Clone)" || go.name == "boss4(Clone)")
            {
				
                go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild/Chains_Sheild").gameObject.SetActive(false);
                go.transform.Find("boss2/Chains_Body").gameObject.SetActive(false);
            }
        }
        else
        {
            if (TopBar._instance.TS.activeSelf == false && go.name == "boss1(Clone)" || go.name == "boss4(Clone)")
            {
   
                go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild/Chains_Sheild").gameObject.SetActive(true);
                go.transform.Find("boss2/Chains_Body").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 计算剩余时间
    /// </summary>
    void TimeGet()
    {
        // Remaining seconds = cooldown - (now - open time). For example, boss 2 opened 300 s ago
        // leaves 1200 - 300 = 900. A result of zero or below is clamped to 0, and that boss's mode
        // is reset and saved. Any bossNum outside 1 to 4 leaves time unchanged.
        switch (bossNum)
        {
            case 1:
                time = BossTime[0] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BossOpenTime[0]);
                if (time <= 0)
                {
                    time = 0;
                    SaveLoad.bossMode[0] = 0;
                    SaveLoad._instance.SaveBossMode(0);
                }
                break;
            case 2:
                time = BossTime[1] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BossOpenTime[1]);
                if (time <= 0)
                {
                    time = 0;
                    SaveLoad.bossMode[1] = 0;
                    SaveLoad._instance.SaveBossMode(1);
                }
                break;
            case 3:
                time = BossTime[2] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BossOpenTime[2]);
                if (time <= 0)
                {
                    time = 0;
                    SaveLoad.bossMode[2] = 0;
                    SaveLoad._instance.SaveBossMode(2);
                }
                break;
            case 4:
                time = BossTime[3] - ((int)TimeManager.getInstance().NowTime - SaveLoad.BossOpenTime[3]);
                if (time <= 0)
                {
                    time = 0;
                    SaveLoad.bossMode[3] = 0;
                    SaveLoad._instance.SaveBossMode(3);
                }
                break;
        }
        // Runs whether or not the cooldown ended, so every call respawns the model and refreshes
        // the labels.
        BossShow(bossNum);
    }

    /// <summary>
    /// 失败推荐
    /// </summary>
    public void FailPush()
    {
        // 赠送巴雷特
        if (SaveLoad.weapon[3, 7] == 0 && SaveLoad.haveAssaultMaxID<4)
        {
            // The first matching branch wins. For example, weapon[3,7] equal to 0 with
            // haveAssaultMaxID 2 shows gift 1. When haveAssaultMaxID is 6 or more, an unset
            // isShow30 shows the diamond popup first. Otherwise gift 4 needs haveAssaultMaxID to
            // be exactly 6, and 7 or more goes to the diamond popup.
            GiftPrompt.giftNum = 1;
            giftPrompt.SetActive(true);
        }
        // 赠送滚筒
        else if (SaveLoad.weapon[4, 7] == 0 && SaveLoad.haveAssaultMaxID < 5)
        {
            GiftPrompt.giftNum = 2;
            giftPrompt.SetActive(true);
        }
        // 赠送M82
        else if (SaveLoad.weapon[5, 7] == 0 && SaveLoad.haveAssaultMaxID < 6)
        {
            GiftPrompt.giftNum = 3;
            giftPrompt.SetActive(true);
        }
        else if (SaveLoad.haveAssaultMaxID >= 6)
        {
            // 见30关
            if (!SaveLoad.isShow30)
            {
                diamondPopup.SetActive(true);
            }
            else if (SaveLoad.weapon[6, 7] == 0 && SaveLoad.haveAssaultMaxID < 7)
            {
                GiftPrompt.giftNum = 4;
                giftPrompt.SetActive(true);
            }
            else if (SaveLoad.haveAssaultMaxID >= 7)
            {
                diamondPopup.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 创建boss
    /// </summary>
    /// <param name="num"></param>
    void BossShow(int num)
    {
        // The old model is destroyed before the new one loads, so only one boss model sits under
        // pos at a time.
        Destroy(go);
        // Loads the prefab at Resources path "bossUI/boss" plus the number; a missing prefab makes
        // the cast yield null and the next line throw.
        go = Instantiate(Resources.Load("bossUI/boss" + num)) as GameObject;
        go.transform.parent = pos;
        go.transform.localPosition = Vector3.zero;
        // Resets local position and scale after parenting, so the model sits at the scroll view's
        // origin at unit scale.
        go.transform.localScale = new Vector3(1, 1, 1);
        if (num == 1)
        {
            btnLeft.gameObject.SetActive(false);
            btnRight.gameObject.SetActive(true);
        }
        else if (num == 4)
        {
            btnLeft.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(false);
        }
        else
        {
            btnLeft.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(true);
        }
        // UpdateShow looks up child renderers inside go, so it must run after the new model is
        // created.
        UpdateShow(bossNum);

    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    void UpdateShow(int num)
    {
        // Only the entry whose ID equals num is applied; with no match, every label keeps its
        // previous content.
        foreach (BossInfo a in boss)
        {
            if (a.ID == num)
            {
                grade.spriteName = a.Grade;
                weapon.spriteName = a.Weapon + "";
                map.spriteName = "map_Level_" + a.Map;
                nameLeft.text = nameRight.text = a.Name;
                nameWeapon.text = "【" + WeaponData._intance.GetWeaponName(a.Weapon) + "】";
                // Column 7 of the award weapon's row: not owned yet shows the weapon, owned shows parts.
                if (SaveLoad.weapon[a.Weapon - 1, 7] == 0)
                {
                    typeWeapon.text = "突击枪";
                }
                else
                {
                    typeWeapon.text = "组件";
                }
                fire.text = a.Fire + "";
                nowFire.text = TopBar._instance.GetZDL() + "";
                // Table stats are on a 0 to 100 scale; an HP of 75 fills the slider to 0.75.
                HP.value = a.HP / 100f;
                ATK.value = a.ATK / 100f;
                DEF.value = a.DEF / 100f;
                switch (num)
                {

                    // 解锁条件1-6, 刺客
                    case 1:
                        // Levels_NowGKStart must exceed 6 for boss 1, and the threshold rises by 6
                        // for each later boss (12, 18, 24). Unlocked bosses show a gray-tinted
                        // model and stat bars; locked ones show a black silhouette, no stats and a
                        // disabled gray challenge button.
                        if (SaveLoad.Levels_NowGKStart > 6)
                        {
                            // A mode of 0 means the free try is available; any other value shows
                            // the diamond cost and starts the countdown display in Update.
                            if (SaveLoad.bossMode[0] == 0)
                            {
                                isShow = false;
                                txt.text = "免费挑战次数1/1";
                                label1.SetActive(true);
                                label2.SetActive(false);
                            }
                            else
                            {
                                isShow = true;
                                label1.SetActive(false);
                                label2.SetActive(true);
                                diamond.text = a.Diamond + "";
                            }
                            btnChallenge.enabled = true;
                            btnChallenge.GetComponent<UISprite>().color = Color.white;
                            // Renderer.material gives this instance its own material, so the tint
                            // affects only the spawned model.
                            go.transform.Find("boss2/Boss_02").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Boss_02_Axe").GetComponent<Renderer>().material.color = Color.gray;
                            HP.gameObject.SetActive(true);
                            ATK.gameObject.SetActive(true);
                            DEF.gameObject.SetActive(true);
                        }
                        else
                        {
                            txt.text = "通关1-6后开启";
                            btnChallenge.enabled = false;
                            label1.SetActive(true);
                            label2.SetActive(false);
                            btnChallenge.GetComponent<UISprite>().color = Color.gray;
                            go.transform.Find("boss2/Boss_02").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Boss_02_Axe").GetComponent<Renderer>().material.color = Color.black;
                            HP.gameObject.SetActive(false);
                            ATK.gameObject.SetActive(false);
                            DEF.gameObject.SetActive(false);
                        }
                        break;

                    // 解锁条件2-6，炮塔
                    case 2:
                        if (SaveLoad.Levels_NowGKStart > 12)
                        {
                            if (SaveLoad.bossMode[1] == 0)
                            {
                                isShow = false;
                                txt.text = "免费挑战次数1/1";
                                label1.SetActive(true);
                                label2.SetActive(false);
                            }
                            else
                            {
                                isShow = true;
                                label1.SetActive(false);
                                label2.SetActive(true);
                                diamond.text = a.Diamond + "";
                            }
                            btnChallenge.enabled = true;
                            btnChallenge.GetComponent<UISprite>().color = Color.white;
                            go.transform.Find("boss1/BOSS_01").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss1/minigun").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss1/Object001").GetComponent<Renderer>().material.color = Color.gray;
                            HP.gameObject.SetActive(true);
                            ATK.gameObject.SetActive(true);
                            DEF.gameObject.SetActive(true);
                        }
                        else
                        {
                            txt.text = "通关2-6后开启";
                            btnChallenge.enabled = false;
                            label1.SetActive(true);
                            label2.SetActive(false);
                            btnChallenge.GetComponent<UISprite>().color = Color.gray;
                            go.transform.Find("boss1/BOSS_01").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss1/minigun").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss1/Object001").GetComponent<Renderer>().material.color = Color.black;
                            HP.gameObject.SetActive(false);
                            ATK.gameObject.SetActive(false);
                            DEF.gameObject.SetActive(false);
                        }
                        break;

                    // 解锁条件3-6，肉山
                    case 3:
                        if (SaveLoad.Levels_NowGKStart > 18)
                        {
                            if (SaveLoad.bossMode[2] == 0)
                            {
                                isShow = false;
                                txt.text = "免费挑战次数1/1";
                                label1.SetActive(true);
                                label2.SetActive(false);
                            }
                            else
                            {
                                isShow = true;
                                label1.SetActive(false);
                                label2.SetActive(true);
                                diamond.text = a.Diamond + "";
                            }
                            btnChallenge.enabled = true;
                            btnChallenge.GetComponent<UISprite>().color = Color.white;
                            go.transform.Find("boss04绑定_带特效/Ghoul").GetComponent<Renderer>().material.color = Color.gray;
                            // Boss 3 also gets an emission color matching the tint, and its Bip001
                            // child is shown only when unlocked.
                            go.transform.Find("boss04绑定_带特效/Ghoul").GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.gray);
                            go.transform.Find("boss04绑定_带特效/Bip001").gameObject.SetActive(true);
                            HP.gameObject.SetActive(true);
                            ATK.gameObject.SetActive(true);
                            DEF.gameObject.SetActive(true);

                        }
                        else
                        {
                            txt.text = "通关3-6后开启";
                            btnChallenge.enabled = false;
                            label1.SetActive(true);
                            label2.SetActive(false);
                            btnChallenge.GetComponent<UISprite>().color = Color.gray;
                            go.transform.Find("boss04绑定_带特效/Ghoul").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss04绑定_带特效/Ghoul").GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                            go.transform.Find("boss04绑定_带特效/Bip001").gameObject.SetActive(false);
                            HP.gameObject.SetActive(false);
                            ATK.gameObject.SetActive(false);
                            DEF.gameObject.SetActive(false);
                        }
                        break;

                    // 解锁条件4-6，组合
                    case 4:
                        if (SaveLoad.Levels_NowGKStart > 24)
                        {
                            if (SaveLoad.bossMode[3] == 0)
                            {
                                isShow = false;
                                txt.text = "免费挑战次数1/1";
                                label1.SetActive(true);
                                label2.SetActive(false);
                            }
                            else
                            {
                                isShow = true;
                                label1.SetActive(false);
                                label2.SetActive(true);
                                diamond.text = a.Diamond + "";
                            }
                            btnChallenge.enabled = true;
                            btnChallenge.GetComponent<UISprite>().color = Color.white;
                            // Boss 4's model holds both the boss2 and boss1 rigs, so both sets of
                            // renderers are tinted.
                            go.transform.Find("boss2/Boss_02").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Boss_02_Axe").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss1/BOSS_01").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss1/minigun").GetComponent<Renderer>().material.color = Color.gray;
                            go.transform.Find("boss1/Object001").GetComponent<Renderer>().material.color = Color.gray;
                            HP.gameObject.SetActive(true);
                            ATK.gameObject.SetActive(true);
                            DEF.gameObject.SetActive(true);
                        }
                        else
                        {
                            txt.text = "通关4-6后开启";
                            btnChallenge.enabled = false;
                            label1.SetActive(true);
                            label2.SetActive(false);
                            btnChallenge.GetComponent<UISprite>().color = Color.gray;
                            go.transform.Find("boss2/Boss_02").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Boss_02_Sheild").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss2/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Boss_02_Axe").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss1/BOSS_01").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss1/minigun").GetComponent<Renderer>().material.color = Color.black;
                            go.transform.Find("boss1/Object001").GetComponent<Renderer>().material.color = Color.black;
                            HP.gameObject.SetActive(false);
                            ATK.gameObject.SetActive(false);
                            DEF.gameObject.SetActive(false);
                        }
                        break;

                }
            }
        }
        
    }

    void OnChallenge()
    {
        // label1 visible means the free attempt, so the free path is taken with no diamond check;
        // OnTableCall(3) runs before the screen switch.
        if (label1.activeSelf == true)
        {
            SMSsuccess._instance.OnTableCall(3);
            InterfaceJump();

        }
        else
        {
            // The paid path requires at least bossNum * 5 diamonds, for example 15 for boss 3;
            // with fewer, the top-up panel opens with type 2.
            if (SaveLoad.diamond >= bossNum * 5)
            {
                InterfaceJump();
            }
            else
            {
                TopUpUI.type = 2;
                topUpUI.SetActive(true);
            }
        }
    }

    // 跳转动画
    void InterfaceJump()
    {
        // Deactivating this panel right after triggers OnDisable, which destroys the boss model
        // before OnConv runs.
        weaponUI.SetActive(true);
        this.gameObject.SetActive(false);
        TopBar._instance.OnConv(this.gameObject,weaponUI);
    }
    void OnLeft()
    {
        // TimeGet recomputes the cooldown for the newly selected boss and rebuilds the model and
        // labels.
        bossNum--;
		TimeGet();
    }
    void OnRight()
    {
        bossNum++;
		TimeGet();
    }
    void OnPopup()
    {
        if (TS != null)
        {
            // The first five GetTS.num entries are cleared so that the reward panel lists only the
            // diamond entry set below.
            for (int i = 0; i < 5; i++)
            {
                GetTS.num[i] = 0;
            }
        }
        // Adds 2 diamonds through TopBar, and records the same amount as reward entry 0 for the TS
        // panel to show.
        TopBar._instance.OnDiamond(2);
        GetTS.type[0] = "钻石";
        GetTS.num[0] = 2;
        TS.SetActive(true);
        // Hides the diamond popup by path rather than through diamonObj, which points at the same
        // child.
        this.transform.Find("diamond").gameObject.SetActive(false);

    }
    void JsonRead()
    {
        // Loads the "bossMode" TextAsset from Resources; its ToString gives the JSON text, which
        // is expected to be an array of boss objects.
        string path = Resources.Load("bossMode").ToString();
        // 解析json  
        JSONNode rootNode = JSON.Parse(path);
        // 读取成数组  
        JSONArray array = rootNode.AsArray;
        foreach (JSONNode item in array)
        {
            // Each array element becomes one BossInfo keyed by its "ID" field, which must match
            // the 1 to 4 bossNum values UpdateShow looks for.
            BossInfo messageInfo = new BossInfo();
            messageInfo.ID = item["ID"].AsInt;
            messageInfo.Name = (string)item["name"];
            messageInfo.Grade = (string)item["grade"];
            messageInfo.Map = item["map"].AsInt;
            messageInfo.Fire = item["fire"].AsInt;
            messageInfo.Weapon = item["weapon"].AsInt;
            messageInfo.Diamond = item["diamond"].AsInt;
			messageInfo.HP = item["HP"].AsInt;
			messageInfo.ATK = item["ATK"].AsInt;
			messageInfo.DEF = item["DEF"].AsInt;

            boss.Add(messageInfo);
        }
    }
    // 武器数量
    void WeaponNum()
    {
        // Both counters are reset, then each equipped weapon adds its 1-based position among the
        // list's weapons of its own type. If useWeapon1 is the third type-1 weapon in list order,
        // handWeapon becomes 3. Any other type counts into backWeapon.
        SaveLoad.handWeapon = 0;
        SaveLoad.backWeapon = 0;
        foreach (Weapon a in WeaponData.weaponList)
        {
            if (a.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1))
            {
                if (a.Type == 1)
                {
                    SaveLoad.handWeapon++;
                    if (a.ID == SaveLoad.useWeapon1)
                    {
                        // Stopping at the matching ID is what turns the counter into a position
                        // rather than a total of that type.
                        break;
                    }
                }
                else
                {
                    SaveLoad.backWeapon++;
                    if (a.ID == SaveLoad.useWeapon1)
                    {
                        break;
                    }
                }

            }
        }
        // The second weapon adds to the same counters, so two type-1 weapons at positions 2 and 4
        // leave handWeapon at 6.
        foreach (Weapon a in WeaponData.weaponList)
        {
            if (a.Type == WeaponData._intance.GetWeaponType(SaveLoad.useWeapon2))
            {
                if (a.Type == 1)
                {
                    SaveLoad.handWeapon++;
                    if (a.ID == SaveLoad.useWeapon2)
                    {
                        break;
                    }
                }
                else
                {
                    SaveLoad.backWeapon++;
                    if (a.ID == SaveLoad.useWeapon2)
                    {
                        break;
                    }
                }
            }
        }

    }
}
