/*
 * Runs the victory screen after a battle. It awards up to three stars by checking the level's
 * goals, fills in the goal and reward labels, and then either adds experience and gold or draws a
 * boss drop. It also reports the results to the event tracker. Awake hooks up the buttons, stops
 * the music and locks input. Start sets the star flags in xing, the reward labels and the boss
 * draw that InitView, ShowBao and OnDiamondAward later read. Once ExpShow is called, FixedUpdate
 * animates the level bar, performs level-ups and then calls EXExp a single time, guarded by kai,
 * to unlock the buttons and play the closing effects.
 */
using SimpleJSON;
using LoaderLib.Datas;
using ShootGame.Datas.Wave;
using UnityEngine;

/// <summary>
/// Component on the result panel; most of its state is filled once in Start and used later by
/// delayed calls, FixedUpdate or outside callers.
/// </summary>
public class SuccessUI : MonoBehaviour
{
    /// <summary>
    /// Index into StartsBig for the next star effect; it starts at -1 so the first OnXingSound call
    /// uses entry 0.
    /// </summary>
    private int huoxing = -1;

    /// <summary>
    /// One flag per star: index 0 for winning, 1 and 2 for the second and third goals; a nonzero
    /// value means earned. OnXing, InitView and the boss star count all read these flags.
    /// </summary>
    private int[] xing = new int[3];

    private PlayerProperties properties;

    private AudioSource BGM;

    /// <summary>
    /// Large star objects; InitView hides entries 1 and 2 so the number that stay visible matches
    /// the stars earned.
    /// </summary>
    public GameObject[] StartsBig;

    public AudioClip XingCoumtSound;

    public AudioClip AddSound;

    public AudioClip EndSound;

    public AudioClip OutSound;

    /// <summary>
    /// Per-goal check marks; the parent of entry k also holds the Label that shows goal k's text,
    /// and InitView hides the marks of unmet goals.
    /// </summary>
    public GameObject[] StarsTarget;

    public UILabel[] LabelsTarget;

    public UILabel LBLevel;

    public GameObject UP;

    /// <summary>
    /// Two reward panels: index 0 is the plain view that ShowAdvAward1 shows, and index 1 is the
    /// view ShowAdvAward2 can switch to.
    /// </summary>
    public GameObject[] AdvAwards;

    public UISprite[] AdvAward2;

    /// <summary>
    /// AdvAward1[0] is the icon whose sprite, size and sibling Name label show the drop from
    /// OnDiamondAward or ShowBao.
    /// </summary>
    public UISprite[] AdvAward1;

    /// <summary>
    /// Index 1 holds the experience amount and index 0 the gold amount, as text; Start later reads
    /// both back with int.Parse, so they must hold plain integers.
    /// </summary>
    public UILabel[] LabelsAdvAward2;

    private UIButton Reset;

    private UIButton BackToLogin;

    private UIButton BackToLogin2;

    private Transform PTransform;

    private UISlider bar;

    private float time;

    /// <summary>
    /// Set by ExpShow; FixedUpdate does nothing until it is true.
    /// </summary>
    private bool zhang;

    private float zf;

    /// <summary>
    /// Seconds waited before the bar starts to move; it stops growing once it reaches 0.5.
    /// </summary>
    private float ti;

    /// <summary>
    /// Set when at least one level-up happened during the bar animation; EXExp shows UP according
    /// to it.
    /// </summary>
    private bool updown;

    /// <summary>
    /// Latch set at the start of EXExp so the checks in FixedUpdate cannot call it a second time.
    /// </summary>
    private bool kai;

    /// <summary>
    /// Child object "weap" that shows the reward effect; ShowAdvAward2 turns it off again.
    /// </summary>
    private GameObject weapon;

    /// <summary>
    /// Boss drop kind from the draw in Start: 1 is the weapon or three of its components, 2 is one
    /// component, and 3 is a random item. ShowBao reads it.
    /// </summary>
    private int bossawardtype;

    private int rand;

    /// <summary>
    /// Number of stars earned in a boss fight; it becomes the suffix that picks the BossAward
    /// columns, for example "weapon2" for two stars.
    /// </summary>
    private int starNumber;

    /// <summary>
    /// Cumulative thresholds out of 1000 read from BossAward: [0] bounds the weapon drop and [1]
    /// bounds the component drop.
    /// </summary>
    private int[] bossAward = new int[3];

    /// <summary>
    /// Weapon ID from the matching BossAward row; it is used to look up the name, the sprite name
    /// and a row of SaveLoad.weapon.
    /// </summary>
    private int weaponID;

    /// <summary>
    /// Diamond amount taken from GkScram3 of the level data; OnDiamondAward and the rare TSGK bonus
    /// in EXExp pass it to ShowUpdate.
    /// </summary>
    private int diamond;

    private GameObject Click;

    private UILabel ShardLabel;

    /// <summary>
    /// Goal texts indexed by goal type minus one, so type 1 reads entry 0; goal ids from the data
    /// must lie between 1 and 8.
    /// </summary>
    private string[] gkTarget = new string[8]
    {
        "战斗胜利",
        "剩余时间多余",
        "血量剩余多余",
        "击毁运兵车数量",
        "击毁装甲车数量",
        "击毁坦克数量",
        "击毁直升机数量",
        "连杀敌人数量"
    };

    /// <summary>
    /// Boss names indexed directly by GameConst.showWaveIndex when the boss share message is built.
    /// </summary>
    private string[] BossName = new string[8] { "盾王", "盾王", "盾王", "盾王", "毁灭者", "盾王", "炎魔", "盾斧毁灭者" };

    /// <summary>
    /// Runs before Start: caches child controls, hooks their click handlers and puts the screen
    /// into its locked state.
    /// </summary>
    private void Awake()
    {
        PTransform = base.transform;
        weapon = base.transform.Find("weap").gameObject;
        BGM = GameObject.Find("System/AudioEnv").GetComponent<AudioSource>();
        Reset = PTransform.FindChild("Reset").GetComponent<UIButton>();
        // Reset forwards its clicks to ReloadScreen on UIControl.instance; the two leave buttons
        // call OnToLogin1 and OnToLogin2 by name.
        Reset.onClick.Add(new EventDelegate(UIControl.instance, "ReloadScreen"));
        BackToLogin = PTransform.FindChild("BackToLogin").GetComponent<UIButton>();
        BackToLogin.onClick.Add(new EventDelegate(this, "OnToLogin1"));
        BackToLogin2 = PTransform.FindChild("FenXiang").GetComponent<UIButton>();
        BackToLogin2.onClick.Add(new EventDelegate(this, "OnToLogin2"));
        // Both leave buttons stay disabled and grey until EXExp re-enables them, so the player
        // cannot leave during the count-up.
        BackToLogin.enabled = false;
        BackToLogin.gameObject.GetComponent<UISprite>().color = Color.gray;
        BackToLogin2.enabled = false;
        BackToLogin2.gameObject.GetComponent<UISprite>().color = Color.gray;
        ShardLabel = BackToLogin2.transform.Find("Label").GetComponent<UILabel>();
        properties = PlayerController.instance.playerProperties;
        // Global clicks and touch input are switched off while this panel is up.
        UIControl.UIClickEnable = false;
        EasyTouchManager.IsEnable = false;
        // The AudioEnv source may be absent, hence the null check before stopping the music.
        if (BGM != null)
        {
            BGM.Stop();
        }
        Utils.PlaySoundAtPosition(OutSound, Vector3.zero, 1f, base.transform, 1f);
        SMSsuccess._instance.ShowChaPing(5);
    }

    /// <summary>
    /// The star and reward work runs only when GameConst.FromUI is true; the stats reporting,
    /// InitView and button layout at the end run in either case.
    /// </summary>
    private void Start()
    {
        if (GameConst.FromUI)
        {
            // Every third entered wave, outside boss mode and outside map index 0, triggers table
            // call 2.
            if (GameConst.enterWaveNum % 3 == 0 && !SaveLoad.isBoss && GameConst.showMapIndex != 0)
            {
                SMSsuccess._instance.OnTableCall(2);
            }
            // Remaining wave time in seconds, read from the behavior tree globals and split into
            // minutes and whole seconds. For 125.7 this gives 2 and 5, so the time goal later
            // compares 2*60+5 = 125.
            float num = (float)BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("WaveRemainTime").GetValue();
            int num2 = (int)(num / 60f);
            int num3 = (int)(num % 60f);
            // Regular levels (Level_Z not 0) and boss fights read goal data here; Level_Z 0
            // outside boss mode uses the guide table further down.
            if (ButtonClick.Level_Z != 0 || SaveLoad.isBoss)
            {
                if (!SaveLoad.isBoss)
                {
                    // Winning always sets the first star; only non-boss runs report it to
                    // GkManger.
                    GkManger.OnGetXing(0);
                }
                xing[0] = 1;
                ButtonClick.IsOpen = true;
                GkInv inv2 = new GkInv();
                Hash<Checkpoint> hash2 = Hash<Checkpoint>.LoadFromCache("CheckPoint");
                Checkpoint checkpoint2 = null;
                // Regular levels take their goals from GkXin.inventoryGkDict by Level_G. Boss
                // fights build them from CheckPoint rows 100 to 103 for waves 3, 4, 6 and 7.
                if (!SaveLoad.isBoss)
                {
                    GkXin.inventoryGkDict.TryGetValue(ButtonClick.Level_G, out inv2);
                }
                else
                {
                    switch (GameConst.showWaveIndex)
                    {
                        case 3:
                            checkpoint2 = (Checkpoint)hash2.GetDataByID(100);
                            break;
                        case 4:
                            checkpoint2 = (Checkpoint)hash2.GetDataByID(101);
                            break;
                        case 6:
                            checkpoint2 = (Checkpoint)hash2.GetDataByID(102);
                            break;
                        case 7:
                            checkpoint2 = (Checkpoint)hash2.GetDataByID(103);
                            break;
                    }
                    // Goal ids from the row also pick their texts from gkTarget, after subtracting
                    // one.
                    inv2.Goal1 = checkpoint2.goal1;
                    inv2.Goal2 = checkpoint2.goal2;
                    inv2.Goal3 = checkpoint2.goal3;
                    inv2.GkTarget1 = gkTarget[checkpoint2.goal1 - 1];
                    inv2.GkTarget2 = gkTarget[checkpoint2.goal2 - 1];
                    inv2.GkTarget3 = gkTarget[checkpoint2.goal3 - 1];
                    inv2.Num1 = checkpoint2.num1;
                    inv2.Num2 = checkpoint2.num2;
                    inv2.Num3 = checkpoint2.num3;
                }
                // In TSGK mode, waves 1 to 5 replace the data chosen above with dictionary entries
                // 51 to 55.
                if (SaveLoad.TSGK)
                {
                    switch (GameConst.showWaveIndex)
                    {
                        case 1:
                            GkXin.inventoryGkDict.TryGetValue(51, out inv2);
                            break;
                        case 2:
                            GkXin.inventoryGkDict.TryGetValue(52, out inv2);
                            break;
                        case 3:
                            GkXin.inventoryGkDict.TryGetValue(53, out inv2);
                            break;
                        case 4:
                            GkXin.inventoryGkDict.TryGetValue(54, out inv2);
                            break;
                        case 5:
                            GkXin.inventoryGkDict.TryGetValue(55, out inv2);
                            break;
                    }
                }
                // Experience and gold go into the two labels as text; the diamond count is kept in
                // a field for later.
                LabelsAdvAward2[1].text = inv2.GkScram1;
                LabelsAdvAward2[0].text = inv2.GkScram2;
                diamond = inv2.GkScram3;
                StarsTarget[0].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget1;
                // Goal label format by type: 2 appends a number of seconds, 3 a percentage, 1
                // shows the text alone, and any other type appends X and a count.
                if (inv2.Goal2 == 2)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget2 + "  [00ff00]" + inv2.Num2 + "秒";
                }
                else if (inv2.Goal2 == 3)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget2 + "  [00ff00]" + inv2.Num2 + "%";
                }
                else if (inv2.Goal2 == 1)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget2;
                }
                else
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget2 + "  [00ff00]X" + inv2.Num2;
                }
                if (inv2.Goal3 == 2)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget3 + "  [00ff00]" + inv2.Num3 + "秒";
                }
                else if (inv2.Goal3 == 3)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget3 + "  [00ff00]" + inv2.Num3 + "%";
                }
                else if (inv2.Goal3 == 1)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget3;
                }
                else
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = inv2.GkTarget3 + "  [00ff00]X" + inv2.Num3;
                }
                // TSGK levels show the victory text on all three goal lines, replacing what was
                // written above.
                if (SaveLoad.TSGK)
                {
                    StarsTarget[0].transform.parent.Find("Label").GetComponent<UILabel>().text = "战斗胜利";
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = "战斗胜利";
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = "战斗胜利";
                }
                // Entries numbered 51 to 59 grant the second and third stars outright; the goal
                // checks below may call OnXing2 or OnXing3 for them again.
                if (inv2.GkNumber > 50 && inv2.GkNumber < 60)
                {
                    OnXing2();
                    OnXing3();
                }
                // Second goal check. Type 1 is granted at once. Type 2 needs more whole seconds
                // left than Num2. Type 3 needs the health ratio above Num2 percent, so Num2 40
                // needs more than 0.4. Types 4 to 7 read the LoadingUI.IsSmash flag with the same
                // index. Type 8 needs SaveLoad.LSSL of at least Num2. Any other type earns
                // nothing.
                switch (inv2.Goal2)
                {
                    case 1:
                        OnXing2();
                        break;
                    case 2:
                        if (num2 * 60 + num3 > inv2.Num2)
                        {
                            OnXing2();
                        }
                        break;
                    case 3:
                        if (properties.hp / properties.maxHp > float.Parse(inv2.Num2.ToString()) / 100f)
                        {
                            OnXing2();
                        }
                        break;
                    case 4:
                        if (LoadingUI.IsSmash[4])
                        {
                            OnXing2();
                        }
                        break;
                    case 5:
                        if (LoadingUI.IsSmash[5])
                        {
                            OnXing2();
                        }
                        break;
                    case 6:
                        if (LoadingUI.IsSmash[6])
                        {
                            OnXing2();
                        }
                        break;
                    case 7:
                        if (LoadingUI.IsSmash[7])
                        {
                            OnXing2();
                        }
                        break;
                    case 8:
                        if (SaveLoad.LSSL >= inv2.Num2)
                        {
                            OnXing2();
                        }
                        break;
                }
                // The third goal follows the same rules, using Goal3 and Num3.
                switch (inv2.Goal3)
                {
                    case 1:
                        OnXing3();
                        break;
                    case 2:
                        if (num2 * 60 + num3 > inv2.Num3)
                        {
                            OnXing3();
                        }
                        break;
                    case 3:
                        if (properties.hp / properties.maxHp > float.Parse(inv2.Num3.ToString()) / 100f)
                        {
                            OnXing3();
                        }
                        break;
                    case 4:
                        if (LoadingUI.IsSmash[4])
                        {
                            OnXing3();
                        }
                        break;
                    case 5:
                        if (LoadingUI.IsSmash[5])
                        {
                            OnXing3();
                        }
                        break;
                    case 6:
                        if (LoadingUI.IsSmash[6])
                        {
                            OnXing3();
                        }
                        break;
                    case 7:
                        if (LoadingUI.IsSmash[7])
                        {
                            OnXing3();
                        }
                        break;
                    case 8:
                        if (SaveLoad.LSSL >= inv2.Num3)
                        {
                            OnXing3();
                        }
                        break;
                }
            }
            // Guide levels: the rewards and goal texts come from the "guide" table row for the
            // wave. No stars are set here, and InitView hides stars only when Level_Z is nonzero.
            if (0 == ButtonClick.Level_Z && !SaveLoad.isBoss)
            {
                Hash<Checkpoint0> hash3 = Hash<Checkpoint0>.LoadFromCache("guide");
                Checkpoint0 checkpoint0 = (Checkpoint0)hash3.GetDataByID(GameConst.showWaveIndex);
                LabelsAdvAward2[1].text = "" + checkpoint0.Exp;
                LabelsAdvAward2[0].text = "" + checkpoint0.gold;
                StarsTarget[0].transform.parent.Find("Label").GetComponent<UILabel>().text = "战斗胜利";
                if (checkpoint0.goal2 == 2)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal2 - 1] + "  [00ff00]" + checkpoint0.num2 + "秒";
                }
                else if (checkpoint0.goal2 == 1)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal2 - 1];
                }
                else if (checkpoint0.goal2 == 3)
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal2 - 1] + "  [00ff00]" + checkpoint0.num2 + "%";
                }
                else
                {
                    StarsTarget[1].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal2 - 1] + "  [00ff00]X" + checkpoint0.num2;
                }
                if (checkpoint0.goal3 == 2)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal3 - 1] + "  [00ff00]" + checkpoint0.num3 + "秒";
                }
                else if (checkpoint0.goal3 == 1)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal3 - 1];
                }
                else if (checkpoint0.goal3 == 3)
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal3 - 1] + "  [00ff00]" + checkpoint0.num3 + "%";
                }
                else
                {
                    StarsTarget[2].transform.parent.Find("Label").GetComponent<UILabel>().text = gkTarget[checkpoint0.goal3 - 1] + "  [00ff00]X" + checkpoint0.num3;
                }
                SaveLoad._instance.SaveGuide();
            }
            // The bar starts at the experience held before this win's reward, so the later
            // animation shows the gain.
            LBLevel.text = "LV." + SaveLoad.LV;
            bar = LBLevel.transform.Find("BarBg").GetComponent<UISlider>();
            // With Exp 300 and a threshold of 1000 for the current level, the bar starts at 0.3.
            bar.value = (float)SaveLoad.Exp / (float)TopBar.playerLevel[SaveLoad.LV];
            if (!SaveLoad.isBoss)
            {
                // Non-boss rewards are read back from the label text and saved at once. LSSL is
                // cleared only after its goal check above has used it.
                SaveLoad.Exp += int.Parse(LabelsAdvAward2[1].text);
                SaveLoad._instance.SaveExp();
                SaveLoad.gold += int.Parse(LabelsAdvAward2[0].text);
                SaveLoad.SaveGold();
                SaveLoad.LSSL = 0;
                ShardLabel.text = "分享领金币";
            }
            else
            {
                // Boss path: count the earned stars, then read the matching BossAward row.
                for (int i = 0; i < xing.Length; i++)
                {
                    if (xing[i] != 0)
                    {
                        starNumber++;
                    }
                }
                ShardLabel.text = "分享领钻石";
                string json = Resources.Load("BossAward").ToString();
                JSONNode jSONNode = JSON.Parse(json);
                JSONArray asArray = jSONNode.AsArray;
                for (int j = 0; j < asArray.Count; j++)
                {
                    JSONNode jSONNode2 = asArray[j];
                    // Rows are matched by ID 1 to 4 for waves 3, 4, 6 and 7; the star count picks
                    // which weapon and module columns are read.
                    if (GameConst.showWaveIndex == 3 && jSONNode2["ID"].AsInt == 1)
                    {
                        bossAward[0] = jSONNode2["weapon" + starNumber].AsInt;
                        bossAward[1] = jSONNode2["module" + starNumber].AsInt;
                        bossAward[2] = jSONNode2["weapon" + starNumber].AsInt;
                        weaponID = jSONNode2["weaponID"].AsInt;
                    }
                    if (GameConst.showWaveIndex == 4 && jSONNode2["ID"].AsInt == 2)
                    {
                        bossAward[0] = jSONNode2["weapon" + starNumber].AsInt;
                        bossAward[1] = jSONNode2["module" + starNumber].AsInt;
                        bossAward[2] = jSONNode2["weapon" + starNumber].AsInt;
                        weaponID = jSONNode2["weaponID"].AsInt;
                    }
                    if (GameConst.showWaveIndex == 6 && jSONNode2["ID"].AsInt == 3)
                    {
                        bossAward[0] = jSONNode2["weapon" + starNumber].AsInt;
                        bossAward[1] = jSONNode2["module" + starNumber].AsInt;
                        bossAward[2] = jSONNode2["weapon" + starNumber].AsInt;
                        weaponID = jSONNode2["weaponID"].AsInt;
                    }
                    if (GameConst.showWaveIndex == 7 && jSONNode2["ID"].AsInt == 4)
                    {
                        bossAward[0] = jSONNode2["weapon" + starNumber].AsInt;
                        bossAward[1] = jSONNode2["module" + starNumber].AsInt;
                        bossAward[2] = jSONNode2["weapon" + starNumber].AsInt;
                        weaponID = jSONNode2["weaponID"].AsInt;
                    }
                }
                // The draw runs from 0 to 1000 inclusive against the cumulative thresholds. With
                // weapon 100 and module 400, a draw of 57 gives type 1, 250 gives type 2 and 700
                // gives type 3.
                rand = Random.Range(0, 1001);
                if (rand < bossAward[0])
                {
                    bossawardtype = 1;
                }
                else if (rand < bossAward[1])
                {
                    bossawardtype = 2;
                }
                else
                {
                    bossawardtype = 3;
                }
            }
        }
        DCEventManger.SurplusPlayerLevels = SaveLoad.LV;
        DCEventManger.SurplusHP = PlayerController.instance.properties.hp;
        DCEventManger.EndRIF = PlayerController.instance.Rifle.Damage;
        DCEventManger.EndSNI = PlayerController.instance.Sniper.Damage;
        // InitView must follow the star checks above, since it shows and hides stars from xing.
        InitView();
        // ShowAdvAward2 is queued on GameConst.CapacityEnd and runs whenever that list is fired
        // elsewhere.
        GameConst.CapacityEnd.Add(new EventDelegate(this, "ShowAdvAward2"));
        BackToLogin.gameObject.SetActive(true);
        // The share button stays visible only for Level_Z 0 in boss mode; otherwise it is hidden
        // and the return button is moved to x = 0.
        if (0 != ButtonClick.Level_Z)
        {
            BackToLogin2.gameObject.SetActive(false);
            BackToLogin.transform.localPosition = new Vector3(0f, BackToLogin.transform.localPosition.y, BackToLogin.transform.localPosition.z);
        }
        else if (!SaveLoad.isBoss)
        {
            BackToLogin2.gameObject.SetActive(false);
            BackToLogin.transform.localPosition = new Vector3(0f, BackToLogin.transform.localPosition.y, BackToLogin.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Drives the experience bar once ExpShow has set zhang.
    /// </summary>
    private void FixedUpdate()
    {
        if (zhang)
        {
            if (GameConst.FromUI)
            {
                // Half-second delay built from Time.deltaTime, which inside FixedUpdate is the
                // fixed step.
                if (ti < 0.5f)
                {
                    ti += Time.deltaTime;
                }
                if (ti >= 0.5f)
                {
                    // At level 99 with experience at or past the threshold, the bar is pinned full
                    // and EXExp runs once, because the bar cannot climb further.
                    if (99 == SaveLoad.LV && SaveLoad.Exp >= TopBar.playerLevel[SaveLoad.LV])
                    {
                        bar.value = 1f;
                        if (!kai && !BackToLogin.enabled)
                        {
                            EXExp();
                        }
                    }
                    else if (Mathf.Abs(bar.value - (float)SaveLoad.Exp / (float)TopBar.playerLevel[SaveLoad.LV]) >= 0.01f)
                    {
                        // The bar rises 0.01 per fixed step while it is more than 0.01 away from
                        // Exp divided by the current threshold.
                        bar.value += 0.01f;
                        // Passing 0.99 below level 99 counts as a level-up: the bar resets, the
                        // threshold is subtracted from Exp, and the level and experience are
                        // saved. With a threshold of 1000 and Exp 1300, Exp becomes 300 and the
                        // bar then climbs toward 300 over the next level's threshold.
                        if (bar.value > 0.99f && SaveLoad.LV < 99)
                        {
                            updown = true;
                            bar.value = 0f;
                            SaveLoad.Exp -= TopBar.playerLevel[SaveLoad.LV];
                            SaveLoad.LV++;
                            LBLevel.text = "LV." + SaveLoad.LV;
                            SaveLoad._instance.SaveLV();
                            SaveLoad._instance.SaveExp();
                        }
                    }
                    // Once the bar is within 0.01 of its target, EXExp runs; kai and the return
                    // button's enabled state keep this to a single call.
                    if (!kai && Mathf.Abs(bar.value - (float)SaveLoad.Exp / (float)TopBar.playerLevel[SaveLoad.LV]) <= 0.01f && !BackToLogin.enabled && GameConst.FromUI)
                    {
                        EXExp();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the second star; boss runs skip the GkManger report.
    /// </summary>
    private void OnXing2()
    {
        if (!SaveLoad.isBoss)
        {
            GkManger.OnGetXing(1);
        }
        xing[1] = 1;
    }

    /// <summary>
    /// Marks the third star in the same way as OnXing2.
    /// </summary>
    private void OnXing3()
    {
        if (!SaveLoad.isBoss)
        {
            GkManger.OnGetXing(2);
        }
        xing[2] = 1;
    }

    /// <summary>
    /// Public hook called per star: it advances huoxing, plays the count sound, adds the HuoXing
    /// effect under that star and shakes the panel briefly.
    /// </summary>
    public void OnXingSound()
    {
        huoxing++;
        Utils.PlaySoundAtPosition(XingCoumtSound, Vector3.zero, 0.8f, base.transform);
        GameObject gameObject = NGUITools.AddChild(StartsBig[huoxing].gameObject,
                                 Resources.Load("HuoXing") as GameObject);
        iTween.ShakePosition(base.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.05f);
    }

    /// <summary>
    /// Starts the bar animation in FixedUpdate; it is not called inside this class, so the caller
    /// decides when the count-up begins.
    /// </summary>
    public void ExpShow()
    {
        zhang = true;
    }

    /// <summary>
    /// Ends the screen: sets kai first, unlocks the buttons, may grant a diamond bonus, and plays
    /// the end sound and effects.
    /// </summary>
    private void EXExp()
    {
        kai = true;
        // When isCJ or isSD is 0, Level_Z 1 wave 5 gets a Click pointer on the return button,
        // shifted 20 units right and up. Every other case enables and whitens share and reset.
        if (SaveLoad.isCJ == 0 || SaveLoad.isSD == 0)
        {
            if (ButtonClick.Level_Z == 1 && GameConst.showWaveIndex == 5)
            {
                Click = NGUITools.AddChild(BackToLogin.gameObject, Resources.Load("Click") as GameObject);
                Click.transform.localPosition += new Vector3(20f, 20f, 0f);
            }
            else
            {
                BackToLogin2.enabled = true;
                Reset.gameObject.GetComponent<UISprite>().color = Color.white;
                BackToLogin2.gameObject.GetComponent<UISprite>().color = Color.white;
            }
        }
        else
        {
            BackToLogin2.enabled = true;
            Reset.gameObject.GetComponent<UISprite>().color = Color.white;
            BackToLogin2.gameObject.GetComponent<UISprite>().color = Color.white;
        }
        BackToLogin2.enabled = true;
        BackToLogin2.gameObject.GetComponent<UISprite>().color = Color.white;
        // Random.Range(0, 100) above 94 means 95 to 99, a 5 in 100 chance. In TSGK mode, while the
        // return button is not yet white, waves 1 to 5 then grant the diamond bonus and the share
        // button is hidden.
        if (Random.Range(0, 100) > 94 && SaveLoad.TSGK && 
            BackToLogin.gameObject.GetComponent<UISprite>().color != Color.white)
        {
            weapon.SetActive(true);
            switch (GameConst.showWaveIndex)
            {
                case 1:
                    WeapTXManger._instance.ShowUpdate(diamond, "钻石");
                    break;
                case 2:
                    WeapTXManger._instance.ShowUpdate(diamond, "钻石");
                    break;
                case 3:
                    WeapTXManger._instance.ShowUpdate(diamond, "钻石");
                    break;
                case 4:
                    WeapTXManger._instance.ShowUpdate(diamond, "钻石");
                    break;
                case 5:
                    WeapTXManger._instance.ShowUpdate(diamond, "钻石");
                    break;
            }
            BackToLogin2.gameObject.SetActive(false);
            BackToLogin.transform.localPosition = new Vector3(0f, BackToLogin.transform.localPosition.y, BackToLogin.transform.localPosition.z);
        }
        // The return button becomes usable only here, which also stops the FixedUpdate checks from
        // calling EXExp again.
        BackToLogin.enabled = true;
        BackToLogin.gameObject.GetComponent<UISprite>().color = Color.white;
        // UP is shown only when a level-up happened during the bar animation.
        UP.SetActive(updown);
        Utils.PlaySoundAtPosition(EndSound, Vector3.zero, 0.8f, base.transform);
        // Guide levels hide the share button and center the return button; wave 3 also adds the
        // Gift/60 prefab.
        if (0 == ButtonClick.Level_Z && !SaveLoad.isBoss)
        {
            if (GameConst.showWaveIndex == 3)
            {
                NGUITools.AddChild(base.gameObject, Resources.Load("Gift/60") as GameObject);
            }
            BackToLogin2.gameObject.SetActive(false);
            BackToLogin.transform.localPosition = new Vector3(0f, BackToLogin.transform.localPosition.y, BackToLogin.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Counts the earned stars, from 0 to 3, in xing.
    /// </summary>
    private int OnXing()
    {
        int num = 0;
        for (int i = 0; i < 3; i++)
        {
            if (xing[i] != 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Builds the star display from the flags Start set, then starts the reward flow that fits the
    /// mode.
    /// </summary>
    private void InitView()
    {
        int i = 0;
        for (int num = AdvAwards.Length; i < num; i++)
        {
            AdvAwards[i].SetActive(false);
        }
        // The loop starts at 1 because the first big star is never hidden. With Level_Z nonzero,
        // visible stars are packed to the left: xing {1,0,1} leaves StartsBig[1] shown and
        // StartsBig[2] hidden, so two stars appear.
        int j = 1;
        for (int num2 = StartsBig.Length; j < num2; j++)
        {
            if (ButtonClick.Level_Z != 0)
            {
                if (j == 1 && xing[j] == 0)
                {
                    StartsBig[1].SetActive(false);
                }
                if (j == 2)
                {
                    if (xing[j] == 0)
                    {
                        StartsBig[2].SetActive(false);
                    }
                    if (xing[2] != 0 && xing[1] == 0)
                    {
                        StartsBig[1].SetActive(true);
                        StartsBig[2].SetActive(false);
                    }
                }
            }
        }
        // Goal marks stay in their goal's position, unlike the big stars; each unmet goal loses
        // its own mark.
        for (int k = 1, num3 = StarsTarget.Length; k < num3; k++)
        {
            if (0 != ButtonClick.Level_Z && xing[k] == 0)
            {
                StarsTarget[k].SetActive(false);
            }
        }
        // Maps 6 and 7 take the diamond path even in boss mode. Other boss fights report ids 101
        // to 104 for waves 3, 4, 6 and 7 and show the drop after 1.3 seconds. Regular levels
        // report Level_G and show the plain panel.
        if (GameConst.showMapIndex == 6 || GameConst.showMapIndex == 7)
        {
            Invoke("OnDiamondAward", 1.3f);
        }
        else if (!SaveLoad.isBoss)
        {
            DCEventManger.OnDCEvent(ButtonClick.Level_G);
            DCEventManger.OnSuccessDCEvent(ButtonClick.Level_G);
            ShowAdvAward1();
        }
        else
        {
            switch (GameConst.showWaveIndex)
            {
                case 3:
                    DCEventManger.OnSuccessDCEvent(101);
                    DCEventManger.OnDCEvent(101);
                    break;
                case 4:
                    DCEventManger.OnSuccessDCEvent(102);
                    DCEventManger.OnDCEvent(102);
                    break;
                case 6:
                    DCEventManger.OnSuccessDCEvent(103);
                    DCEventManger.OnDCEvent(103);
                    break;
                case 7:
                    DCEventManger.OnSuccessDCEvent(104);
                    DCEventManger.OnDCEvent(104);
                    break;
            }
            Invoke("ShowBao", 1.3f);
        }
        // Star-count event for regular levels; zero stars sends no event.
        if (0 != ButtonClick.Level_Z)
        {
            switch (OnXing())
            {
                case 1:
                    DCEventManger.OnEndPeopleNumber1();
                    break;
                case 2:
                    DCEventManger.OnEndPeopleNumber2();
                    break;
                case 3:
                    DCEventManger.OnEndPeopleNumber3();
                    break;
            }
        }
    }

    /// <summary>
    /// Sets interfaceJump to 1 before UIControl handles the jump back.
    /// </summary>
    public void OnToLogin1()
    {
        SaveLoad.interfaceJump = 1;
        UIControl.instance.BackToLogin();
    }

    /// <summary>
    /// Share button: regular levels send a message with the chapter and level numbers and type 1;
    /// boss mode names the boss by wave index and uses type 2.
    /// </summary>
    private void OnToLogin2()
    {
        if (!SaveLoad.isBoss)
        {
            SMSsuccess._instance.OnShareInIt("这是一款超酷的射击游戏哦，我已经以完美的评价通关第" + GameConst.showMapIndex + "章第" + GameConst.showWaveIndex + "关啦~快来与我一起激战吧！", "超神突击", 1);
        }
        else
        {
            SMSsuccess._instance.OnShareInIt("嘿~" + BossName[GameConst.showWaveIndex] + "BOSS已经被我轻松拿下！我只想问一句，还~有~谁嘿！", "超神突击", 2);
        }
    }

    /// <summary>
    /// Clears five GetTS counts, then puts two diamonds in the first slot.
    /// </summary>
    public void OnAwardShard()
    {
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        GetTS.type[0] = "钻石";
        GetTS.num[0] = 2;
    }

    /// <summary>
    /// Shows the first award panel and hides the second.
    /// </summary>
    public void ShowAdvAward1()
    {
        AdvAwards[0].SetActive(true);
        AdvAwards[1].SetActive(false);
    }

    /// <summary>
    /// CapacityEnd callback; the bool check on gameObject skips the work if the panel has been
    /// destroyed or deactivated. Boss mode or map 6 switches to the second panel, and the weapon
    /// effect is hidden in every live case.
    /// </summary>
    public void ShowAdvAward2()
    {
        if ((bool)base.gameObject && base.gameObject.activeSelf)
        {
            if (SaveLoad.isBoss || GameConst.showMapIndex == 6)
            {
                AdvAwards[0].SetActive(false);
                AdvAwards[1].SetActive(true);
            }
            weapon.SetActive(false);
        }
    }

    /// <summary>
    /// Diamond reward: the label reads the bracketed item name followed by X and the amount, the
    /// sprite is sized to half its atlas size, and EXExp runs here. Since EXExp sets kai,
    /// FixedUpdate will not call it again.
    /// </summary>
    private void OnDiamondAward()
    {
        weapon.SetActive(true);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(string.Empty);
        stringBuilder.Append("【");
        stringBuilder.Append("钻石】");
        stringBuilder.Append("X" + diamond);
        WeapTXManger._instance.ShowUpdate(diamond, "钻石");
        AdvAward1[0].spriteName = "钻石";
        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
        AdvAward1[0].width = AdvAward1[0].GetAtlasSprite().width / 2;
        AdvAward1[0].height = AdvAward1[0].GetAtlasSprite().height / 2;
        EXExp();
    }

    /// <summary>
    /// Shows the boss drop picked in Start, then finishes through EXExp.
    /// </summary>
    private void ShowBao()
    {
        weapon.SetActive(true);
        string text = string.Empty;
        // Name lookup for weaponID; it stays empty when no weapon matches, and the last match
        // wins.
        for (int i = 0; i < WeaponData.weaponList.Count; i++)
        {
            Weapon weaponItem = WeaponData.weaponList[i];
            if (weaponItem.ID == weaponID)
            {
                text = weaponItem.Name;
            }
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(string.Empty);
        switch (bossawardtype)
        {
            // Type 1: when column 7 of the weapon's row in SaveLoad.weapon is not 1, the weapon
            // itself is announced and ShowUpdate gets 10. Otherwise three components are given.
            case 1:
                if (SaveLoad.weapon[weaponID - 1, 7] != 1)
                {
                    stringBuilder.Append("【");
                    stringBuilder.Append(text);
                    stringBuilder.Append("】");
                    stringBuilder.Append("X1");
                    WeapTXManger._instance.ShowUpdate(10, weaponID.ToString());
                    AdvAward1[0].spriteName = weaponID.ToString();
                    AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                }
                else
                {
                    stringBuilder.Append("【");
                    stringBuilder.Append(text);
                    stringBuilder.Append("】");
                    stringBuilder.Append("组件X3");
                    WeapTXManger._instance.ShowUpdate(3, weaponID.ToString());
                    AdvAward1[0].spriteName = weaponID.ToString();
                    AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                }
                break;
            // Type 2: a single component of the same weapon.
            case 2:
                stringBuilder.Append("【");
                stringBuilder.Append(text);
                stringBuilder.Append("】");
                stringBuilder.Append("组件X1");
                WeapTXManger._instance.ShowUpdate(1, weaponID.ToString());
                AdvAward1[0].spriteName = weaponID.ToString();
                AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                break;
            // Type 3: Random.Range(0, 6) returns 0 to 5, so each of the six items has the same
            // chance.
            case 3:
                switch (Random.Range(0, 6))
                {
                    case 0:
                        stringBuilder.Append("【");
                        stringBuilder.Append("医疗包】");
                        stringBuilder.Append("X1");
                        WeapTXManger._instance.ShowUpdate(1, "医疗包");
                        AdvAward1[0].spriteName = "医疗包";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                    case 1:
                        stringBuilder.Append("【");
                        stringBuilder.Append("火力压制】");
                        stringBuilder.Append("X1");
                        WeapTXManger._instance.ShowUpdate(1, "火力压制");
                        AdvAward1[0].spriteName = "火力压制";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                    case 2:
                        stringBuilder.Append("【");
                        stringBuilder.Append("手雷】");
                        stringBuilder.Append("X1");
                        WeapTXManger._instance.ShowUpdate(1, "手雷");
                        AdvAward1[0].spriteName = "手雷";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                    case 3:
                        stringBuilder.Append("【");
                        stringBuilder.Append("强化芯片】");
                        stringBuilder.Append("X1");
                        WeapTXManger._instance.ShowUpdate(1, "强化芯片");
                        AdvAward1[0].spriteName = "强化芯片";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                    case 4:
                        stringBuilder.Append("【");
                        stringBuilder.Append("扫荡券】");
                        stringBuilder.Append("X5");
                        WeapTXManger._instance.ShowUpdate(5, "扫荡券");
                        AdvAward1[0].spriteName = "扫荡券";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                    case 5:
                        stringBuilder.Append("【");
                        stringBuilder.Append("金币】");
                        stringBuilder.Append("X500");
                        WeapTXManger._instance.ShowUpdate(500, "金币");
                        AdvAward1[0].spriteName = "金币1";
                        AdvAward1[0].transform.parent.gameObject.transform.Find("Name").GetComponent<UILabel>().text = stringBuilder.ToString();
                        break;
                }
                // Only the item sprites are resized to half their atlas size; weapon sprites keep
                // their current size.
                AdvAward1[0].width = AdvAward1[0].GetAtlasSprite().width / 2;
                AdvAward1[0].height = AdvAward1[0].GetAtlasSprite().height / 2;
                break;
        }
        EXExp();
    }
}
