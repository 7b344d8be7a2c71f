/*
 * Drives the cumulative sign-in gift panel, which has three gifts, each unlocked after a number of
 * sign-in days. Awake finds the widgets and loads the day targets and rewards from JSON. OnEnable
 * then preselects a gift and refreshes the panel, and Start hooks up the buttons. Selecting a gift
 * shows its reward and the state of the claim button. OnGet grants the reward into SaveLoad, marks
 * the gift claimed and redraws the panel. Grey boxes, red dots and the claim button all compare
 * SaveLoad.SignInGiftGet and SaveLoad.AddUpSign with the addup targets.
 */
using UnityEngine;
using SimpleJSON;

public class AddUpManger : MonoBehaviour {
    public static AddUpManger _instance;

    private UIButton btnGift1, btnGift2, btnGift3;
    private UIButton btnGet;
    private UILabel giftLabel1, giftLabel2, giftLabel3;
    private UILabel dayNum;

    private UILabel goodsName;
    private UILabel btnLabel;

    private UISprite goods;

    /// <summary>
    /// Per-gift tables indexed by gift ID minus 1 and filled by ReandJson from the AddUpSignIn
    /// resource: addup holds the required cumulative days, award the weapon ID granted and num the
    /// count.
    /// </summary>
    private int[] addup = new int[3];
    private int[] award = new int[3];
    private int[] num = new int[3];

    /// <summary>
    /// Index (0–2) of the gift whose reward is displayed and which OnGet claims; it is -1 until
    /// OnEnable picks one.
    /// </summary>
    private int select = -1;

    void Awake() {
        _instance = this;

        btnGift1 = transform.Find("btn1").GetComponent<UIButton>();
        btnGift2 = transform.Find("btn2").GetComponent<UIButton>();
        btnGift3 = transform.Find("btn3").GetComponent<UIButton>();

        btnGet = transform.Find("btnGet").GetComponent<UIButton>();

        giftLabel1 = transform.Find("btn1/Label").GetComponent<UILabel>();
        giftLabel2 = transform.Find("btn2/Label").GetComponent<UILabel>();
        giftLabel3 = transform.Find("btn3/Label").GetComponent<UILabel>();
        dayNum = transform.Find("dayNum").GetComponent<UILabel>();

        goodsName = transform.Find("goodsName").GetComponent<UILabel>();
        btnLabel = transform.Find("btnLabel").GetComponent<UILabel>();

        goods = transform.Find("goods").GetComponent<UISprite>();

        // Loading in Awake means the tables are ready for OnEnable, which Unity runs before Start.
        ReandJson();
    }

    void OnEnable() {
        // Preselects the first unclaimed gift in order; when gifts 0 and 1 are both claimed it
        // falls to gift 2, whether or not that one is claimed.
        if (SaveLoad.SignInGiftGet[0] == 0) {
            select = 0;
            AddUpShow(award[select], num[select]);
        } else if (SaveLoad.SignInGiftGet[1] == 0) {
            select = 1;
            AddUpShow(award[select], num[select]);
        }
        else {
            select = 2;
            AddUpShow(award[select], num[select]);
        }
        UpdateShow();
    }

	void Start () {
        GiftShow();

        btnGift1.onClick.Add(new EventDelegate(this, "OnGift1"));
        btnGift2.onClick.Add(new EventDelegate(this, "OnGift2"));
        btnGift3.onClick.Add(new EventDelegate(this, "OnGift3"));
        btnGet.onClick.Add(new EventDelegate(this, "OnGet"));
	}
	
	void Update () {
	
	}

    //礼包的显示
    private void GiftShow() {
        giftLabel1.text = "累计" + addup[0] + "天";
        giftLabel2.text = "累计" + addup[1] + "天";
        giftLabel3.text = "累计" + addup[2] + "天";
    }
    //累计签到的奖品
    private void AddUpShow(int award,int num) {
        goods.spriteName = award.ToString();
        // A count above 1 is shown as components, while a single item is shown as the whole
        // weapon. Award IDs below 9 get the assault-rifle suffix and the rest the sniper-rifle
        // suffix, so award 3 with num 1 reads weaponName[2] with the assault-rifle text.
        if (num > 1) {
            goodsName.text = "【" + SaveLoad.weaponName[award-1] + "】组件 X" + num;
        }
        else {
            //组件ID1234为突击枪  5678为狙击枪
            if (award < 9) {
                goodsName.text = "【" + SaveLoad.weaponName[award - 1] + "】突击枪 X" + num;
            } else {
                goodsName.text = "【" + SaveLoad.weaponName[award - 1] + "】狙击枪 X" + num;
            }
        }
    }
    //界面状态更新
    public void UpdateShow() {
        // Claimed gifts are greyed out; unclaimed ones stay white whether or not their day target
        // is met.
        if (SaveLoad.SignInGiftGet[0] == 1) {
            GiftBoxShow(btnGift1, false);
        } else {
            GiftBoxShow(btnGift1, true);
        }
        if (SaveLoad.SignInGiftGet[1] == 1) {
            GiftBoxShow(btnGift2, false);
        }
        else {
            GiftBoxShow(btnGift2, true);
        }
        if (SaveLoad.SignInGiftGet[2] == 1) {
            GiftBoxShow(btnGift3, false);
        }
        else {
            GiftBoxShow(btnGift3, true);
        }

        dayNum.text = "当前累计签到"+SaveLoad.AddUpSign+"天";

        BtnGetShow(select);

        BtnHintShow(0, btnGift1);
        BtnHintShow(1, btnGift2);
        BtnHintShow(2, btnGift3);
    }

    //按钮封面的显示
    private void BtnGetShow(int i) {
        // Three states for the selected gift: claimed shows the claimed label, target met shows
        // the white claim button, and otherwise the not-reached label replaces the button.
        if (SaveLoad.SignInGiftGet[i] == 1) {
            btnLabel.text = "目标奖励已领取";
            btnLabel.gameObject.SetActive(true);
            btnGet.gameObject.SetActive(false);
        }
        else if (SaveLoad.AddUpSign >= addup[i]) {
            btnLabel.gameObject.SetActive(false);
            btnGet.gameObject.SetActive(true);
            btnGet.enabled = true;
            btnGet.defaultColor = Color.white;
            btnGet.GetComponent<UISprite>().color = Color.white;

        }
        else {
            btnLabel.text = "目标奖励未达成";
            btnLabel.gameObject.SetActive(true);
            btnGet.gameObject.SetActive(false);
        }
    }

    //礼包红点显示
    private void BtnHintShow(int i,UIButton btn) {
        // The red dot shows only on gifts that are unclaimed and whose day target the current
        // cumulative count already meets.
        if (SaveLoad.SignInGiftGet[i] == 0 && SaveLoad.AddUpSign >= addup[i]) {
            btn.transform.Find("Sprite").gameObject.SetActive(true);
        }
        else {
            btn.transform.Find("Sprite").gameObject.SetActive(false);
        }
    }

    //设置礼物类型 开 关
    private void GiftBoxShow(UIButton btn,bool isShow) {
        if (!isShow) {
            btn.defaultColor = Color.gray;
            btn.GetComponent<UISprite>().color = Color.gray;
        }
        else {
            btn.defaultColor = Color.white;
            btn.GetComponent<UISprite>().color = Color.white;
        }
    }

    //1
    void OnGift1() {
        select = 0;
        AddUpShow(award[0],num[0]);
        BtnGetShow(0);
    }

    //2
    void OnGift2() {
        select = 1;
        AddUpShow(award[1], num[1]);
        BtnGetShow(1);
    }

    //3
    void OnGift3() {
        select = 2;
        AddUpShow(award[2], num[2]);
        BtnGetShow(2);
    }

    void OnGet() {

        // Every GetTS count is zeroed first so the popup opened below reflects only this claim, in
        // slot 0.
        for (int i = 0; i < GetTS.num.Length; i++)
        {
                GetTS.num[i] = 0;
        }

        // Column 7 of SaveLoad.weapon is the ownership flag. An unowned weapon is granted, saved
        // and added to haveWeaponList; an owned one adds num components to its debris slot, which
        // is indexed by award minus 1.
        if (SaveLoad.weapon[award[select] - 1, 7] == 0) {
            SaveLoad.weapon[award[select] - 1, 7] = 1;
            SaveLoad.SaveWeapon(award[select], 7, 1);
            WeaponData.haveWeaponList.Add(award[select]);
            GetTS.num[0] = num[select];
        }
        else {
            SaveLoad.weaponDebris[award[select] - 1] += num[select];
            SaveLoad.SaveWeaponDebris(award[select] - 1);
            GetTS.num[0] = num[select];
        }
        GetTS.type[0] = award[select] + "";
        TopBar._instance.TS.SetActive(true);

        // The claim is marked and saved before UpdateShow runs, so the box turns grey and
        // BtnGetShow switches to the claimed label; PointShow then refreshes the sign-in screen.
        SaveLoad.SignInGiftGet[select] = 1;
        SaveLoad._instance.SaveSignInGiftGet(select);
        UpdateShow();

        SignInUI._instance.PointShow();
    }

    private void ReandJson() {
        string txt = Resources.Load("AddUpSignIn").ToString();
        JSONNode account = JSON.Parse(txt);
        JSONArray itArry = account.AsArray;

        foreach (JSONNode js in itArry) {
            // Each row's ID (expected 1–3) picks the array slot, so an ID outside that range
            // throws IndexOutOfRangeException.
            addup[js["ID"].AsInt - 1] = js["addup"].AsInt;
            award[js["ID"].AsInt - 1] = js["award"].AsInt;
            num[js["ID"].AsInt - 1] = js["num"].AsInt;
        }
    }
}
