/*
 * Drives the VIP screen. It loads per-tier top-up thresholds and bonuses from the VIPBonus JSON
 * resource into a table, and builds one set of rebate rows per tier in a scrolling grid. It then
 * shows progress from the player's total top-up toward the next tier. BarShow compares the top-up
 * left after earlier tiers' thresholds with the next threshold; when that threshold is reached, it
 * schedules VIPUP, which raises the saved tier, grants energy, saves and lets BarShow run again
 * for further tiers. The arrows page through tiers through the shared vip field, which the labels,
 * grid position and arrow visibility all read.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;    //读取json文件

public class VipManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach this screen
    /// without a lookup.
    /// </summary>
    public static VipManager _instance;
    // Vip
    private UIButton btnTopUp;//充值

    private UISlider bar;//进度条
    private UIButton btnLeft; //左按钮 
    private UIButton btnRight;//右按钮 
    private UIButton btnBuy;//购买
    private UISprite nowVipSprite;//当前VIP
    private UISprite nextVipBgSprite;//下一个VIP的背景
    private UISprite nextVipSprite;//下一个VIP
    private UISprite vipBgSprite;//VIP的背景

    private UISprite vipSprite;//VIP
    private UILabel topUpInfo;//距离VIP*还需充值


    private UILabel topUpNum;
    private UILabel vipInfo;// vip信息标签
    private UILabel viptjNum;
    private UILabel vipjNum;
    private UILabel viphpNum;

    /// <summary>
    /// Kept between 1 and 5 by OnEnable, VIPUP and the arrow visibility; the grid page sits at x =
    /// -(vip - 1) * 400, so vip 3 puts the grid at -800.
    /// </summary>
    private int vip;//现在选择的VIP
    private UIGrid grid;
    public GameObject EachInfo;
    /// <summary>
    /// True while a level-up is scheduled; BarShow does nothing until WaitAndPrint clears it, so a
    /// full bar starts only one WaitAndPrint.
    /// </summary>
    private bool stk;
    /// <summary>
    /// Set true in Start so the first VipShow fills the privilege panel at once; VipShow then
    /// clears it, so later calls fade through WaitVipShow.
    /// </summary>
    private bool vipUP;
    private GameObject gift;
    /// <summary>
    /// Counts gift purchases on this instance; its parity picks the gift, weapon id 5 when even and
    /// id 13 when odd.
    /// </summary>
    private int giftNum;
    private UILabel topUpNumRight;

    /// <summary>
    /// Row is the tier number from the JSON. Column 0 is that tier's own top-up threshold, which is
    /// multiplied by 10 wherever progress is computed. Columns 1 to 3 hold the assault, sniper and
    /// hp bonuses, and columns 4 to 9 hold the six rebates named in add, in the same order.
    /// </summary>
    private int[,] vipbounds = new int[7, 10];
    /// <summary>
    /// Labels for columns 4 to 9 of vipbounds, read as add[i] against vipbounds[tier, i + 4].
    /// </summary>
    private string[] add = { "体力上限", "每日返利金币", "每日返利扫荡券", "每日返利手雷", "每日返利医疗包", "每日返利火力压制" };
    private TweenAlpha vipTween;
    private void Awake()
    {
        _instance = this;
        grid = transform.Find("Right/PrivilegeScroll/Grid").GetComponent<UIGrid>();
        topUpNumRight = transform.Find("Right/Privilege/TopUpNum").GetComponent<UILabel>();

        viptjNum = transform.Find("Right/Privilege/TJNum").GetComponent<UILabel>();
        vipjNum = transform.Find("Right/Privilege/JNum").GetComponent<UILabel>();
        viphpNum = transform.Find("Right/Privilege/HPNum").GetComponent<UILabel>();
        btnTopUp = transform.Find("Left/TopUpBG/TopUp").GetComponent<UIButton>();
        btnLeft = transform.Find("Right/BtnLeft").GetComponent<UIButton>();
        btnRight = transform.Find("Right/BtnRight").GetComponent<UIButton>();
        btnBuy = transform.Find("Right/Buy").GetComponent<UIButton>();

        nowVipSprite = transform.Find("Left/BG/Vip/Num").GetComponent<UISprite>();
        nextVipBgSprite = transform.Find("Left/TopUpBG/Vip").GetComponent<UISprite>();
        nextVipSprite = transform.Find("Left/TopUpBG/Vip/Num").GetComponent<UISprite>();
        vipBgSprite = transform.Find("Right/Privilege/Vip").GetComponent<UISprite>();
        vipSprite = transform.Find("Right/Privilege/Vip/Num").GetComponent<UISprite>();

        topUpInfo = transform.Find("Left/TopUpBG/TopUpInfo").GetComponent<UILabel>();
        topUpNum = transform.Find("Left/TopUpBG/TopUpNum").GetComponent<UILabel>();
        vipInfo = transform.Find("Left/TopUpBG/VipInfo").GetComponent<UILabel>();
        vipTween = transform.Find("Right/Privilege").GetComponent<TweenAlpha>();

        gift = transform.Find("Right/gift").gameObject;
        // NGUI EventDelegate binds by method name, so renaming a handler below silently breaks its
        // click instead of failing to compile.
        EventDelegate TopUp = new EventDelegate(this, "OnTopUpClick");
        btnTopUp.onClick.Add(TopUp);
        EventDelegate LeftClick = new EventDelegate(this, "OnLeftClick");
        btnLeft.onClick.Add(LeftClick);
        EventDelegate RightClick = new EventDelegate(this, "OnRightClick");
        btnRight.onClick.Add(RightClick);
        EventDelegate BuyClick = new EventDelegate(this, "OnBuyClick");
        btnBuy.onClick.Add(BuyClick);
        // Runs after grid is found, because it adds children to it.
        ReandJson();


        bar = transform.Find("Left/BarBG").GetComponent<UISlider>();

        // Starts the selection on the tier after the saved one, so a player at tier 2 first sees
        // tier 3.
        vip = SaveLoad.vipNum + 1;


    }
    private void OnEnable()
    {


        // At saved tier 5, Awake leaves vip at 6, so it is clamped to 5 here before the grid page
        // is placed.
        if (vip < 5)
        {
            grid.gameObject.transform.localPosition=new Vector3(-(vip - 1) * 400, 51.05f, 0);
        }
        else 
        {
            vip = 5;
            grid.gameObject.transform.localPosition= new Vector3(-(5 - 1) * 400, 51.05f, 0);
        }


        BarShow();

        // Buying needs at least tier 1.
        if (SaveLoad.vipNum == 0)
        {
            btnBuy.isEnabled = false;
        }
        else
        {
            btnBuy.isEnabled = true;
        }
        // One-time VIP reward: the first five GetTS counts are cleared, weapon 10 goes into slot 0
        // for the popup, and isGetVipAward is saved as 1 so this block never repeats.
        if (SaveLoad.vipNum > 0 && SaveLoad.isGetVipAward == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                GetTS.num[i] = 0;
            }
            GetTS.type[0] = "10";
            GetTS.num[0] = 1;
            // The popup only shows it while TopBar exists: the weapon is given here.
            if (SaveLoad.weapon[9, 7] == 0)
            {
                // Weapon ids index the save array at id - 1, so id 10 is checked at row 9;
                // OnBuyClick uses the same convention.
                SaveLoad.SaveWeapon(10, 7, 1);
                WeaponData.haveWeaponList.Add(10);
            }
            TopBar._instance.TS.SetActive(true);
            SaveLoad.isGetVipAward = 1;
            SaveLoad._instance.SaveIsGetVipAward();
        }

    }
    void Start()
    {
        vipUP = true;
        VipShow();
        // Reads the badge that VipShow just set through PrivilegeShow to hide an arrow at either
        // end.
        if (vipSprite.spriteName == "img_vip_1")
        {
            btnLeft.gameObject.SetActive(false);
        }
        if (vipSprite.spriteName == "img_vip_5")
        {
            btnRight.gameObject.SetActive(false);
        }
    }

    //读取vip文件
    private void ReandJson()
    {
        // Each JSON row fills one tier's row of vipbounds and appends six EachInfo children to the
        // grid, so the grid holds six children per tier in file order.
        string _value1 = Resources.Load("VIPBonus").ToString();
        //根据SimpleJSON的方法解析JSON
        JSONNode all = JSON.Parse(_value1);
        JSONArray list = all.AsArray;


        //将JSON数组解析到数组中
        foreach (JSONNode row in list)
        {
            vipbounds[row["VIP"].AsInt, 0] = row["topUp"].AsInt;

            vipbounds[row["VIP"].AsInt, 1] = row["assaultAdd"].AsInt;
            vipbounds[row["VIP"].AsInt, 2] = row["sniperAdd"].AsInt;
            vipbounds[row["VIP"].AsInt, 3] = row["hpAdd"].AsInt;
            vipbounds[row["VIP"].AsInt, 4] = row["energyAdd"].AsInt;
            vipbounds[row["VIP"].AsInt, 5] = row["gold"].AsInt;
             vipbounds[row["VIP"].AsInt, 6] = row["sweep"].AsInt;
            vipbounds[row["VIP"].AsInt, 7] = row["grenades"].AsInt;
            vipbounds[row["VIP"].AsInt, 8] = row["medikit"].AsInt;
            vipbounds[row["VIP"].AsInt, 9] = row["fire"].AsInt;

            GameObject eachinfo = null;
            for (int i = 0; i < 6; i++)
            {
                eachinfo = NGUITools.AddChild(grid.gameObject, EachInfo);
                // A zero rebate still gets a child, with its parts hidden, so every tier keeps
                // exactly six children.
                if (vipbounds[row["VIP"].AsInt, i + 4] != 0)
                {
                    // [00ff00] is an NGUI colour tag, so a gold rebate of 50 shows the label
                    // followed by a green "+50".
                    eachinfo.transform.Find("Label").GetComponent<UILabel>().text = add[i] + "  [00ff00]+" + vipbounds[row["VIP"].AsInt, i + 4];

                }
                else
                {
                    eachinfo.transform.Find("Label").gameObject.SetActive(false);
                    eachinfo.transform.Find("Icon").gameObject.SetActive(false);
                    eachinfo.transform.Find("Sprite").gameObject.SetActive(false);
                }
            }

        }
    }
    private void LabelShow()
    {
        // Reads the selected tier from the vip field, not from PrivilegeShow's argument.
        topUpNumRight.text = "" + vipbounds[vip, 0];
        viptjNum.text = "+" + vipbounds[vip, 1];
        vipjNum.text = "+" + vipbounds[vip, 2];
        viphpNum.text = "+" + vipbounds[vip, 3];

    }
    void Update()
    {
        // Only ever enables: once vipNum passes 0 during play, for example after VIPUP, Buy turns
        // on without waiting for OnEnable.
        if (SaveLoad.vipNum > 0)
        {
            btnBuy.isEnabled = true;
        }
    }
    private void VipShow()
    {

        nowVipSprite.spriteName = "img_vip_" + SaveLoad.vipNum;
        // Tiers 1 and 2 use background v1, tiers 3 and 4 use v2, and anything higher uses v3;
        // PrivilegeShow applies the same banding.
        if (SaveLoad.vipNum + 1 == 1 || SaveLoad.vipNum + 1 == 2)
        {
            nextVipBgSprite.spriteName = "v1";
        }
        else if (SaveLoad.vipNum + 1 == 3 || SaveLoad.vipNum + 1 == 4)
        {
            nextVipBgSprite.spriteName = "v2";
        }
        else
        {
            nextVipBgSprite.spriteName = "v3";
        }

        nextVipSprite.spriteName = "img_vip_" + (SaveLoad.vipNum + 1);
        // On the first call vipUP is true and the panel updates at once; after that it fades
        // through WaitVipShow, which shows the vip field.
        if (!vipUP)
        {
            StartCoroutine(WaitVipShow());
        }
        else
        {
            PrivilegeShow(SaveLoad.vipNum + 1);
        }
        // Tier 5 has no next threshold, so the next badge stays at 5 and the labels switch to the
        // total top-up.
        if (SaveLoad.vipNum == 5)
        {
            nextVipSprite.spriteName = "img_vip_" + 5;
            if (!vipUP)
            {
                StartCoroutine(WaitVipShow());
            }
            else
            {
                PrivilegeShow(5);
            }

            topUpInfo.text = "当前充值：";
            vipInfo.text = "当前等级为：";
            topUpNum.text = "" + SaveLoad.AddDiamond;
        }
        else
        {
            // Thresholds are per-tier amounts, not running totals. With stored thresholds 10 and
            // 30, AddDiamond 150 and tier 1, y = 150 - 100 = 50, and the label shows 300 - 50 =
            // 250 still needed.
            int y = SaveLoad.AddDiamond;

            for (int i = 1; i < SaveLoad.vipNum + 1; i++)
            {
                y -= vipbounds[i, 0] * 10;
            }
            topUpNum.text = "" + (vipbounds[SaveLoad.vipNum + 1, 0] * 10 - y);
        }
        vipUP = false;
    }

    /// <summary>
    /// Sets the right panel's badge and background for tier i, then refreshes its numbers from
    /// vipbounds[vip].
    /// </summary>
    private void PrivilegeShow(int i)
    {
        vipSprite.spriteName = "img_vip_" + i;

        LabelShow();

        if (i == 1 || i == 2)
        {
            vipBgSprite.spriteName = "v1";
        }
        else if (i == 3 || i == 4)
        {
            vipBgSprite.spriteName = "v2";
        }
        else
        {
            vipBgSprite.spriteName = "v3";
        }

    }
    void OnTopUpClick()
    {
         // The static type is set before the panel is activated; OnBuyClick does the same when
         // diamonds run short.
         TopUpUI.type = 2;
        topUpUI.SetActive(true);
    }
    /// <summary>
    /// Not assigned anywhere in this class, so it must be set from outside, such as in the Unity
    /// inspector, before a top-up click.
    /// </summary>
    public GameObject topUpUI;
    public void BarShow()
    {
        if (!stk)
        {
            if (SaveLoad.vipNum != 5)
            {
                int y = SaveLoad.AddDiamond;
           
                for (int i = 1; i < SaveLoad.vipNum + 1; i++)
                {

                    // Appending "0" to the number and parsing the result multiplies it by 10,
                    // which matches the * 10 in VipShow and VipTopUp.
                    y -= int.Parse(vipbounds[i, 0] + "0");
                }
                // With a next threshold of 30 and y = 150, this gives 150 / 300 = 0.5, and the
                // label shows 150.
                bar.value = y / (float.Parse(vipbounds[SaveLoad.vipNum + 1, 0] + "0"));
                topUpNum.text=""+(float.Parse(vipbounds[SaveLoad.vipNum + 1, 0] + "0") - y);
                // A top-up that reaches the next tier runs the level-up.
                if (bar.value >= 1f)
                {
                    stk = true;
                    // The 0.5 second delay lets the full bar show before VIPUP runs.
                    StartCoroutine(WaitAndPrint(0.5f));
                }
            }
            else
            {
              
                topUpNum.text=""+SaveLoad.AddDiamond;
            }
        }
    }

    //vip经验条在上线的时候显示文字
    public void VipTopUp()
    {

        // Computes the same leftover as BarShow, but only sets the bar and refreshes the display;
        // it never triggers a level-up.
        int y = SaveLoad.AddDiamond;
      
        for (int i = 1; i < SaveLoad.vipNum + 1; i++)
        {
            y -= vipbounds[i, 0] * 10;
        }

        if (SaveLoad.vipNum == 5)
        {
            bar.value = 1;
            VipShow();

        }
        else
        {
            bar.value = y / (vipbounds[SaveLoad.vipNum + 1, 0] * 10f);
            VipShow();
        }

        // Uses vip here, so the grid snaps to the same page as the labels and arrows.
        grid.transform.localPosition = new Vector3(0 - 400 * (vip - 1), 51.05f, 0);
        if (vip == 1)
        {
            btnLeft.gameObject.SetActive(false);
        }
        else
        {
            btnLeft.gameObject.SetActive(true);
        }
        if (vip == 5)
        {
            btnRight.gameObject.SetActive(false);
        }
        else
        {
            btnRight.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Applies one level-up after the delay, then clears stk and re-runs BarShow. For example, with
    /// scaled thresholds 100 and 300 and a total top-up of 450 from tier 0, the first ratio of 4.5
    /// gives tier 1. Then 350 / 300 gives tier 2, leaving 50 toward tier 3.
    /// </summary>
    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        VIPUP();
        stk = false;
        if (SaveLoad.vipNum < 5)
        {
            bar.value = 0;
            // A top-up past the new tier's threshold too goes on to the next level-up.
            BarShow();
        }
    }
    /// <summary>
    /// Fades the privilege panel out over 0.3 seconds, swaps its contents to the selected tier,
    /// then fades it back in.
    /// </summary>
    IEnumerator WaitVipShow()
    {
        vipTween.PlayForward();
        yield return new WaitForSeconds(0.3f);
        if (vip != 5)
        {
            PrivilegeShow(vip);
        }
        else
        {
            PrivilegeShow(5); 
        }
        vipTween.PlayReverse();
    }
    /// <summary>
    //vip升级的动画
    /// </summary>
    private void VIPUP()
    {
        // Each tier gained adds 20 energy and moves the selection to the tier after the new one.
        if (SaveLoad.vipNum < 5)
        {
            SaveLoad.vipNum++;

            SaveLoad.energy += 20;
            vip = SaveLoad.vipNum + 1;
            if (VipQDManger._instance != null)
            {
                VipQDManger._instance.OnKStartClick();
            }
        }
        // Runs whether or not the increment did, holding both vipNum and vip at 5.
        if (SaveLoad.vipNum >= 5)
        {
            SaveLoad.vipNum = 5;
            vip = 5;
        }
        // Refreshes the display and top bar and saves tier and energy; the grid then slides to the
        // selected tier's page at speed 2000.
        VipShow();
        TopBar._instance.OnVip();
        SaveLoad._instance.SaveVipNum();
        SaveLoad.SaveEnergy();
        iTween.MoveTo(grid.gameObject, iTween.Hash("speed", 2000f, "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3(-(vip - 1) * 400, 51.05f, 0)));

        if (vip == 1)
        {
            btnLeft.gameObject.SetActive(false);
        }
        else
        {
            btnLeft.gameObject.SetActive(true);
        }
        if (vip == 5)
        {
            btnRight.gameObject.SetActive(false);
        }
        else
        {
            btnRight.gameObject.SetActive(true);
        }
    }

    //左按钮
    void OnLeftClick()
    {
        btnRight.gameObject.SetActive(true);
        // Left is hidden at vip 1 and right at vip 5, which keeps vip inside the range that the
        // page offset and the vipbounds rows need.
        vip--;
        iTween.MoveTo(grid.gameObject, iTween.Hash("speed", 2000f, "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3(-(vip - 1) * 400, 51.05f, 0)));
        VipShow();
        if (vip == 1)
        {
            btnLeft.gameObject.SetActive(false);
        }
    }
    //右按钮
    void OnRightClick()
    {
        btnLeft.gameObject.SetActive(true);
        vip++;
        iTween.MoveTo(grid.gameObject, iTween.Hash("speed", 2000f, "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3(-(vip - 1) * 400, 51.05f, 0)));
        VipShow();
        if (vip == 5)
        {
            btnRight.gameObject.SetActive(false);
        }
    }
    //赠送的武器
    void OnBuyClick()
    {

        // The gift costs 300 diamonds.
        if (SaveLoad.diamond >= 300)
        {
            btnBuy.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
            TopBar._instance.OnDiamond(-300);
            // giftNum % 2 * 8 + 5 gives id 5 for an even count and 13 for an odd one; the save
            // arrays index these ids at id - 1.
            WeaponData.haveWeaponList.Add(giftNum%2*8+5);

            //根据Id判断武器是否存在，存在就碎片++,不存在就就解锁武器
            if (SaveLoad.weapon[giftNum% 2 * 8 + 5 - 1, 7] == 0)
            {
                SaveLoad.SaveWeapon(giftNum % 2 * 8 + 5, 7, 1);
            }
            else
            {
                SaveLoad.weaponDebris[giftNum % 2 * 8 + 5 - 1]++;
                SaveLoad.SaveWeaponDebris(giftNum % 2 * 8 + 5 - 1);
            }
            // Advancing the count switches the next gift, and GiftShow updates the preview to
            // match.
            giftNum++;
            GiftShow();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
            // Success and failure pick different click sounds, and the chosen clip plays after
            // either branch.
            btnBuy.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
        }

        btnBuy.gameObject.GetComponent<UIPlaySound>().Play();

    }

    private void GiftShow()
    {
        // Sprite names match the weapon ids that OnBuyClick grants for the same parity.
        if (giftNum % 2 == 0)
        {
            gift.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "5";
            gift.transform.Find("Label").GetComponent<UILabel>().text = "【黄金巅峰】";
        }
        else
        {
            gift.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "13";
            gift.transform.Find("Label").GetComponent<UILabel>().text = "【黄金翼虎】";
        }
    }
}
