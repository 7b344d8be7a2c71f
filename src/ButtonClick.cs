/*
 * Drives a screen of five background panels spaced 512 units apart, each panel holding a page of
 * six stages, and pages between them by mouse swipes. OnEnable and the two difficulty buttons call
 * OnD, which reads the saved progress for the chosen difficulty from SaveLoad and derives the
 * threshold XS, the page index GKL, the highlight offset and the idw table, then snaps the panels
 * to page Level_Z. Update then eases the panels toward page GKL after Left or Right and toggles
 * the arrows and suo from Bg1's x. It also re-enables the difficulty buttons after 0.3 s and runs
 * any pending SaveLoad.interfaceJump code. The static fields keep their values between instances
 * of this component.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach the most recently woken instance through it.
    /// </summary>
    public static ButtonClick _instance;
    Vector3 Startpos;
    Vector3 Endpos;
    /// <summary>
    /// Horizontal swipe distance in pixels, written on mouse release and cleared at the end of
    /// every Update so one release can turn at most one page.
    /// </summary>
    float juli;
    Transform Bg1;
    Transform Bg2;
    Transform Bg3;
    Transform Bg4;
    Transform Bg5;
    /// <summary>
    /// While set, Update keeps easing all panels toward page GKL; Left and Right each set one flag
    /// and clear the other.
    /// </summary>
    bool left = false;
    bool right = false;
    public GameObject le;
    public GameObject ri;
    public GameObject suo;
    public GameObject diamondPopup;
    public float seed = 3;
    /// <summary>
    /// One slot per page (five pages), holding the selected stage's index within that page, 0 to 5;
    /// -1 means nothing is stored and Left/Right then skip OnZH.
    /// </summary>
    public static int[] idw = new int[5] { -1, -1, -1, -1, -1 };

    /// <summary>
    /// One-based page number that OnD uses to place the panels, e.g. Level_Z 3 puts Bg1 at 88 -
    /// 1024 = -936.
    /// </summary>
    public static int Level_Z = 0;
    public static int Level_G = 1;
    /// <summary>
    /// Bg1 x threshold, -512 times the page index of the saved progress. Progress 14 gives (14-1)/6
    /// = 2 and XS -1024, so page 3 (Bg1 at -936) lies right of it while page 4 (-1448) lies left of
    /// it.
    /// </summary>
    public static int XS;
    public static bool IsOpen = false;
    public static bool isSweep = false;
    /// <summary>
    /// Zero-based page index that the panels ease toward; Left and Right keep it within 0 to 4.
    /// </summary>
    public static int GKL;
    public float Juli
    {
        get{ return juli; }
        set { juli = value; }
    }
    public GameObject SD;
    public GameObject dialogueUI;
    Vector2 first = Vector2.zero;
    Vector2 second = Vector2.zero;
    UISprite liang;
    public UIPlaySound sd;
    public UIPlaySound start;

    private UIButton btnPT;
    private UIButton btnKN;
    /// <summary>
    /// Seconds accumulated while both difficulty buttons are disabled; Update clears it after each
    /// 0.3 s wait.
    /// </summary>
    private float time;
    private GameObject BtnGuo;
    void Awake()
    {
        _instance = this;
        // Each named child must exist under this transform, since Find gives null for a missing
        // one and the chained access would then throw.
        Bg1 = transform.Find("Bg1").transform;
        Bg2 = transform.Find("Bg2").transform;
        Bg3 = transform.Find("Bg3").transform;
        Bg4 = transform.Find("Bg4").transform;
        Bg5 = transform.Find("Bg5").transform;
        BtnGuo = transform.Find("guo").gameObject;
        liang = transform.Find("Light").GetComponent<UISprite>();
        // The thresholds place the panels by page: the first page puts Bg1 at 88, hiding le, and
        // the fifth puts it at 88 - 2048 = -1960, below -1512, hiding ri.
        if (Bg1.localPosition.x > 78f)
        {
            le.SetActive(false);
        }
        else
        {
            le.SetActive(true); ;
        }
        if (Bg1.localPosition.x < -1512f)
        {
            ri.SetActive(false);
        }
        else
        {
            ri.SetActive(true);
        }
        btnPT = transform.Find("PT").GetComponent<UIButton>();
        btnKN = transform.Find("KN").GetComponent<UIButton>();
        // The delegates bind by method name, so renaming ONPT or ONKN would break these clicks.
        btnPT.onClick.Add(new EventDelegate(this, "ONPT"));
        btnKN.onClick.Add(new EventDelegate(this, "ONKN"));

    }

    void OnEnable()
    {
        // Pending jump codes are dropped while guide is below 25, so Update's switch has nothing
        // to run.
        if(SaveLoad.guide<25)
        {
            SaveLoad.interfaceJump = 0;
        }
        if (SaveLoad.guide >= 20&&SaveLoad.Levels_NowGKStart==1)
        {
            Level_Z = 1;
        }
        // The selected difficulty's sprite ends in 1 and the other in 0. Update reads
        // btnPT.normalSprite to decide which button to re-enable, so these names must stay in step
        // with that check.
        if(!SaveLoad.isDifficulty)
        {
            btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通1";
            btnPT.normalSprite = "普通1";
            btnKN.gameObject.GetComponent<UISprite>().spriteName = "困难0";
            btnKN.normalSprite = "困难0";
        }
        else
        {
            btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通0";
            btnPT.normalSprite = "普通0";
            btnKN.gameObject.GetComponent<UISprite>().spriteName = "困难1";
            btnKN.normalSprite = "困难1";
        }
        if (!SaveLoad.TSGK && !GkManger.sK3)
        {
            OnD();
        }
    }
    /// <summary>
    /// Both branches run the same steps; the first uses Levels_NowGKStart (isDifficulty false) and
    /// the second uses Levels_NowGKStart1. Afterwards the panels are placed absolutely from
    /// Level_Z.
    /// </summary>
    public void OnD()
    {
        if (!SaveLoad.isDifficulty)
        {
            // With sK2 set, the page the player was on (Level_Z) is kept rather than the progress
            // page, and Level_G is reselected through OnZH unless IsOpen is set or progress
            // already equals it.
            if (GkManger.sK2)
            {
                XS = -512 * ((SaveLoad.Levels_NowGKStart - 1) / 6);
                GKL = Level_Z - 1;
                if (!IsOpen && SaveLoad.Levels_NowGKStart != Level_G)
                {
                    GkManger._instance.OnZH(Level_G);
                }
                // The x is zeroed first so the highlight lands at an absolute offset of 40 per
                // page, e.g. GKL 2 puts it at x 80.
                liang.transform.localPosition = new Vector3(0, liang.transform.localPosition.y, liang.transform.localPosition.z);
                liang.transform.localPosition = new Vector3(liang.transform.localPosition.x + GKL * 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
            }
            // Without sK2, and once progress has reached Level_G, the view jumps to the progress
            // page. For progress 20, (20-1)/6 = 3 gives GKL 3, Level_Z 4 and the highlight at x
            // 120, but only while the current GKL is below 4.
            if (SaveLoad.Levels_NowGKStart >= Level_G && !GkManger.sK2)
            {
                XS = -512 * ((SaveLoad.Levels_NowGKStart - 1) / 6);

                if (GKL < 4)
                {
                    liang.transform.localPosition = new Vector3(0, liang.transform.localPosition.y, liang.transform.localPosition.z);
                    liang.transform.localPosition = new Vector3(liang.transform.localPosition.x + (SaveLoad.Levels_NowGKStart - 1) / 6 * 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
                    GKL = (SaveLoad.Levels_NowGKStart - 1) / 6;
                    Level_Z = GKL + 1;

                }

                // Level_G here is the furthest unlocked stage number.
                Level_G = SaveLoad.Levels_NowGKStart;

                // OnZH is given the progress as a zero-based stage index.
                GkManger._instance.OnZH(SaveLoad.Levels_NowGKStart - 1);
            }
            // Only when the current page is the progress page, that page's slot gets the stage's
            // position within it and every earlier page's slot gets 5. Progress 20 gives idw[3] =
            // 19 % 6 = 1 and idw[0..2] = 5.
            if (GKL == (SaveLoad.Levels_NowGKStart - 1) / 6)
            {
                idw[GKL] = (SaveLoad.Levels_NowGKStart - 1) % 6;
                for (int i = 0; i < GKL; i++)
                {
                    idw[i] = 5;
                }
            }
        }

        else
        {
            if (GkManger.sK2)
            {
                XS = -512 * ((SaveLoad.Levels_NowGKStart1 - 1) / 6);
                GKL = Level_Z - 1;
                if (!IsOpen && SaveLoad.Levels_NowGKStart1 != Level_G)
                {
                    GkManger._instance.OnZH(Level_G);
                }
                liang.transform.localPosition = new Vector3(0, liang.transform.localPosition.y, liang.transform.localPosition.z);
                liang.transform.localPosition = new Vector3(liang.transform.localPosition.x + GKL * 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
            }
            if (SaveLoad.Levels_NowGKStart1 >= Level_G && !GkManger.sK2)
            {
                XS = -512 * ((SaveLoad.Levels_NowGKStart1 - 1) / 6);

                if (GKL < 4)
                {
                    liang.transform.localPosition = new Vector3(0, liang.transform.localPosition.y, liang.transform.localPosition.z);
                    liang.transform.localPosition = new Vector3(liang.transform.localPosition.x + (SaveLoad.Levels_NowGKStart1 - 1) / 6 * 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
                    GKL = (SaveLoad.Levels_NowGKStart1 - 1) / 6;
                    Level_Z = GKL + 1;

                }

                Level_G = SaveLoad.Levels_NowGKStart1;

                GkManger._instance.OnZH(SaveLoad.Levels_NowGKStart1 - 1);
            }
            if (GKL == (SaveLoad.Levels_NowGKStart1 - 1) / 6)
            {
                idw[GKL] = (SaveLoad.Levels_NowGKStart1 - 1) % 6;
                for (int i = 0; i < GKL; i++)
                {
                    idw[i] = 5;
                }
            }
        }




        // Panels sit 512 apart starting at 88 for page 1, so Level_Z 1 puts Bg1 at 88 and Bg5 at
        // 2136; all of them take Bg1's y and z.
        Bg1.localPosition = new Vector3(88f + -512 * (Level_Z - 1), Bg1.localPosition.y, Bg1.localPosition.z);
        Bg2.transform.localPosition = new Vector3(600f + -512 * (Level_Z - 1), Bg1.localPosition.y, Bg1.localPosition.z);
        Bg3.transform.localPosition = new Vector3(1112f + -512 * (Level_Z - 1), Bg1.localPosition.y, Bg1.localPosition.z);
        Bg4.transform.localPosition = new Vector3(1624f + -512 * (Level_Z - 1), Bg1.localPosition.y, Bg1.localPosition.z);
        Bg5.transform.localPosition = new Vector3(2136f + -512 * (Level_Z - 1), Bg1.localPosition.y, Bg1.localPosition.z);
    }
    // Update is called once per frame
    void Update()
    {
        // This reapplies Awake's arrow thresholds every frame, because the panels move while
        // easing.
        if (Bg1.localPosition.x > 78f)
        {
            le.SetActive(false);
        }
        else
        {
            le.SetActive(true); ;
        }
        if (Bg1.localPosition.x < -1512f)
        {
            ri.SetActive(false);
        }
        else
        {
            ri.SetActive(true);
        }
        // suo is shown at (91, -75) only while Bg1 is left of XS, that is when the viewed page
        // lies past the progress page; otherwise it is parked offscreen at (1000, 1000).
        if (Bg1.localPosition.x < XS)
        {
            suo.transform.localPosition = new Vector3(91, -75, 0);
        }
        else
        {
            suo.transform.localPosition = new Vector3(1000, 1000, 0);
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Presses and releases are ignored while SD or dialogueUI is showing.
            if (!SD.activeSelf && !dialogueUI.activeSelf)
            {
                if (btnPT.enabled || btnKN)
                {
                    Startpos = Input.mousePosition;
                }
            }


        }
        if (Input.GetMouseButtonUp(0))
        {
            if (!SD.activeSelf && !dialogueUI.activeSelf)
            {
                if (btnPT.enabled || btnKN)
                {
                    Endpos = Input.mousePosition;
                    juli = Endpos.x - Startpos.x;
                }
            }


        }
        // A release more than 100 px to the right turns to the previous page, but only if the
        // press began inside a lower-left region scaled from an 800x480 reference. On a 1600x960
        // screen that means press x below 1000 and y below 720. Endpos.x != 0 ignores the case
        // where no release has been recorded yet.
        if (juli > 100f && Endpos.x != 0 && Startpos.x < Screen.width / 800f * 500f && Startpos.y < (Screen.height) / 480f * 360)
        {
            Right();
        }
        if (juli < -100f && Endpos.x != 0 && Startpos.x < Screen.width / 800f * 500f && Startpos.y < (Screen.height) / 480f * 360)
        {
            Left();
        }
        juli = 0;

        // Each frame moves every panel by deltaTime*8 of its remaining distance, about 13% per
        // frame at 60 fps, so the motion slows as it nears the target.
        if (left)
        {
            Bg1.localPosition = Vector3.Lerp(Bg1.localPosition, new Vector3(-GKL * 512 + 88, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg2.transform.localPosition = Vector3.Lerp(Bg2.transform.localPosition, new Vector3(-GKL * 512 + 600, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg3.transform.localPosition = Vector3.Lerp(Bg3.transform.localPosition, new Vector3(-GKL * 512 + 1112, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg4.transform.localPosition = Vector3.Lerp(Bg4.transform.localPosition, new Vector3(-GKL * 512 + 1624, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg5.transform.localPosition = Vector3.Lerp(Bg5.transform.localPosition, new Vector3(-GKL * 512 + 2136, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);

        }
        // Stops the leftward easing once Bg1 reaches or passes page GKL's position.
        if (Bg1.localPosition.x <= -GKL * 512 + 88)
        {
            left = false;
        }
        if (right)
        {
            Bg1.localPosition = Vector3.Lerp(Bg1.localPosition, new Vector3(-GKL * 512 + 88, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg2.transform.localPosition = Vector3.Lerp(Bg2.transform.localPosition, new Vector3(-GKL * 512 + 600, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg3.transform.localPosition = Vector3.Lerp(Bg3.transform.localPosition, new Vector3(-GKL * 512 + 1112, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg4.transform.localPosition = Vector3.Lerp(Bg4.transform.localPosition, new Vector3(-GKL * 512 + 1624, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
            Bg5.transform.localPosition = Vector3.Lerp(Bg5.transform.localPosition, new Vector3(-GKL * 512 + 2136, Bg1.localPosition.y, Bg1.localPosition.z), Time.deltaTime * 8);
        }
        if (Bg1.localPosition.x >= GKL * 512 + 88)
        {
            right = false;
        }

       
        // Left, Right, ONPT and ONKN disable both buttons. After 0.3 s only the button not
        // currently selected is re-enabled, judged by btnPT's sprite, so the chosen difficulty
        // cannot be clicked again.
        if (!btnPT.enabled && !btnKN.enabled)
        {
            time += Time.deltaTime;
            if (time > 0.3f)
            {
                if (btnPT.normalSprite == "普通1")
                {
                    btnKN.enabled = true;
                }
                else if (btnPT.normalSprite == "普通0")
                {
                    btnPT.enabled = true ;
                }
                time = 0;
            }
        }
        // The codes are set elsewhere in SaveLoad; each case resets interfaceJump to 0 so it runs
        // exactly once.
        switch (SaveLoad.interfaceJump)
        {
            case 1:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                break;
            //进行下一关
            case 2:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                // When Level_G is the last stage of pages 1 to 4 and progress is elsewhere, the
                // page advances along with the stage.
                if ((Level_G == 6 && SaveLoad.Levels_NowGKStart != 6) || (Level_G == 12 && SaveLoad.Levels_NowGKStart != 12) || (Level_G == 18 && SaveLoad.Levels_NowGKStart != 18) || (Level_G == 24 && SaveLoad.Levels_NowGKStart != 24))
                {
                    Level_Z++;
                }
                // Level_G steps forward one stage, and only while it trails progress and is below
                // 30.
                if (SaveLoad.Levels_NowGKStart > Level_G && Level_G < 30)
                {
                    Level_G++;
                }
                ButtonMain._instance.StartGame();
                break;
            //扫荡
            case 3:
                TopBar._instance.OnEnergy(0);
                // isSweep is raised before the gift panel opens under ButtonMain at (0, 34, 0).
                isSweep = true;
                SaveLoad.interfaceJump = 0;
                TopBar._instance.OnShowGift(ButtonMain._instance.gameObject, new Vector3(0, 34, 0));
                break;
            //武器1挑战
            case 4:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                WeaponUI.lastChallengeNum = 1;
                ButtonMain._instance.StartGame();
                break;
            //武器2挑战
            case 5:
                TopBar._instance.OnEnergy(0);
                SaveLoad.interfaceJump = 0;
                WeaponUI.lastChallengeNum = 2;
                ButtonMain._instance.StartGame();
                break;
        }
    }



    //失败界面逻辑，是否要显示礼包
    public void FailPush()
    {
        if (SaveLoad.weapon[3, 7] == 0 && SaveLoad.haveAssaultMaxID < 4) // 有武器未解锁任务ID=4时，显示礼包
        {
            GiftPrompt.giftNum = 1;
            ButtonMain._instance.giftPrompt.SetActive(true);
        }
        else if (SaveLoad.weapon[4, 7] == 0 && SaveLoad.haveAssaultMaxID < 5) // 有武器未解锁任务ID=5时，显示礼包
        {
            GiftPrompt.giftNum = 2;
            ButtonMain._instance.giftPrompt.SetActive(true);
        }
        else if (SaveLoad.weapon[5, 7] == 0 && SaveLoad.haveAssaultMaxID < 6) // 有武器未解锁任务ID=6时，显示礼包
        {
            GiftPrompt.giftNum = 3;
            ButtonMain._instance.giftPrompt.SetActive(true);
        }
        else if (SaveLoad.haveAssaultMaxID >= 6)
        {
            // Once haveAssaultMaxID reaches 6, the diamond popup opens when isShow30 is false.
            // When it is true, nothing opens while slot 6 is still zero and the ID is below 7, and
            // the popup opens only once the ID reaches 7.
            if (!SaveLoad.isShow30)
            {
                //钻石弹窗
                ButtonMain._instance.diamondPopup.SetActive(true);
            }
            else
            {
                if (SaveLoad.weapon[6, 7] == 0 && SaveLoad.haveAssaultMaxID < 7)
                {
                    return;
                }
                else if (SaveLoad.haveAssaultMaxID >= 7)
                {
                    //钻石弹窗
                    ButtonMain._instance.diamondPopup.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Advances to the next page (the panels ease toward more negative x), which a leftward swipe
    /// triggers. Both difficulty buttons stay disabled until Update re-enables one after 0.3 s.
    /// </summary>
    public void Left()
    {
        left = true;
        right = false;
        btnPT.enabled = false;
        btnKN.enabled = false;
        // The page index stops at 4, the fifth panel, and the highlight moves 40 units per page.
        if (GKL < 4)
        {
            liang.transform.localPosition = new Vector3(liang.transform.localPosition.x + 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
            GKL += 1;
            GkManger._instance.BoxShow();
        }
        // Reselects the stage stored for the new page as a global index, e.g. page 2 with idw 3
        // gives 3 + 12 = 15.
        if (idw[GKL] != -1)
        {
            GkManger._instance.OnZH(idw[GKL] + GKL * 6);
        }



    }
    /// <summary>
    /// Mirror of Left: goes back one page, stops at page 0 and moves the highlight 40 units to the
    /// left.
    /// </summary>
    public void Right()
    {
        left = false;
        right = true;
        btnPT.enabled = false;
        btnKN.enabled = false;
        if (GKL > 0)
        {
            liang.transform.localPosition = new Vector3(liang.transform.localPosition.x - 40, liang.transform.localPosition.y, liang.transform.localPosition.z);
            GKL -= 1;
            GkManger._instance.BoxShow();
        }
        if (idw[GKL] != -1)
        {
            GkManger._instance.OnZH(idw[GKL] + GKL * 6);
        }

    }

    void OnEnd()
    {
        ADTSManger.TsType = 3;
        // Loads the ADTS prefab from Resources and adds it under the grandparent, using TsType to
        // pick the prompt.
        NGUITools.AddChild(transform.parent.parent.gameObject, Resources.Load("ADTS") as GameObject);
    }
    public void Starkai()
    {
        // In TSGK mode, stages 25 to 29 use counters TSGKNumber[0] to [4]; a count of zero or less
        // shows the prompt and stops.
        if (SaveLoad.TSGK)
        {
            if (Level_G == 25 && SaveLoad.TSGKNumber[0] <= 0)
            {
                OnEnd();
                return;
            }
            else if (Level_G == 26 && SaveLoad.TSGKNumber[1] <= 0)
            {
                OnEnd();
                return;
            }
            else if (Level_G == 27 && SaveLoad.TSGKNumber[2] <= 0)
            {
                OnEnd();
                return;
            }
            else if (Level_G == 28 && SaveLoad.TSGKNumber[3] <= 0)
            {
                OnEnd();
                return;
            }
            else if (Level_G == 29 && SaveLoad.TSGKNumber[4] <= 0)
            {
                OnEnd();
                return;
            }
        }
        // Stages above 60 use TSXDNumber[Level_G - 61], so stage 61 reads index 0.
        if (Level_G > 60 && SaveLoad.TSXDNumber[Level_G - 61] <= 0)
        {
            OnEnd();
            return;
        }
        // The start request goes to the grandparent, with btnAudio[0], only while Bg1 is right of
        // XS; otherwise only btnAudio[1] plays.
        if (Bg1.localPosition.x > XS)
        {
            GkManger._instance.IsBtn();
            transform.parent.parent.SendMessage("StarKai");
            start.audioClip = SoundUI._instance.btnAudio[0];
            start.Play();
        }
        else
        {
            start.audioClip = SoundUI._instance.btnAudio[1];
            start.Play();
        }
    }
    public void Starfan()
    {
        transform.parent.gameObject.SetActive(true);
    }
    public void SDkai()
    {
        // Outside TSGK mode, the sweep request follows the same XS check as Starkai; in TSGK mode
        // the ADTS prompt opens with TsType 4 instead.
        if (!SaveLoad.TSGK)
        {
            if (Bg1.localPosition.x > XS)
            {
                transform.parent.parent.SendMessage("SDKai");
                sd.audioClip = SoundUI._instance.btnAudio[0];
                sd.Play();
            }
            else
            {
                sd.audioClip = SoundUI._instance.btnAudio[1];
                sd.Play();
            }
        }
        else
        {
            ADTSManger.TsType = 4;
            NGUITools.AddChild(transform.parent.parent.gameObject, Resources.Load("ADTS") as GameObject);
        }
    }
    void OnGUI()
    {
    }

    void ONPT()
    {
        btnPT.enabled = false;
        btnKN.enabled = false;
        btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通1";
        btnPT.normalSprite = "普通1";
        btnKN.gameObject.GetComponent<UISprite>().spriteName = "困难0";
        btnKN.normalSprite = "困难0";

        // The difficulty is saved first so OnD reads the normal-mode progress field.
        SaveLoad.isDifficulty = false;


        // Clearing sK2 and resetting Level_G and Level_Z to 1 makes OnD take its progress branch
        // (progress of at least 1 satisfies >= Level_G) and jump to the furthest page. Every stage
        // button is then redrawn.
        GkManger.sK2 = false;
        Level_G = 1;
        Level_Z = 1;
        OnD();
        foreach (var item in GkManger._instance.invGkBList)
        {
            item.Show();
        }
        GkManger._instance.UpdateShow();

    }

    void ONKN()
    {
        btnPT.enabled = false;
        btnKN.enabled = false;
        btnPT.gameObject.GetComponent<UISprite>().spriteName = "普通0";
        btnPT.normalSprite = "普通0";
        btnKN.gameObject.GetComponent<UISprite>().spriteName = "困难1";
        btnKN.normalSprite = "困难1";

        // Same sequence as ONPT, but selects the hard-mode progress field Levels_NowGKStart1.
        SaveLoad.isDifficulty = true;

        GkManger.sK2 = false;
        Level_G = 1;
        Level_Z = 1;
        OnD();
        foreach (var item in GkManger._instance.invGkBList)
        {
            item.Show();
        }
        GkManger._instance.UpdateShow();
    
    
    }
}
