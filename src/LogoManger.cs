/*
 * Drives the title panel: the intro movie, the about and more buttons, a hidden reset trigger, the
 * start button's routing and quitting with the back key. Awake plays the logo movie unless KAI is
 * set, finds child objects by path and registers NGUI click handlers by method name. KAI and
 * isMain are static, so they outlive a scene reload. After StartButton sets them, OnEnable and
 * Start send the player past this panel to the main, level, boss or PK panel. Update polls
 * SaveLoad.OperatorID until it is known, and UpdateShow recomputes daily streak and sign-in state
 * from the stored month and day.
 */
using UnityEngine;
using System;
using System.Collections;

public class LogoManger : MonoBehaviour
{
    public static LogoManger _instance = null;

    public GameObject MainInf, CreateRole, Levels, BossUI;

    public GameObject PKUI;

    private GameObject about;

    private GameObject oldPlayer;

    private UIButton btnAbout;

    private UIButton btnMore;

    private UIButton btnClose;

    private UIButton btnOldClose;

    /// <summary> 淡入淡出 </summary>
    private TweenAlpha clo;

    /// <summary>
    /// Back-key state: 0 means no press is pending; any other value means one press happened within
    /// the last two seconds.
    /// </summary>
    private int ti = 0;

    private GameObject about1;

    private GameObject about2;

    /// <summary>
    /// Set by StartButton. While true, the logo movie is skipped and Start may redirect straight to
    /// another panel.
    /// </summary>
    public static bool KAI;

    /// <summary>
    /// Set before a scene load so the next OnEnable hides this panel and opens MainInf, after which
    /// it is cleared.
    /// </summary>
    public static bool isMain = false;

    /// <summary>
    /// Counts StartButton presses.
    /// </summary>
    public static int firstGift = 0;

    /// <summary> 计时器 </summary>
    private float _RunningTimer = 0f;

    /// <summary> 是否接收 </summary>
    private bool _IsRecived = false;

    public static int soundNum;

    /// <summary>
    /// Lets the first Update run the operator check regardless of the timer.
    /// </summary>
    private bool isUpdateSMS  = true;

    /// <summary>
    /// Counts reset-button clicks toward 30.
    /// </summary>
    private int ResetTheArchiveNum = 0;

    private UIButton ResetTheArchiveButton;

    void Awake()
    {
        _instance = this;
        if (!KAI)
        {
            // Plays only while KAI is false, that is, before StartButton has set it.
            Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
        }
        clo = transform.Find("Panel/close").GetComponent<TweenAlpha>();
        about = transform.Find("about").gameObject;
        oldPlayer = transform.Find("oldPlayer").gameObject;
        about1 = transform.Find("about/Sprite/about1").gameObject;
        about2 = transform.Find("about/Sprite/about2").gameObject;

        btnAbout = transform.Find("Panel/about").GetComponent<UIButton>();
        btnMore = transform.Find("Panel/more").GetComponent<UIButton>();
        btnClose = transform.Find("about/Sprite/close").GetComponent<UIButton>();
        btnOldClose = transform.Find("oldPlayer/Sprite/close").GetComponent<UIButton>();
        // Handlers are bound by method name. Renaming OnAbout, OnMore, OnClose, OnOldClose or
        // OnResetTheArchiveClick unbinds the matching button.
        btnAbout.onClick.Add(new EventDelegate(this, "OnAbout"));
        btnMore.onClick.Add(new EventDelegate(this, "OnMore"));
        btnClose.onClick.Add(new EventDelegate(this, "OnClose"));
        btnOldClose.onClick.Add(new EventDelegate(this, "OnOldClose"));


        ResetTheArchiveButton = transform.Find("Panel/ResetTheArchive").GetComponent<UIButton>();
        ResetTheArchiveButton.onClick.Add(new EventDelegate(this, "OnResetTheArchiveClick"));
    }

    private void OnResetTheArchiveClick()
    {
        ResetTheArchiveNum += 1;
        // Every 30th click adds the ResetTheArchive prefab as a child and restarts the count, so
        // another 30 clicks are needed for the next one.
        if (ResetTheArchiveNum >= 30)
        {
            ResetTheArchiveNum = 0;
            NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>("ResetTheArchive"));
        }
    }

    void OnEnable()
    {
        // Awake runs before OnEnable, so the button and label references used by BtnShow are
        // already assigned.
        BtnShow();
        if (isMain)
        {
            this.gameObject.SetActive(false);
            MainInf.SetActive(true);
            isMain = false;
        }
    }

    void Start()
    {
        // Redirects only after KAI is set. PK takes precedence over boss, and the level list needs
        // guide above -1 with neither boss nor PK flagged.
        if (KAI && !SaveLoad.isBoss && SaveLoad.guide > -1 && !SaveLoad.isPK)
        {
            this.gameObject.SetActive(false);
            Levels.SetActive(true);
        }
        else if (KAI && SaveLoad.isBoss && !SaveLoad.isPK)
        {
            this.gameObject.SetActive(false);
            BossUI.SetActive(true);
        }
        else if (KAI && SaveLoad.isPK)
        {
            this.gameObject.SetActive(false);
            PKUI.SetActive(true);
        }
        // If sex is set and any role slot after the first holds 2, sex becomes 2. With role {1,
        // 2}, slot 1 matches and sex turns 2.
        if (SaveLoad.sex > 0)
        {
            for (int i = 0; i < SaveLoad.role.Length; i++)
            {
                if (SaveLoad.role[i] == 2 && i > 0)
                {
                    SaveLoad.sex = 2;
                }
            }
        }
        // Starts the poll timer that Update compares against.
        _RunningTimer = Time.time;
    }

    void Update()
    {
        if (!_IsRecived)
        {
            // isUpdateSMS lets the first frame in. Each pass then resets _RunningTimer, so the gap
            // stays about one frame and the check repeats every frame until OperatorID leaves -1.
            if (Time.time - _RunningTimer < 20 || isUpdateSMS)
            {
                // Operator 0 gives SureNumber 1, operators 1 and 3 give 0, and any other value
                // leaves it unchanged.
                switch (SaveLoad.OperatorID)
                {

                    case 0:
                        SaveLoad.SureNumber = 1;
                        break;
                    case 1:
                        SaveLoad.SureNumber = 0;
                        break;
                    case 3:
						SaveLoad.SureNumber = 0;
                        break;
                }
                BtnShow();
                isUpdateSMS = false;
                _RunningTimer = Time.time;

                if (SaveLoad.OperatorID != -1)
                {
                    _IsRecived = true;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // When isSMS is 2, the back key does nothing here.
            if (SaveLoad.isSMS == 2)
            { }
            else if (ti == 0)
            {
                // First press fades in the close hint and opens a two-second window. WaitAndPrint
                // reverses the fade and clears ti when the window ends, and a second press before
                // then reaches Application.Quit.
                ti = 2;
                clo.PlayForward();
                StartCoroutine(WaitAndPrint(2.0f));
            }
            else
            {
                Application.Quit();
            }
        }
    }

    void BtnShow()
    {
        // Only operator 1 shows the about and more buttons. about1 carries the long text, and
        // isSniper picks which game title both labels use.
        if (SaveLoad.OperatorID == 1)
        {
            btnAbout.gameObject.SetActive(true);
            btnMore.gameObject.SetActive(true);
            about1.SetActive(true);
            about2.SetActive(false);
            if (VersionMark.instance.isSniper)
            {
                about1.GetComponent<UILabel>().text = "游戏名称：天天狙击3D\n游戏类型：飞行射击\n免责声明：\n本游戏版权归示例游戏工作室所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，炫彩互动（中国电信）对此不承担任何法律责任。";
                about2.GetComponent<UILabel>().text = "游戏名称：天天狙击3D\n游戏类型：飞行射击";
            }
            else
            {
                about1.GetComponent<UILabel>().text = "游戏名称：超神突击\n游戏类型：飞行射击\n免责声明：\n本游戏版权归示例游戏工作室所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，炫彩互动（中国电信）对此不承担任何法律责任。";
                about2.GetComponent<UILabel>().text = "游戏名称：超神突击\n游戏类型：飞行射击";
            }
        }
        else
        {
            btnAbout.gameObject.SetActive(false);
            btnMore.gameObject.SetActive(false);
        }
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
         clo.PlayReverse();
         ti = 0;

    }

    public void StartButton()
    {
        // With the operator known and isSMS at 2, the Android activity's AndroidUnity method is
        // called with 0, then SureNumber is set as in Update.
        if (SaveLoad.OperatorID != -1)
        {
            if (SaveLoad.isSMS == 2)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("AndroidUnity", 0);
            }
            switch (SaveLoad.OperatorID)
            {
                case 0:
                    SaveLoad.SureNumber = 1;
                    break;
                case 1:
                    SaveLoad.SureNumber = 0;
                    break;
                case 3:
					SaveLoad.SureNumber = 0;
                    break;
            }
        }
        firstGift++;
        // First-time path, taken when guide is -2 and a Sex preference is saved. Guide moves to
        // -1, and KAI and isMain are set so the reloaded title screen goes straight to MainInf.
        // The map scene named from ButtonClick.Level_Z then loads with map 0, wave 1.
        if (SaveLoad.guide == -2 && PlayerPrefs.GetInt("Sex") != 0)
        {
            GameUtils.DCLevels_begin("72-A");
            SaveLoad.guide++;
            KAI = true;
            isMain = true;
            LoadScreen ls = transform.root.GetComponent<LoadScreen>();
            GameConst.FromUI = true;
            // Only sex 1 counts as male.
            GameConst.playerIsMale = SaveLoad.sex ==1?true:false;
            GameConst.showMapIndex = 0;
            GameConst.showWaveIndex = 1;
            ls.ScreenName = "map" + ButtonClick.Level_Z;
            ls.LoadGameScreen();
            TopBar._instance.OnConv(gameObject, MainInf);
        }
        else if (!SaveLoad.isSelectRole && PlayerPrefs.GetInt("Sex") == 0)
        {
            // If no role is chosen and no Sex preference is saved, role creation opens instead.
            this.gameObject.SetActive(false);
            CreateRole.SetActive(true);
            TopBar._instance.OnConv(gameObject, MainInf);
        }
        else
        {
            // Otherwise the main panel opens, with MainButtonClick.kaishising flagged first.
            MainButtonClick.kaishising = true;
            this.gameObject.SetActive(false);
            MainInf.SetActive(true);
            TopBar._instance.OnConv(gameObject, MainInf);
        }
    }

    public void OldPlayerShow()
    {
        oldPlayer.SetActive(true);
        // Guide 26 is saved immediately so it persists.
        SaveLoad.guide = 26;
        SaveLoad._instance.SaveGuide();
    }

    /// <summary>
    /// Not called inside this class; it runs when invoked by name. For the streak, a stored day
    /// exactly one before today in the same month adds 1 to lxqd, capped at 5, and pulls NowLX down
    /// to 4 if it reached 5, so lxqd 5 on day 10 stays 5 on day 11. Any other day, or a different
    /// month, resets lxqd to 1 and NowLX to 0, while the same day leaves both unchanged.
    /// </summary>
    void UpdateShow()
    {
        print(11111);
        if (DateTime.Now.Month == SaveLoad.month )
        {
            if (DateTime.Now.Day - SaveLoad.day == 1)
            {
                SaveLoad.lxqd += 1;
                if (SaveLoad.lxqd > 5)
                {
                    SaveLoad.lxqd = 5;
                }
                if (SaveLoad.NowLX >= 5)
                {
                    SaveLoad.NowLX = 4;
                }
            }
            else if (DateTime.Now.Day != SaveLoad.day)
            {
                SaveLoad.lxqd = 1;
                SaveLoad.NowLX = 0;
            }
        }
        else
        {
            SaveLoad.lxqd = 1;
            SaveLoad.NowLX = 0;
        }
        SaveLoad._instance.SaveLxQd();
        SaveLoad._instance.SaveNowLX();

        // On the same day, qian follows whether YQ is non-zero. On a new day YQ, YLQVIP and qian
        // reset, and a new month also clears NowSign.
        if (DateTime.Now.Month == SaveLoad.month)
        {
            if (DateTime.Now.Day - SaveLoad.day == 0)
            {
                if (SaveLoad.YQ == 0)
                { MrqdManger.qian = false; }
                else
                { MrqdManger.qian = true; }
            }
            else
            {
                SaveLoad.YLQVIP = 0;
                MrqdManger.qian = false;
                SaveLoad.YQ = 0;
                SaveLoad._instance.SaveYQ();
            }
        }
        else
        {
            SaveLoad.YLQVIP = 0;
            MrqdManger.qian = false;
            SaveLoad.YQ = 0;
            SaveLoad.NowSign = 0;
            SaveLoad._instance.SaveNowSign(0);
            SaveLoad._instance.SaveYQ();
        }
        // Daily tasks are regenerated whenever the stored date differs from today. This method
        // does not update the stored month or day.
        if (SaveLoad.month != DateTime.Now.Month || SaveLoad.day != DateTime.Now.Day)
        {
            SaveLoad._instance.DayTask();
            SaveLoad._instance.GetTask();
        }
    }

    private void OnAbout()
    {
        about.SetActive(true);
    }

    private void OnMore()
    {
		// Calls the activity's MoreGame method through the Unity player class, so it works only on
		// an Android build.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("MoreGame", 0);
    }

    private void OnClose()
    {
        about.SetActive(false);
    }

    private void OnOldClose()
    {
        oldPlayer.SetActive(false);
    }
}
