/*
 * Runs the in-game pause and options panel. Awake finds the child widgets, wires their NGUI click
 * handlers, and restores the sensitivity slider and two toggle sprites from SaveLoad. For
 * single-player levels entered from the UI, it also resolves the level's star goals into it2 and
 * the labels. Each OnEnable locks touch input, grows the panel from the collapsed scale that ToOud
 * leaves, lights stars 2 and 3 whose goals are currently met, and calls the Android activity's
 * Pause; OnDisable gives input back. Update copies the slider value into the PlayerCamera drag
 * speeds and saves it.
 */
using UnityEngine;
using ShootGame.Datas.Wave;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LoaderLib.Datas;

public class OptionsUI : MonoBehaviour {

    /// <summary>
    /// Goal labels, indexed by a checkpoint goal id minus one, so valid ids run from 1 to 8.
    /// </summary>
    private string[] gkTarget = new string[]
    {
        "战斗胜利",
        "剩余时间多余",
        "剩余血量多余",
        "击毁运兵车数量",
        "击毁装甲车数量",
        "击毁坦克数量",
        "击毁直升机数量",
        "连杀敌人数量"
        
    };

    private PlayerProperties properties;

    private Transform PTransform;

    private UIButton Resume;
    private UIButton BackToLogin;

    private bool IsInit;

    private UISprite xing1;
    private UISprite xing2;
    private UISprite xing3;
    private UISprite xing4;

    private UISlider spl;

    /// <summary>
    /// Slots 0 to 4 are filled in Awake with the Add, Reduce, Resume and BackToLogin buttons and
    /// the slider bar; pos keeps their local positions at the same index.
    /// </summary>
    private GameObject[] dong = new GameObject[10];

    private Vector3[] startpos = new Vector3[] {
		new Vector3(600f,-36f,0f),
		new Vector3(-600f,-36f,0f),
		new Vector3(600f,-126f,0f),
		new Vector3(-600f,-126f,0f),
        new Vector3(16f,-360f,0f)
	};

    private Vector3[] pos = new Vector3[10];

    private UIButton add;
    private UIButton reduce;

    /// <summary>
    /// Goals of the current level, set in Awake and read by OnEnable, both under the same FromUI
    /// and non-PvP condition.
    /// </summary>
    private GkInv it2;

    /// <summary>
    /// Guide pointer created by OnGuide, moved onto Resume by the slider buttons and destroyed
    /// whenever the panel is disabled.
    /// </summary>
    private GameObject click;

    private UIButton ButtonSight;
    private UISprite On;

    private UIButton ButtonHP;
    private UISprite On2;
    
    private void Awake() {
        PTransform = transform;
        // PlayerController.instance must exist before this panel wakes; its properties feed the
        // health-percentage goal.
        properties = PlayerController.instance.playerProperties;

        add = PTransform.Find("Add").GetComponent<UIButton>();
        dong[0] = add.gameObject;
        pos[0] = add.gameObject.transform.localPosition;
        add.onClick.Add(new EventDelegate(this, "OnAdd"));
        reduce = PTransform.Find("Reduce").GetComponent<UIButton>();
        dong[1] = reduce.gameObject;
        pos[1] = reduce.gameObject.transform.localPosition;
        reduce.onClick.Add(new EventDelegate(this, "OnReduce"));

        xing1 = transform.Find("Grid/Xing1").GetComponent<UISprite>();
        xing2 = transform.Find("Grid/Xing2").GetComponent<UISprite>();
        xing3 = transform.Find("Grid/Xing3").GetComponent<UISprite>();
        xing4 = transform.Find("Grid/Xing4").GetComponent<UISprite>();
        Resume = PTransform.FindChild("Resume").GetComponent<UIButton>();
        dong[2] = Resume.gameObject;
        pos[2] = Resume.gameObject.transform.localPosition;
        // Resume runs UIControl.ToggleMenu first, then ToOud collapses the panel.
        Resume.onClick.Add(new EventDelegate(UIControl.instance, "ToggleMenu"));
        Resume.onClick.Add(new EventDelegate(this, "ToOud"));
        BackToLogin = PTransform.FindChild("BackToLogin").GetComponent<UIButton>();
        dong[3] = BackToLogin.gameObject;
        pos[3] = BackToLogin.gameObject.transform.localPosition;
        // BackTo runs before UIControl.BackToLogin, so the counter reset and energy refund are
        // saved before leaving.
        BackToLogin.onClick.Add(new EventDelegate(this, "BackTo"));
        BackToLogin.onClick.Add(new EventDelegate(UIControl.instance, "BackToLogin"));

        if (!SaveLoad.Again)
        {
            ButtonClick.IsOpen = false;
        }

        spl = transform.Find("Bar").GetComponent<UISlider>();
        dong[4] = spl.gameObject;
        pos[4] = spl.gameObject.transform.localPosition;
        // Restores the saved sensitivity; Update derives the camera drag speeds from this value.
        spl.value = SaveLoad.Spl;

        ButtonSight = transform.Find("Sight/OnButton").GetComponent<UIButton>();
        ButtonSight.onClick.Add(new EventDelegate(this, "OnButtonClickSight"));
        On = transform.Find("Sight/On").GetComponent<UISprite>();

        ButtonHP = transform.Find("RecoveryHP/OnButton").GetComponent<UIButton>();
        ButtonHP.onClick.Add(new EventDelegate(this, "OnButtonClickHP"));
        On2 = transform.Find("RecoveryHP/On").GetComponent<UISprite>();

        // Star goals apply only to single-player levels opened from the UI; in PvP, Start hides
        // these stars and shows only the fourth.
        if (GameConst.FromUI && !GameConst.IsPvP)
        {
            Hash<Checkpoint> hash = Hash<Checkpoint>.LoadFromCache("CheckPoint");
            Checkpoint cp = null;
            // For normal levels TryGetValue replaces g; on a miss the level's row is read below.
            GkInv g = new GkInv();
            if (SaveLoad.isBoss || !GkXin.inventoryGkDict.TryGetValue(ButtonClick.Level_G, out g))
            {
                // A level started before the level-select screen filled the dictionary (the first
                // tutorial, from role creation) reads its own checkpoint row.
                g = new GkInv();
                // For a non-boss level the switch below takes case 0, so cp stays the row read
                // here for Level_G.
                cp = SaveLoad.isBoss ? null : hash.GetDataByID(ButtonClick.Level_G) as Checkpoint;
                // Boss waves 3, 4, 6 and 7 map to checkpoint ids 100-103. Only a boss wave other than
                // those leaves cp null, and the goal copy below then throws a NullReferenceException.
                switch (SaveLoad.isBoss ? GameConst.showWaveIndex : 0)
                {
                    case 3:
                        cp = hash.GetDataByID(100) as Checkpoint;
                        break;
                    case 4:
                        cp = hash.GetDataByID(101) as Checkpoint;
                        break;
                    case 6:
                        cp = hash.GetDataByID(102) as Checkpoint;
                        break;
                    case 7:
                        cp = hash.GetDataByID(103) as Checkpoint;
                        break;
                    default:
                        break;
                }
                // Goal ids must lie in 1 to 8 to index gkTarget; for example goal1 = 3 selects
                // gkTarget[2].
                g.Goal1 = cp.goal1;
                g.Goal2 = cp.goal2;
                g.Goal3 = cp.goal3;
                g.GkTarget1 = gkTarget[cp.goal1 - 1];
                g.GkTarget2 = gkTarget[cp.goal2 - 1];
                g.GkTarget3 = gkTarget[cp.goal3 - 1];
                g.Num1 = cp.num1;
                g.Num2 = cp.num2;
                g.Num3 = cp.num3;
            }

            // On TSGK levels, checkpoint rows 51 to 55, picked by wave index 1 to 5, overwrite the
            // goals set above. For any other wave index, cp keeps whatever the earlier branch
            // assigned.
            if (SaveLoad.TSGK)
            {
                switch (GameConst.showWaveIndex)
                {
                    case 1:
                        cp = hash.GetDataByID(51) as Checkpoint;
                        break;
                    case 2:
                        cp = hash.GetDataByID(52) as Checkpoint;
                        break;
                    case 3:
                        cp = hash.GetDataByID(53) as Checkpoint;
                        break;
                    case 4:
                        cp = hash.GetDataByID(54) as Checkpoint;
                        break;
                    case 5:
                        cp = hash.GetDataByID(55) as Checkpoint;
                        break;
                    default:
                        break;
                }
                g.Goal1 = cp.goal1;
                g.Goal2 = cp.goal2;
                g.Goal3 = cp.goal3;
                g.GkTarget1 = gkTarget[cp.goal1 - 1];
                g.GkTarget2 = gkTarget[cp.goal2 - 1];
                g.GkTarget3 = gkTarget[cp.goal3 - 1];
                g.Num1 = cp.num1;
                g.Num2 = cp.num2;
                g.Num3 = cp.num3;
            }
            it2 = g;
            // Star 1 shows the bare goal text. Stars 2 and 3 append their target: seconds for goal
            // 2, percent for goal 3, nothing for goal 1, and an X count for any other id. For
            // example, goal 5 with Num2 = 3 appends X3. [00ff00] is NGUI colour markup that makes
            // the number green.
            xing1.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget1;
            if (g.Goal2 == 2)
            {
                xing2.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget2.ToString() + "  [00ff00]" + g.Num2 + "秒";
            }
            else if (g.Goal2 == 3)
            {
                xing2.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget2.ToString() + "  [00ff00]" + g.Num2 + "%";
            }
            else if (g.Goal2 == 1)
            {
                xing2.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget2.ToString();
            }
            else
            {
                xing2.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget2.ToString() + "  [00ff00]X" + g.Num2;
            }
            if (g.Goal3 == 2)
            {
                xing3.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget3.ToString() + "  [00ff00]" + g.Num3 + "秒";
            }
            else if (g.Goal3 == 3)
            {
                xing3.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget3.ToString() + "  [00ff00]" + g.Num3 + "%";
            }
            else if (g.Goal3 == 1)
            {
                xing3.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget3.ToString();
            }
            else
            {
                xing3.transform.Find("Label").GetComponent<UILabel>().text = g.GkTarget3.ToString() + "  [00ff00]X" + g.Num3;
            }
        }

        // A stored 0 means the option is on and shows the On sprite; any non-zero value hides it.
        // The auto-recovery flag below uses the same encoding.
        if (SaveLoad.IsSight != 0)
        {
            On.gameObject.SetActive(false);
        }
        else
        {
            On.gameObject.SetActive(true);
        }

        if (SaveLoad.IsAutoRecoveryHP != 0)
        {
            On2.gameObject.SetActive(false);
        }
        else
        {
            On2.gameObject.SetActive(true);
        }


        // Collapses the panel; OnEnable's tween later brings it back to full scale.
        ToOud();

        // Registers OnGuide in the global pause-guide list, so a guide step can point at Add and
        // hide BackToLogin.
        EventDelegate ed = new EventDelegate(this, "OnGuide");
        GameConst.IsPauseGuide.Add(ed);
        SMSsuccess._instance.ShowChaPing(2);
    }

    private void OnEnable()
    {
        // Grows the panel to full size over 0.1 s. UI clicks and EasyTouch stay disabled until
        // OnDisable turns them back on.
        TweenScale.Begin(gameObject, 0.1f, new Vector3(1, 1, 1));
        UIControl.UIClickEnable = false;
        EasyTouchManager.IsEnable = false;
        // Every star starts unlit on each opening and is then re-evaluated against the current
        // state below.
        xing1.transform.Find("Xing").gameObject.SetActive(false);
        xing2.transform.Find("Xing").gameObject.SetActive(false);
        xing3.transform.Find("Xing").gameObject.SetActive(false);
        xing4.transform.Find("Xing").gameObject.SetActive(false);

        // The cast requires the behavior-tree global WaveRemainTime to hold a float, in seconds.
        float rwt = (float)GlobalVariables.Instance.GetVariable("WaveRemainTime").GetValue();

        // Splitting into minutes and seconds and recombining them truncates the fraction: 125.7
        // gives 2 and 5, which compares as 125.
        int rwtM = (int)(rwt / 60);
        int rwtS = (int)(rwt % 60);

        if (GameConst.FromUI&&!GameConst.IsPvP)
        {
            switch (it2.Goal2)
            {
                case 2:
                    if (rwtM * 60 + rwtS > it2.Num2)
                    {
                        OnXing2();
                    }
                    break;
                case 3:
                    // The health ratio must exceed Num2 percent; for example hp 60 of maxHp 100
                    // beats Num2 = 50 because 0.6 > 0.5.
                    if (properties.hp / properties.maxHp > float.Parse(it2.Num2.ToString()) / 100)
                    {
                        OnXing2();
                    }
                    break;
                case 4:
                    // Goals 4 to 7 test only the LoadingUI.IsSmash flag for one enemy type; Num2
                    // is not read.
                    if (LoadingUI.IsSmash[(int)EnemyType.军用运输车])
                    {
                        OnXing2();
                    }
                    break;
                case 5:
                    if (LoadingUI.IsSmash[(int)EnemyType.装甲车])
                    {
                        OnXing2();
                    }
                    break;
                case 6:
                    if (LoadingUI.IsSmash[(int)EnemyType.坦克])
                    {
                        OnXing2();
                    }
                    break;
                case 7:
                    if (LoadingUI.IsSmash[(int)EnemyType.直升机])
                    {
                        OnXing2();
                    }
                    break;
                case 8:
                    // Goal 8 compares SaveLoad.LSSL, which BackTo resets to 0, against the
                    // required count.
                    if (SaveLoad.LSSL >= it2.Num2)
                    {
                        OnXing2();
                    }
                    break;
                default:
                    break;
            }

            // Same goal mapping as star 2, checked against Num3.
            switch (it2.Goal3)
            {
                case 2:
                    if (rwtM * 60 + rwtS > it2.Num3)
                    {
                        OnXing3();
                    }
                    break;
                case 3:
                    if (properties.hp / properties.maxHp > float.Parse(it2.Num3.ToString()) / 100)
                    {
                        OnXing3();
                    }
                    break;
                case 4:
                    if (LoadingUI.IsSmash[(int)EnemyType.军用运输车])
                    {
                        OnXing3();
                    }
                    break;
                case 5:
                    if (LoadingUI.IsSmash[(int)EnemyType.装甲车])
                    {
                        OnXing3();
                    }
                    break;
                case 6:
                    if (LoadingUI.IsSmash[(int)EnemyType.坦克])
                    {
                        OnXing3();
                    }
                    break;
                case 7:
                    if (LoadingUI.IsSmash[(int)EnemyType.直升机])
                    {
                        OnXing3();
                    }
                    break;
                case 8:
                    if (SaveLoad.LSSL >= it2.Num3)
                    {
                        OnXing3();
                    }
                    break;
                default:
                    break;
            }
        }

        // Calls Pause(0) on the current UnityPlayer activity through JNI, which requires an
        // Android player.
        AndroidJavaClass pausejc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject paAjo = pausejc.GetStatic<AndroidJavaObject>("currentActivity");
        paAjo.Call("Pause", new object[] { 0 });

    }

    private void Start()
    {
        // PvP hides the three level stars and moves star 4 to x = 115; other modes hide star 4.
        if (GameConst.IsPvP)
        {
            xing1.gameObject.SetActive(false);
            xing2.gameObject.SetActive(false);
            xing3.gameObject.SetActive(false);
            xing4.gameObject.transform.localPosition = new Vector3(115, 0, 0);
        }
        else
        {
            xing4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks star 2 as met by showing its star child and colouring its label green.
    /// </summary>
    private void OnXing2()
    {
        xing2.transform.Find("Xing").gameObject.SetActive(true);
        xing2.transform.Find("Label").GetComponent<UILabel>().color = Color.green;
    }

    /// <summary>
    /// Star 3 counterpart of OnXing2.
    /// </summary>
    private void OnXing3()
    {
        xing3.transform.Find("Xing").gameObject.SetActive(true);
        xing3.transform.Find("Label").GetComponent<UILabel>().color = Color.green;
    }

    /// <summary>
    /// Guide step: parents the Click prefab to Add, hides BackToLogin and centres Resume
    /// horizontally.
    /// </summary>
    private void OnGuide()
    {
        click = NGUITools.AddChild(add.gameObject, Resources.Load("Click") as GameObject);
        click.transform.localPosition = new Vector3(20,20,0);
        BackToLogin.gameObject.SetActive(false);
        Resume.transform.localPosition = new Vector3(0,Resume.transform.localPosition.y,0);
    }

    private void OnDisable()
    {
        // Only after OnGuide has hidden BackToLogin does disabling restore it and move Resume back
        // to x = 148.
        if (!BackToLogin.gameObject.activeSelf)
        {
            BackToLogin.gameObject.SetActive(true);
            Resume.transform.localPosition = new Vector3(148, Resume.transform.localPosition.y, 0);
        }
        
        EasyTouchManager.IsEnable = true;
        UIControl.UIClickEnable = true;
        // Destroying the guide pointer also re-enables the main UI buttons through MainUI.
        OnDesClick();
    }

    private void OnButtonClickSight()
    {
        // The flag is written from the state before toggling: a visible On saves 1, which means
        // off. Auto-focus is then enabled exactly when On was hidden, that is, when the option is
        // being switched on.
        SaveLoad.IsSight = On.gameObject.activeSelf ? 1 : 0;
        SaveLoad.SaveIsSight();
        GameUtils.SetIsEnableAutoFocus(!On.gameObject.activeSelf);
        On.gameObject.SetActive(!On.gameObject.activeSelf);
    }

    private void OnButtonClickHP()
    {
        // Same encoding as the sight toggle: 1 is stored when the visible On2 sprite is turned
        // off.
        SaveLoad.IsAutoRecoveryHP = On2.gameObject.activeSelf ? 1 : 0;
        SaveLoad.SaveIsAutoRecoveryHP();
        On2.gameObject.SetActive(!On2.gameObject.activeSelf);
    }

    /// <summary>
    /// Runs after either slider button; moves an existing guide pointer from Add onto Resume.
    /// </summary>
    private void OnClickToRes()
    {
        if (click != null)
        {
            click.transform.parent = Resume.transform;
            click.transform.localPosition = new Vector3(20,20,0);
        }
    }

    private void OnDesClick()
    {
        if (click != null)
        {
            Destroy(click);

            MainUI._instance.OnButtonEnable();
        }
    }

    //退出到登录房间
    void BackTo()
    {
        // Leaving for login clears the LSSL counter that goal 8 reads and refunds 5 energy, saving
        // it immediately.
        SaveLoad.LSSL = 0;
        SaveLoad.energy += 5;
        SaveLoad.SaveEnergy();
    }

    void ToOud()
    {
        // X scale stays 1 while Y and Z drop to 0, so the panel disappears but stays active.
        gameObject.transform.localScale = new Vector3(1, 0, 0);
    }

    void OnAdd()
    {
        // Raises sensitivity by one tenth while below 1, then hands the guide pointer to Resume.
        if (spl.value < 1f)
        {
            spl.value += 0.1f;
        }

        OnClickToRes();
    }

    void OnReduce()
    {
        // Lowers sensitivity by one tenth while above 0, then hands the guide pointer to Resume.
        if (spl.value > 0f)
        {
            spl.value -= 0.1f;
        }

        OnClickToRes();
    }

    void Update()
    {
        // A and the default speed become twice the slider value and B becomes 0.4 times it; for
        // example 0.5 gives 1.0 and 0.2. A was just set to exactly that value, so the inner check
        // passes on every change, and the camera reset and save run once per change.
        if (PlayerCamera.DRAG_SPEED_A != spl.value * 2)
        {
            PlayerCamera.DRAG_SPEED_A = spl.value * 2;
            PlayerCamera.DRAG_SPEED_B = spl.value * 0.4f;
            PlayerCamera.DRAG_SPEED_DEFAULT = spl.value * 2;
            if (Mathf.Abs(PlayerCamera.DRAG_SPEED_A - spl.value * 2) < 0.01f)
            {
                PlayerCamera.instance.AimTouchReset();

                // Saved both to SaveLoad.Spl, which Awake reads, and to PlayerPrefs under the key
                // Spl.
                SaveLoad.Spl = spl.value;
                PlayerPrefs.SetFloat("Spl", spl.value);
            }    
        }
    }
}
