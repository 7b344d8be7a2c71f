/*
 * Runs a level-select screen: Awake caches widgets by child path, binds button clicks and loads
 * chapter chest data, and OnEnable marks reached levels and, through OnJS, advances progress after
 * a return from a level. ShowUpdate receives a level button and does most of the work: it moves
 * the selection ring, fills the detail labels, raises saved progress and refreshes the chapter
 * chest through BoxShow. Work that targets a button whose stK flag is still false is parked in
 * sTKID, with sTK for OnSta or kkk for OnZH, and Update replays it each frame until it can run. A
 * chest claim runs OnBox, then AwardShow, then OnAward, then OnAwardShow, which saves the claim
 * and pays diamonds. AwardShow reads the star total that BoxShow last computed, so BoxShow must
 * have run for the current chapter first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;
public class GkManger : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance. Other code reaches the
    /// screen through it.
    /// </summary>
    public static GkManger _instance;
    /// <summary>
    /// Position in invGkBList that OnTSClick passes to OnZH. ShowUpdate sets it to gkNum - 26 for
    /// numbers of 60 and above: gkNum 61 gives 35. Position 35 is the first slot that UpdateShow
    /// fills from key 61.
    /// </summary>
    public static int ThisTSGKNum = 35;
    public GameObject quan , TS;
    /// <summary>
    /// Indexed by list position, not by level number. UpdateShow fills positions 0-29 from keys
    /// 1-30, positions 30-34 from keys 51-55 and positions 35-38 from keys 61-64.
    /// </summary>
    public List<GkButton> invGkBList = new List<GkButton>();
    public static bool JRX;
    UILabel Gknum;
    public UILabel Gknum1 {
        get { return Gknum; }
        set { Gknum = value; }
    }
    UISprite imgTask1;
    UISprite imgTask2;
    UISprite imgTask3;
    public GameObject giftPrompt;
    public GameObject diamondPopup;
    UILabel GkTZdl;
    UILabel NowZdl;
    UILabel Target1;
    UILabel Target2;
    UILabel Target3;
    UILabel shu1;
    public UILabel Shu1 {
        get { return shu1; }
        set { shu1 = value; }
    }
    public GameObject suo;
    /// <summary>
    /// sTK and sTKID hold an OnSta call that was deferred because the target button's stK was
    /// false. Update retries it each frame.
    /// </summary>
    bool sTK;
    int sTKID;
    int OnID;
    /// <summary>
    /// Set by OnZH when the button it should press is not ready. Update then presses
    /// invGkBList[sTKID] on the next frame and clears it. OnSta's deferral uses the same sTKID, so
    /// a later deferral replaces the earlier index.
    /// </summary>
    bool kkk;
    /// <summary>
    /// OnSta sets this to true, and OnZH only presses a button while it is false. OnEnable clears
    /// it after OnJS has run.
    /// </summary>
    public static bool sK;
    public static bool sK2;
    public static bool sK3;
    /// <summary>
    /// Set by IsBtn and cleared at the end of every ShowUpdate call. When it is false, ShowUpdate
    /// skips its progress check and shows any level under 60.
    /// </summary>
    public static bool isBtn;
    UIButton btnPopup;

    GameObject award;
    UIButton btnBox;
    UIButton btnAward;
    UILabel boxTxt;
    UILabel awardTxt;
    UILabel awardDiamond;
    UILabel awardLabel;
    /// <summary>
    /// Star total for the current chapter and difficulty, written by BoxShow. AwardShow compares it
    /// with the threshold, so a stale value gives a stale chest message.
    /// </summary>
    int starNum;
    /// <summary>
    /// One row per chapter, row = JSON ID - 1. Columns 0 and 2 hold the star threshold and diamond
    /// reward used when isDifficulty is false. Columns 1 and 3 hold the same pair for the other
    /// difficulty.
    /// </summary>
    int[,] zjAward = new int[5, 4];
    GameObject bg0;

    GameObject arrows;
    float timer;

    UIButton ShardClose;
    UIButton ShardShow;
    GameObject Shard;

    UIButton btnPT;
    UIButton btnTS;
    GameObject QY;
    GameObject TSGK;
    GameObject panel;
    UIButton SDButton;
    /// <summary>
    /// Unlocked flag for each list position. OnEnable sets the first Levels_NowGKStart (or
    /// Levels_NowGKStart1) entries, and OnSta uses the flag to choose between a first unlock tween
    /// and replaying the previous one.
    /// </summary>
    bool[] sta = new bool[40];
    /// <summary>
    /// One value per list position, 40 in all. Start sets it to 5 for every loaded level, and CsJ
    /// overwrites single entries.
    /// </summary>
    int[] cs = new int[40];
    public int[] Cs { get { return cs; } set { cs = value; } }
    GameObject Dian;
    /// <summary>
    /// Position of the last level chosen in ShowUpdate. OnPTClick presses it again when the normal
    /// tab comes back.
    /// </summary>
    static int id;
    public static int Id { get { return id; } set { id = value; } }
    UILabel shu2;
    public UILabel Shu2 { get { return shu2; } set { shu2 = value; } }

    UISprite map;

    /// <summary>
    /// The share delegate is kept in a field so that OnShardShow can remove exactly the instance
    /// that OnAwardShow added to the TS confirm button.
    /// </summary>
    EventDelegate shardsho;

    /// <summary>
    /// Each Find path must match the prefab hierarchy. A missing child makes Find return null, and
    /// the chained GetComponent then throws during Awake.
    /// </summary>
    void Awake() {
        _instance = this;
        map = transform.Find("right/Map").GetComponent<UISprite>();
        Gknum = transform.Find("right/GkNumber/Label").GetComponent<UILabel>();
        GkTZdl = transform.Find("right/TJZdl/number").GetComponent<UILabel>();
        NowZdl = transform.Find("right/NowZdl/number").GetComponent<UILabel>();
        Target1 = transform.Find("right/Container/Target1").GetComponent<UILabel>();
        Target2 = transform.Find("right/Container/Target2").GetComponent<UILabel>();
        Target3 = transform.Find("right/Container/Target3").GetComponent<UILabel>();
        shu1 = transform.Find("right/Scroll View/Grid/EXP/shu").GetComponent<UILabel>();
        shu2 = transform.Find("right/Scroll View/Grid/coin/shu").GetComponent<UILabel>();
        imgTask1 = transform.Find("right/Container/Sprite1").GetComponent<UISprite>();
        imgTask2 = transform.Find("right/Container/Sprite2").GetComponent<UISprite>();
        imgTask3 = transform.Find("right/Container/Sprite3").GetComponent<UISprite>();
        award = transform.Find("Award").gameObject;
        btnBox = transform.Find("QY/box").GetComponent<UIButton>();
        btnAward = transform.Find("Award/sure").GetComponent<UIButton>();
        boxTxt = transform.Find("QY/box/txt").GetComponent<UILabel>();
        awardTxt = transform.Find("Award/txt").GetComponent<UILabel>();
        awardDiamond = transform.Find("Award/diamond").GetComponent<UILabel>();
        awardLabel = transform.Find("Award/sure/Label").GetComponent<UILabel>();
        bg0 = transform.Find("QY/Bg0").gameObject;

        arrows = transform.Find("Start/Sprite").gameObject;
        btnPopup = transform.Find("diamond/Diamond/Button/sure").GetComponent<UIButton>();
        // NGUI's EventDelegate binds by method name string, so OnBox, OnAward, OnPopup and the
        // other handlers below must keep these exact names.
        btnBox.onClick.Add(new EventDelegate(this, "OnBox"));
        btnAward.onClick.Add(new EventDelegate(this, "OnAward"));
        btnPopup.onClick.Add(new EventDelegate(this, "OnPopup"));

        ShardShow = transform.Find("Shard/Panel/Button/sure").GetComponent<UIButton>();
        ShardShow.onClick.Add(new EventDelegate(this, "OnShardShow"));
        ShardClose = transform.Find("Shard/Panel/Button/Close").GetComponent<UIButton>();
        ShardClose.onClick.Add(new EventDelegate(this, "OnShardClose"));
        Shard = transform.Find("Shard").gameObject;

        panel = transform.Find("Panel").gameObject;
        btnPT = transform.Find("Panel/PTButton").GetComponent<UIButton>();
        btnPT.onClick.Add(new EventDelegate(this, "OnPTClick"));
        btnTS = transform.Find("Panel/TSButton").GetComponent<UIButton>();
        btnTS.onClick.Add(new EventDelegate(this, "OnTSClick"));
        Dian = btnTS.transform.Find("Dian").gameObject;

        QY = transform.Find("QY").gameObject;
        TSGK = transform.Find("TSGK").gameObject;
        SDButton = transform.Find("SD").GetComponent<UIButton>();

        // Called last so that zjAward is filled before OnEnable, which Unity calls after Awake,
        // reaches BoxShow through OnJS and OnSta.
        JsonRead();
    }
    void OnEnable() {
        SaveLoad.isBoss = false;
        // Marks positions 0 to N-1 unlocked, where N is the saved progress for the current
        // difficulty. Entries beyond N keep whatever earlier calls set.
        if (SaveLoad.isDifficulty==false) {
            for (int i = 0; i < SaveLoad.Levels_NowGKStart; i++) {
                sta[i] = true;
            }
        }
        else {
            for (int i = 0; i < SaveLoad.Levels_NowGKStart1; i++) {
                sta[i] = true;
            }
        }
        // The chest button is visible only while bg0 is hidden.
        if (bg0.activeSelf == true) {
            btnBox.gameObject.SetActive(false);
        }
        else {
            btnBox.gameObject.SetActive(true);
        }
        // Hides the red dot while entries are zero, shows it at the first nonzero entry and stops.
        // For example {0, 2, 0} shows it. An empty array leaves the dot as it was.
        for (int i = 0; i < SaveLoad.TSXDNumber.Length; i++) {
            if (SaveLoad.TSXDNumber[i] == 0) {
                Dian.SetActive(false);
            }
            else {
                Dian.SetActive(true);
                break;
            }
        }
        // OnJS runs before sK is cleared. An OnSta call inside it sets sK, so OnZH stays blocked
        // until this method returns.
        OnJS();
        sK = false;
        // ShowUpdate later passes this text to int.Parse to compare it with the recommended value.
        // It must stay a plain integer string.
        NowZdl.text = TopBar._instance.GetZDL().ToString();
    }


    void OnDisable() {


    }
    /// <summary>
    /// Runs once, after the first OnEnable. Cs has 40 slots, so more than 40 loaded levels would
    /// run past the array.
    /// </summary>
    void Start() {
        for (int i = 0; i < GkXin.inventoryGkDict.Count; i++) {
            Cs[i] = 5;

        }

    }
    /// <summary>
    /// Switches both tab sprites to the normal-tab look, shows the chapter area and the SD button,
    /// then presses the saved position id through OnZH.
    /// </summary>
    void OnPTClick() {

        btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通1";
        btnPT.normalSprite = "普通1";
        btnTS.gameObject.GetComponent<UISprite>().spriteName = "困难0";
        btnTS.normalSprite = "困难0";
        TSGK.gameObject.SetActive(false);
        QY.gameObject.SetActive(true);
        SDButton.gameObject.SetActive(true);

        OnZH(id);

    }
    /// <summary>
    /// Mirror of OnPTClick. It fills the fixed special header and then presses position
    /// ThisTSGKNum. OnZH ignores the press while sK is true.
    /// </summary>
    void OnTSClick() {

        sK3 = true;
        btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通0";
        btnPT.normalSprite = "普通0";
        btnTS.gameObject.GetComponent<UISprite>().spriteName = "困难1";
        btnTS.normalSprite = "困难1";
        TSGK.gameObject.SetActive(true);
        QY.gameObject.SetActive(false);
        SDButton.gameObject.SetActive(false);

        TSGKUpdateInfo();
        OnZH(ThisTSGKNum);

    }
    void TSGKUpdateInfo() {


        // Fixed header text. GkTZdl must stay numeric because ShowUpdate parses it for the green
        // or red comparison.
        Gknum.text = "特殊关卡";
        map.spriteName = "map_level_3";

        GkTZdl.text = "501";

    }
    /// <summary>
    /// Marks star column 'it' (0-2) as earned for level Level_G in the table for the current
    /// difficulty. Level_G is 1-based: Level_G 7 with it = 1 writes row 6, column 1. Nothing is
    /// recorded while TSGK is true.
    /// </summary>
    public static void OnGetXing(int it) {
        if (SaveLoad.isDifficulty == false) {
            if (SaveLoad.TSGK == false)
                SaveLoad.Xingxing[ButtonClick.Level_G - 1, it] = 1;

        }
        else {
            if (SaveLoad.TSGK == false)
                SaveLoad.Xingxing1[ButtonClick.Level_G - 1, it] = 1;
        }
    }
    public void OnJS() {

        // Runs only after returning from a level with the guide past step 20, or for level numbers
        // above 60.
        if ((ButtonClick.IsOpen && SaveLoad.guide > 20) || ButtonClick.Level_G > 60) {
            if (ButtonClick.Level_G < 60) {
                if (SaveLoad.TSGK == false) {
                    // Level_G is 1-based and OnSta takes a position, so this targets the next
                    // level. Level_G 6 unlocks position 6, which is level 7.
                    OnSta(ButtonClick.Level_G);
                    Debug.Log(ButtonClick.Level_G);
                    SaveLoad._instance.SaveXingxing(ButtonClick.Level_G - 1);
                    SaveLoad._instance.SaveXingxing1(ButtonClick.Level_G - 1);
                }
            }
            else {
                // Levels of 60 and above take this branch. After saving, it goes to the special
                // tab through TimerUtil with a 0.001 argument instead of calling OnTSClick
                // directly.
                OnSta(ButtonClick.Level_G);
                SaveLoad._instance.SaveXingxing(ButtonClick.Level_G - 1);

                TimerUtil.In(0.001f, OnTSClick);

            }
            // Clearing these stops the next enable from repeating the same unlock.
            ButtonClick.IsOpen = false;
            SaveLoad.Again = false;
        }
        // Cleared on every call, whichever branch ran.
        SaveLoad.TSGK = false;

    }
    /// <summary>
    /// Unlocks level `id` (0-based list position). Positions 0, 6, 12, 18, 24 and 30 start a
    /// chapter. These get the lock tween and a chapter shift only if saved progress equals id;
    /// otherwise the previous level is pressed. If the button is not ready yet (stK false), the
    /// work is stored in sTKID/sTK and Update retries it.
    /// </summary>
    public void OnSta(int id) {
        sK = true;
        // Only the iteration where i equals id does anything, so the loop acts once, on position
        // id, and only if id is below 30.
        for (int i = 0; i <= 30 - 1; i++) {
            if (id == 0 || id == 6 || id == 12 || id == 18 || id == 24 || id == 30) {
                if (i == id) {
                    if (invGkBList[i].stK == true) {
                        if (SaveLoad.isDifficulty == false) {
                            // id is compared here. It holds the position being unlocked by this
                            // call.
                            if (SaveLoad.Levels_NowGKStart == id) {
                                sta[id] = true;
                                ButtonClick._instance.Left();
                                invGkBList[i].Toween(sta[id]);
                                // Moving suo to x = 91 also tells Update to hide the panel and
                                // ring. WaitAndPrint moves it away when the lock animation ends.
                                suo.transform.localPosition = new Vector3(91, -75, 0);
                                StartCoroutine(WaitAndPrint(0.1f));

                            }
                            else {
                                invGkBList[id - 1].OnPress();
                            }
                        }
                        else {
                            if (SaveLoad.Levels_NowGKStart1 == id) {
                                sta[id] = true;
                                ButtonClick._instance.Left();
                                invGkBList[i].Toween(sta[id]);
                                suo.transform.localPosition = new Vector3(91, -75, 0);
                                StartCoroutine(WaitAndPrint(0.1f));
                            }
                            else {
                                invGkBList[id - 1].OnPress();
                            }
                        }

                    }
                    else {
                        // The button is not ready yet. The same decision is stored for Update to
                        // repeat once stK turns true.
                        sTKID = id;
                        sTK = true;
                    }
                }
            }
            else {
                if (i == id) {
                    if (invGkBList[i].stK == true) {
                        // First unlock plays this position's tween. If the position was already
                        // unlocked, the previous position's tween is replayed with that position's
                        // own flag.
                        if (sta[id] == false) {
                            sta[id] = true;
                            invGkBList[i].Toween(sta[id]);
                        }
                        else {
                            invGkBList[id - 1].Toween(sta[id - 1]);
                        }
                    }
                    else {
                        sTKID = id;
                        sTK = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Presses the button at position id when id is inside the list and no OnSta run is pending. If
    /// the button's stK is false, the press is queued through sTKID and kkk for the next Update.
    /// </summary>
    public void OnZH(int id) {
        if (id < invGkBList.Count) {
            if (sK == false) {
                sK2 = true;
                if (invGkBList[id] != null) {
                    if (invGkBList[id].stK == true) {
                        invGkBList[id].OnPress();
                    }
                    else {
                        sTKID = id;
                        kkk = true;
                    }

                }
                else {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Waits waitTime twice, 0.2 s in total with the 0.1 used here. After the first wait the lock
    /// scales forward. After the second, ButtonClick.XS drops by 512, the current chapter's idw
    /// entry is cleared, suo leaves x = 91 (so Update shows the panel again) and the tween
    /// reverses.
    /// </summary>
    IEnumerator WaitAndPrint(float waitTime) {
        Debug.Log("789465");
        yield return new WaitForSeconds(waitTime);
        suo.GetComponent<TweenScale>().PlayForward();
        yield return new WaitForSeconds(waitTime);
        ButtonClick.XS -= 512;
        ButtonClick.idw[ButtonClick.GKL] = 0;
        suo.transform.localPosition = new Vector3(1000, 10000, 0);
        suo.GetComponent<TweenScale>().PlayReverse();
    }
    /// <summary>
    /// Stores 'it' at index itd only when itd is between 0 and the number of loaded levels minus 1.
    /// Any other index is ignored without an error.
    /// </summary>
    public void CsJ(int it, int itd) {
        for (int i = 0; i < GkXin.inventoryGkDict.Count; i++) {
            if (i == itd) {
                Cs[i] = it;
            }
        }
    }
    public void UpdateShow() {
        int id = 0;
        GkInv invGk = null;
        // i runs from 1 to Count, and position id is always i - 1. Keys above 30 are not
        // contiguous, so the switch maps positions 31-35 to keys 51-55 and positions 36-39 to keys
        // 61-64.
        for (int i = 1; i < GkXin.inventoryGkDict.Count + 1; i++) {
            if (i <= 30) {
                // TryGetValue sets invGk to null when the key is absent, so SetNum can receive
                // null.
                GkXin.inventoryGkDict.TryGetValue(i, out invGk);
            }
            else {
                switch (i) {
                    case 31:
                        GkXin.inventoryGkDict.TryGetValue(51, out invGk);
                        break;
                    case 32:
                        GkXin.inventoryGkDict.TryGetValue(52, out invGk);
                        break;
                    case 33:
                        GkXin.inventoryGkDict.TryGetValue(53, out invGk);
                        break;
                    case 34:
                        GkXin.inventoryGkDict.TryGetValue(54, out invGk);
                        break;
                    case 35:
                        GkXin.inventoryGkDict.TryGetValue(55, out invGk);
                        break;
                    case 36:
                        GkXin.inventoryGkDict.TryGetValue(61, out invGk);
                        break;
                    case 37:
                        GkXin.inventoryGkDict.TryGetValue(62, out invGk);
                        break;
                    case 38:
                        GkXin.inventoryGkDict.TryGetValue(63, out invGk);
                        break;
                    case 39:
                        GkXin.inventoryGkDict.TryGetValue(64, out invGk);
                        break;

                }
            }
            invGkBList[id].SetNum(invGk);

            id++;
        }
    }
    public void IsBtn() {
        isBtn = true;
    }
    public void ShowUpdate(GkButton it) {
        // Numbers below 60 are chapter levels (1-30) or chapter specials (51-55). Everything from
        // 60 up goes to the else branch, which uses its own label layout.
        if (it.xinxi.GkNumber < 60) {
            // With isBtn set, only levels at or beyond saved progress are shown. The test reads
            // Level_G before this call updates it.
            if (isBtn == false || ((ButtonClick.Level_G >= SaveLoad.Levels_NowGKStart && SaveLoad.isDifficulty == false) || (SaveLoad.isDifficulty == true && ButtonClick.Level_G >= SaveLoad.Levels_NowGKStart1))) {
                if (it.xinxi.GkNumber <= 30) {
                    panel.SetActive(true);
                    SaveLoad.TSGK = false;
                    // A chapter level's position is its number minus 1, for example level 14 gives
                    // id 13. Numbers 31-50 match neither branch and leave id and Level_G
                    // unchanged.
                    id = it.xinxi.GkNumber - 1;
                    ButtonClick.Level_G = it.xinxi.GkNumber;
                }
                else if (it.xinxi.GkNumber > 50 && it.xinxi.GkNumber < 60) {
                    int temp = it.xinxi.GkNumber;
                    switch (temp) {
                        case 51:
                            id = 25;
                            ButtonClick.Level_G = 25;

                            break;
                        case 52:
                            id = 26;
                            ButtonClick.Level_G = 26;
                            break;
                        case 53:
                            id = 27;
                            ButtonClick.Level_G = 27;
                            break;
                        case 54:
                            id = 28;
                            ButtonClick.Level_G = 28;
                            break;
                        case 55:
                            id = 29;
                            ButtonClick.Level_G = 29;
                            break;
                    }

                    // For specials the start panel is hidden and TSGK is set. Later blocks read
                    // TSGK to choose the special labels and counter.
                    panel.SetActive(false);
                    SaveLoad.TSGK = true;
                }
                // Six positions per chapter: id 13 gives 13 / 6 + 1 = 3, and specials 51-55 (id
                // 25-29) fall in chapter 5.
                ButtonClick.Level_Z = id / 6 + 1;

                if (SaveLoad.isDifficulty == false) {
                    // Normal progress only moves for levels 1-30 and also updates when equal. The
                    // other difficulty moves only on a strictly greater level, for any number
                    // under 60.
                    if (it.xinxi.GkNumber <= 30) {
                        if (ButtonClick.Level_G >= SaveLoad.Levels_NowGKStart) {
                            SaveLoad.Levels_NowGKStart = ButtonClick.Level_G;
                            SaveLoad._instance.SaveLevels_NowGKStart();
                            ButtonClick._instance.OnD();
                        }
                    }
                    BoxShow();

                }
                else {
                    if (ButtonClick.Level_G > SaveLoad.Levels_NowGKStart1) {
                        SaveLoad.Levels_NowGKStart1 = ButtonClick.Level_G;
                        SaveLoad._instance.SaveLevels_NowGKStart1();
                        ButtonClick._instance.OnD();
                    }
                    BoxShow();
                }
                map.spriteName = "map_Level_" + (ButtonClick.GKL + 1);

                quan.transform.parent = it.gameObject.transform;
                quan.transform.localPosition = Vector3.zero;
                Gknum.text = it.xinxi.GkNname.ToString();
                if (SaveLoad.TSGK == true) {
                    // Specials use Level_G 25-29, so the daily counter index Level_G - 25 runs
                    // from 0 to 4.
                    Gknum.text = it.xinxi.GkNname.ToString() + "(" + SaveLoad.TSGKNumber[ButtonClick.Level_G - 25].ToString() + "/3)";
                }
                GkTZdl.text = it.xinxi.GkZdl.ToString();

                Target1.text = it.xinxi.GkTarget1.ToString();

                // Goal type 2 adds a seconds suffix and 3 adds a percent sign. Any other type
                // shows an X-count. [00ff00] is an NGUI colour tag that colours the number green.
                if (it.xinxi.Goal2 == 2) {
                    Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]" + it.xinxi.Num2.ToString() + "秒";
                }
                else if (it.xinxi.Goal2 == 3) {
                    Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]" + it.xinxi.Num2.ToString() + "%";
                }
                else {
                    Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]X" + it.xinxi.Num2.ToString();
                }



                if (it.xinxi.Goal3 == 2) {
                    Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]" + it.xinxi.Num3.ToString() + "秒";
                }
                else if (it.xinxi.Goal3 == 3) {
                    Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]" + it.xinxi.Num3.ToString() + "%";
                }
                else {
                    Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]X" + it.xinxi.Num3.ToString();
                }
                imgTask1.gameObject.SetActive(false);
                imgTask2.gameObject.SetActive(false);
                imgTask3.gameObject.SetActive(false);
                // Specials replace all three target lines with fixed text at font size 12.
                if (SaveLoad.TSGK == true) {
                    Target1.text = "特殊关卡：             ";
                    Target1.fontSize = 12;
                    Target2.text = "通关关卡有概率获得钻石";
                    Target2.fontSize = 12;
                    Target3.text = "每日限三次挑战          ";
                    Target3.fontSize = 12;

                }
                // The three star sprites show earned stars from row Level_G - 1. For specials
                // (Level_G 25-29) this reads rows 24-28.
                if (SaveLoad.isDifficulty == false) {
                    if (SaveLoad.Xingxing[ButtonClick.Level_G - 1, 0] != 0) {
                        imgTask1.gameObject.SetActive(true);
                    }
                    if (SaveLoad.Xingxing[ButtonClick.Level_G - 1, 1] != 0) {
                        imgTask2.gameObject.SetActive(true);
                    }
                    if (SaveLoad.Xingxing[ButtonClick.Level_G - 1, 2] != 0) {
                        imgTask3.gameObject.SetActive(true);
                    }
                }
                else {
                    if (SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 0] != 0) {
                        imgTask1.gameObject.SetActive(true);
                    }
                    if (SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 1] != 0) {
                        imgTask2.gameObject.SetActive(true);
                    }
                    if (SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 2] != 0) {
                        imgTask3.gameObject.SetActive(true);
                    }
                }
                // Normal levels 1-30 show the EXP and coin rewards. Specials hide them and show
                // the diamond reward moved to x = 65.
                if (SaveLoad.isDifficulty == false) {
                    if (it.xinxi.GkNumber <= 30) {
                        shu1.transform.parent.gameObject.SetActive(true);
                        shu2.transform.parent.parent.gameObject.transform.Find("Diamond").gameObject.SetActive(false);
                        shu2.transform.parent.gameObject.SetActive(true);
                        shu1.text = it.xinxi.GkScram1.ToString();
                        shu2.text = it.xinxi.GkScram2.ToString();
                    }
                    else if (it.xinxi.GkNumber > 50) {
                        shu1.transform.parent.gameObject.SetActive(false);
                        shu2.transform.parent.gameObject.SetActive(false);
                        shu2.transform.parent.parent.gameObject.transform.Find("Diamond").gameObject.SetActive(true);
                        shu2.transform.parent.parent.gameObject.transform.Find("Diamond").localPosition = new Vector3(65, 0, 0);
                        shu2.transform.parent.parent.gameObject.transform.Find("Diamond/shu").GetComponent<UILabel>().text = it.xinxi.GkScram3.ToString();
                    }
                }
                else {
                    // On the other difficulty both rewards are doubled: a GkScram1 of "150" shows
                    // "300". int.Parse throws FormatException on non-numeric data.
                    shu1.text = (int.Parse(it.xinxi.GkScram1) * 2).ToString();
                    shu2.text = (int.Parse(it.xinxi.GkScram2) * 2).ToString();
                }
                // Green when current power is at least the recommended value, red otherwise. For
                // example 480 against 501 is red.
                if (int.Parse(NowZdl.text) > int.Parse(GkTZdl.text) || int.Parse(NowZdl.text) == int.Parse(GkTZdl.text)) {
                    NowZdl.color = Color.green;
                }
                else {
                    NowZdl.color = Color.red;
                }
            }
        }
        else {
            // Levels of 60 and above: chapter 6, Level_G = gkNum, and gkNum 61 gives counter index
            // 0 and ThisTSGKNum 35. Unlike the chapter branch, Goal type 1 shows the bare target
            // text, and the progress gate is not checked.
            ButtonClick.Level_Z = 6;
            ButtonClick.Level_G = it.gkNum;
            ThisTSGKNum = it.gkNum - 26;
            map.spriteName = "map_Level_3";
            quan.transform.parent = it.gameObject.transform;
            quan.transform.localPosition = Vector3.zero;
            Gknum.text = it.xinxi.GkNname.ToString() + "(" + SaveLoad.TSXDNumber[ButtonClick.Level_G - 61].ToString() + "/3)";
            GkTZdl.text = it.xinxi.GkZdl.ToString();
            if (it.xinxi.Goal2 == 2) {
                Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]" + it.xinxi.Num2.ToString() + "秒";
            }
            else if (it.xinxi.Goal2 == 3) {
                Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]" + it.xinxi.Num2.ToString() + "%";
            }
            else if (it.xinxi.Goal2 == 1) {
                Target2.text = it.xinxi.GkTarget2.ToString();
            }
            else {
                Target2.text = it.xinxi.GkTarget2.ToString() + "  [00ff00]X" + it.xinxi.Num2.ToString();
            }



            if (it.xinxi.Goal3 == 2) {
                Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]" + it.xinxi.Num3.ToString() + "秒";
            }
            else if (it.xinxi.Goal3 == 3) {
                Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]" + it.xinxi.Num3.ToString() + "%";
            }
            else if (it.xinxi.Goal3 == 1) {
                Target3.text = it.xinxi.GkTarget3.ToString();
            }
            else {
                Target3.text = it.xinxi.GkTarget3.ToString() + "  [00ff00]X" + it.xinxi.Num3.ToString();
            }
            imgTask1.gameObject.SetActive(false);
            imgTask2.gameObject.SetActive(false);
            imgTask3.gameObject.SetActive(false);
            shu1.transform.parent.gameObject.SetActive(false);
            shu2.transform.parent.gameObject.SetActive(false);
            shu2.transform.parent.parent.gameObject.transform.Find("Diamond").gameObject.SetActive(true);
            shu2.transform.parent.parent.gameObject.transform.Find("Diamond").localPosition = new Vector3(65, 0, 0);
            shu2.transform.parent.parent.gameObject.transform.Find("Diamond/shu").GetComponent<UILabel>().text = it.xinxi.GkScram3.ToString();
            if (int.Parse(NowZdl.text) > int.Parse(GkTZdl.text) || int.Parse(NowZdl.text) == int.Parse(GkTZdl.text)) {
                NowZdl.color = Color.green;
            }
            else {
                NowZdl.color = Color.red;
            }
        }
        // Reset whichever branch ran, so each button-driven check needs a new IsBtn call.
        isBtn = false;
    }
    /// <summary>
    /// Counts the nonzero stars in rows 6*GKL to 6*GKL+5, three columns each, so the total runs
    /// from 0 to 18. For example, GKL 2 counts rows 12-17, and 11 stars against a threshold of 15
    /// shows 【11/15】. The claim flag is ZJaward[GKL] on normal and ZJaward[GKL + 5] on the other
    /// difficulty.
    /// </summary>
    public void BoxShow() {
        if (SaveLoad.isDifficulty == false) {
            starNum = 0;
            if (ButtonClick.GKL == 0) {
                for (int i = 0; i < 6; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 1) {
                for (int i = 6; i < 12; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 2) {
                for (int i = 12; i < 18; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 3) {
                for (int i = 18; i < 24; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 4) {
                for (int i = 24; i < 30; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            // A negative GKL skips the chest refresh on this branch only.
            if (ButtonClick.GKL >= 0) {
                if (SaveLoad.ZJaward[ButtonClick.GKL] == 0) {
                    boxTxt.text = "【" + starNum + "/" + zjAward[ButtonClick.GKL, 0] + "】";
                    btnBox.transform.Find("Sprite").gameObject.SetActive(false);
                    btnBox.defaultColor = Color.white;
                    btnBox.GetComponent<UISprite>().color = Color.white;
                    // Once the threshold is reached, the progress text is replaced by the
                    // claimable text and the chest marker sprite turns on.
                    if (starNum >= zjAward[ButtonClick.GKL, 0]) {
                        boxTxt.text = "【可领取】";
                        btnBox.transform.Find("Sprite").gameObject.SetActive(true);
                        btnBox.defaultColor = Color.white;
                        btnBox.GetComponent<UISprite>().color = Color.white;

                    }

                }
                else {
                    boxTxt.text = "【已领取】";
                    btnBox.transform.Find("Sprite").gameObject.SetActive(false);
                    btnBox.defaultColor = Color.gray;
                    btnBox.GetComponent<UISprite>().color = Color.gray;

                }
            }
        }
        else {
            starNum = 0;
            if (ButtonClick.GKL == 0) {
                for (int i = 0; i < 6; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing1[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 1) {
                for (int i = 6; i < 12; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing1[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 2) {
                for (int i = 12; i < 18; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing1[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 3) {
                for (int i = 18; i < 24; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing1[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            else if (ButtonClick.GKL == 4) {
                for (int i = 24; i < 30; i++) {
                    for (int j = 0; j < 3; j++) {
                        if (SaveLoad.Xingxing1[i, j] != 0) {
                            starNum++;
                        }
                    }
                }
            }
            if (SaveLoad.ZJaward[ButtonClick.GKL + 5] == 0) {
                boxTxt.text = "【" + starNum + "/" + zjAward[ButtonClick.GKL, 1] + "】";
                btnBox.transform.Find("Sprite").gameObject.SetActive(false);
                btnBox.defaultColor = Color.white;
                btnBox.GetComponent<UISprite>().color = Color.white;
                if (starNum >= zjAward[ButtonClick.GKL, 1]) {
                    boxTxt.text = "【可领取】";
                    btnBox.transform.Find("Sprite").gameObject.SetActive(true);
                    btnBox.defaultColor = Color.white;
                    btnBox.GetComponent<UISprite>().color = Color.white;
                }

            }
            else {
                boxTxt.text = "【已领取】";
                btnBox.transform.Find("Sprite").gameObject.SetActive(false);
                btnBox.defaultColor = Color.gray;
                btnBox.GetComponent<UISprite>().color = Color.gray;

            }
        }
    }
    void Update() {
        // && binds tighter than ||, so the panel and ring hide whenever a dialogue, the award
        // window or the SD manager is visible.
        if (DialogueUI._instance != null && DialogueUI._instance.gameObject.activeSelf == true || award.activeSelf == true || (SDManger._instance && SDManger._instance.gameObject.activeSelf)) {
            panel.SetActive(false);
            quan.SetActive(false);
        }
        else {
            // x = 91 means OnSta's lock animation is playing. During specials the ring is left
            // unchanged here, so it stays where ShowUpdate placed it.
            if (suo.transform.localPosition.x != 91 && SaveLoad.TSGK == false) {
                panel.SetActive(true);
                quan.SetActive(true);
            }
            else {
                panel.SetActive(false);
                if (SaveLoad.TSGK == false) {
                    quan.SetActive(false);
                }
            }
        }
        // Runs OnZH's deferred press one frame later without checking stK again.
        if (kkk) {
            invGkBList[sTKID].OnPress();
            kkk = false;
        }
        // Same decisions as OnSta. At chapter-start positions sTK stays set while the button is
        // not ready, so the retry repeats every frame.
        if (sTK) {
            if (sTKID == 0 || sTKID == 6 || sTKID == 12 || sTKID == 18 || sTKID == 24 || sTKID == 30) {
                if (invGkBList[sTKID].stK == true) {
                    if (SaveLoad.isDifficulty == false) {
                        if (SaveLoad.Levels_NowGKStart == sTKID) {
                            sta[sTKID] = true;
                            ButtonClick._instance.Left();
                            invGkBList[sTKID].Toween(sta[sTKID]);
                            suo.transform.localPosition = new Vector3(91, -75, 0);
                            StartCoroutine(WaitAndPrint(0.1f));
                            sTK = false;
                        }
                        else {
                            invGkBList[sTKID - 1].OnPress();
                            sTK = false;
                        }
                    }
                    else {
                        if (SaveLoad.Levels_NowGKStart1 == sTKID) {
                            sta[sTKID] = true;
                            ButtonClick._instance.Left();
                            invGkBList[sTKID].Toween(sta[sTKID]);
                            suo.transform.localPosition = new Vector3(91, -75, 0);
                            StartCoroutine(WaitAndPrint(0.1f));
                            sTK = false;
                        }
                        else {
                            invGkBList[sTKID - 1].OnPress();
                            sTK = false;
                        }
                    }

                }

            }
            else {
                if (invGkBList[sTKID].stK == true) {
                    if (sta[sTKID] == false) {
                        sta[sTKID] = true;
                        invGkBList[sTKID].Toween(sta[sTKID]);
                        sTK = false;
                    }
                    else {
                        invGkBList[sTKID - 1].Toween(sta[sTKID - 1]);
                        sTK = false;
                    }
                }
            }
        }

        // During the guide these labels are rewritten every frame. Guide 0-9 uses table row 1 and
        // shows level 2, and guide 10-19 uses row 2 and shows level 3.
        if (SaveLoad.guide < 20) {
            Gknum.text = "第" + ((SaveLoad.guide / 10) + 2).ToString() + "关";
            GkTZdl.text = GkXin.guideGK[(SaveLoad.guide / 10) + 1, 0].ToString();
            shu1.text = GkXin.guideGK[(SaveLoad.guide / 10) + 1, 1].ToString();
            shu2.text = GkXin.guideGK[(SaveLoad.guide / 10) + 1, 2].ToString();
            Target1.text = "战斗胜利";
            Target2.text = "剩余时间多余  [00ff00]5秒";
            Target3.text = "剩余血量多余  [00ff00]5%";
        }
    }
    /// <summary>
    /// AwardShow uses the starNum from the last BoxShow, and ShowUpdate runs BoxShow on each
    /// chapter-level selection.
    /// </summary>
    void OnBox() {
        award.SetActive(true);
        AwardShow();
    }
    void OnAward() {
        // The label text carries the state: AwardShow sets this claim text only when the chest is
        // unclaimed and the star threshold is met. The window closes either way.
        if (awardLabel.text == "立即领取") {

            OnAwardShow();

        }
        award.SetActive(false);
    }
    void OnShardShow() {

        // Removing the delegate means a later press of the shared TS confirm button does not share
        // again until OnAwardShow adds it once more.
        TS.transform.Find("bg/sure").GetComponent<UIButton>().onClick.Remove(shardsho);

        SMSsuccess._instance.OnShareInIt("酷哦~又是一大笔免费钻石！第"+ButtonClick.Level_Z+"章已经被我轻松通关了哦~赶快过来与我并肩作战吧！", "超神突击",0);

    }
    /// <summary>
    /// Runs the same claim routine that OnAward uses.
    /// </summary>
    public void OnShardClose() {
        OnAwardShow();
    }
    void OnAwardShow() {
        // Clears all five reward slots before filling slot 0, so the shared reward popup shows
        // only the diamonds.
        for (int i = 0; i < 5; i++) {
            GetTS.num[i] = 0;
        }
        if (SaveLoad.isDifficulty == false) {
            // Marks the chest claimed and saves that index. BoxShow and AwardShow then show the
            // claimed state for this chapter.
            SaveLoad.ZJaward[ButtonClick.GKL] = 1;
            SaveLoad._instance.SaveZJaward(ButtonClick.GKL);
            TopBar._instance.OnDiamond(zjAward[ButtonClick.GKL, 2]);
            GetTS.num[0] = zjAward[ButtonClick.GKL, 2];

        }
        else {
            SaveLoad.ZJaward[ButtonClick.GKL + 5] = 1;
            SaveLoad._instance.SaveZJaward(ButtonClick.GKL + 5);
            TopBar._instance.OnDiamond(zjAward[ButtonClick.GKL, 3]);
            GetTS.num[0] = zjAward[ButtonClick.GKL, 3];

        }

        GetTS.type[0] = "钻石";
        // Opens the shared reward popup. The share handler attached below runs when its confirm
        // button is pressed.
        TS.SetActive(true);

        //分享
        shardsho = new EventDelegate(this, "OnShardShow");
        TS.transform.Find("bg/sure").GetComponent<UIButton>().onClick.Add(shardsho);

        // Shows the claimed state at once instead of waiting for the next BoxShow.
        boxTxt.text = "【已领取】";
        btnBox.transform.Find("Sprite").gameObject.SetActive(false);
        btnBox.defaultColor = Color.gray;
        btnBox.GetComponent<UISprite>().color = Color.gray;
        SMSsuccess._instance.OnTableCall(3);
    }
    /// <summary>
    /// Pays a fixed 2 diamonds, shows them in reward slot 0 of the shared popup and closes the
    /// diamond popup.
    /// </summary>
    void OnPopup() {

        if (TS != null) {
            for (int i = 0; i < 5; i++) {
                GetTS.num[i] = 0;
            }
        }
        TopBar._instance.OnDiamond(2);
        GetTS.type[0] = "钻石";
        GetTS.num[0] = 2;
        TS.SetActive(true);
        transform.Find("diamond").gameObject.SetActive(false);
    }
    void AwardShow() {

        // Three cases for each difficulty: already claimed, threshold met (yellow button with the
        // claim label that OnAward checks) or stars still missing. The shortfall is threshold
        // minus starNum, for example 15 - 11 = 4.
        if (SaveLoad.isDifficulty == false) {
            awardDiamond.text = "X" + zjAward[ButtonClick.GKL, 2].ToString();
            if (SaveLoad.ZJaward[ButtonClick.GKL] == 0) {       
                if (starNum >= zjAward[ButtonClick.GKL, 0]) {
                    awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 0] + "★，点击立即领取，即可免费领取豪华钻石奖励！";
                    awardLabel.text = "立即领取";
                    btnAward.normalSprite = "btn_yellow";
                    btnAward.GetComponent<UISprite>().spriteName = "btn_yellow";
                }
                else {
                    awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 0] + "★，当前还需获得" + (zjAward[ButtonClick.GKL, 0] - starNum).ToString() + "★，即可免费领取豪华钻石奖励！";
                    awardLabel.text = "确定";
                    btnAward.normalSprite = "btn_blue";
                    btnAward.GetComponent<UISprite>().spriteName = "btn_blue";
                }
            }
            else {
                awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 0] + "★，即可免费领取豪华钻石奖励！钻石奖励已领取！";
                awardLabel.text = "确定";
                btnAward.normalSprite = "btn_blue";
                btnAward.GetComponent<UISprite>().spriteName = "btn_blue";
            }
        }
        else {
            awardDiamond.text = "X" + zjAward[ButtonClick.GKL, 3].ToString();
            if (SaveLoad.ZJaward[ButtonClick.GKL + 5] == 0) {

                if (starNum >= zjAward[ButtonClick.GKL, 1]) {
                    awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 1] + "★，点击立即领取，即可免费领取豪华钻石奖励！";
                    awardLabel.text = "立即领取";
                    btnAward.normalSprite = "btn_yellow";
                    btnAward.GetComponent<UISprite>().spriteName = "btn_yellow";
                }
                else {
                    awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 1] + "★，当前还需获得" + (zjAward[ButtonClick.GKL, 1] - starNum).ToString() + "★，即可免费领取豪华钻石奖励！";
                    awardLabel.text = "确定";
                    btnAward.normalSprite = "btn_blue";
                    btnAward.GetComponent<UISprite>().spriteName = "btn_blue";
                }
            }
            else {
                awardTxt.text = "本章节累计获得" + zjAward[ButtonClick.GKL, 1] + "★，即可免费领取豪华钻石奖励！钻石奖励已领取！";
                awardLabel.text = "确定";
                btnAward.normalSprite = "btn_blue";
                btnAward.GetComponent<UISprite>().spriteName = "btn_blue";
            }
        }
    }
    void JsonRead() {
        // Loads the ZJaward text resource, a JSON array with one object per chapter. A missing
        // resource leaves null here and the ToString call throws.
        string jsontwo = Resources.Load("ZJaward").ToString();
        JSONNode item = JSON.Parse(jsontwo);
        JSONArray node0 = item.AsArray;
        foreach (JSONNode child in node0) {
            // IDs are 1-based and fill rows 0-4. An ID outside 1-5 throws
            // IndexOutOfRangeException. A chapter not listed keeps threshold 0, so any star count
            // reaches it.
            zjAward[child["ID"].AsInt - 1, 0] = child["PTstar"].AsInt;
            zjAward[child["ID"].AsInt - 1, 1] = child["KNstar"].AsInt;
            zjAward[child["ID"].AsInt - 1, 2] = child["PTaward"].AsInt;
            zjAward[child["ID"].AsInt - 1, 3] = child["KNaward"].AsInt;

        }
    }
}
