/*
 * Drives the shop top-up panel: Awake caches child widgets by hierarchy path and wires button
 * clicks. Each time the panel is enabled, it shows or hides price tiers, hides already-bought gift
 * buttons and opens the tab chosen by the static type. Tab selection goes through BtnShow, which
 * resets all tabs and scroll lists before highlighting one. TsShow stays false until the first tab
 * of an enable has opened, so only that first selection spawns the ADTS prompt and calls
 * SMSsuccess.ShopSeeAds; OnDisable clears it again.
 */
using UnityEngine;

public class TopUpUI : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened panel; Awake overwrites it without any check.
    /// </summary>
    public static TopUpUI _instance;
    UIButton btnClose;
    UIButton btnGold;
    UIButton btnDiamond;
    UIButton btnGift;
    UILabel jb;
    UILabel zs;
    UILabel lb;
    /// <summary>
    /// c1 to c4 keep the colours that the gold tab sprite, diamond tab sprite, gold label and
    /// diamond label have at Awake. BtnShow uses c1 and c3 for the selected tab and c2 and c4 for
    /// the rest, so the scene's starting state defines both looks.
    /// </summary>
    Color c1;
    Color c2;
    Color c3;
    Color c4;

    GameObject gold;
    GameObject diamond;
    GameObject gift;
    //购买按钮
    GameObject btn1;
    GameObject btn10;
    GameObject btn20;
    GameObject btn30;
    GameObject btn120;
    GameObject btn6;

    GameObject gold50;
    GameObject gold99;
    GameObject diamond50;
    GameObject diamond99;
    GameObject diamond199;
    GameObject diamond288;
    GameObject gift120;

    GameObject gold30;
    GameObject diamond30;

    UIButton AD1;
    UIButton AD2;
    UIButton AD3;

    /// <summary>
    /// True from the end of OnEnable until OnDisable; OnGold and OnDiamond spawn the ad prompt only
    /// while it is false.
    /// </summary>
    public static bool TsShow = false;
    //商城界面类型
    public static int type = 1;
    void Awake()
    {
        _instance = this;
        // Each lookup throws NullReferenceException if the named child or component is absent, so
        // these paths must match the prefab hierarchy.
        btnClose = transform.Find("bg/close").GetComponent<UIButton>();
        btnGold = transform.Find("bg/gold").GetComponent<UIButton>();
        btnDiamond = transform.Find("bg/diamond").GetComponent<UIButton>();
        btnGift = transform.Find("bg/gift").GetComponent<UIButton>();
        jb = transform.Find("bg/gold/jb").GetComponent<UILabel>();
        zs = transform.Find("bg/diamond/zs").GetComponent<UILabel>();
        lb = transform.Find("bg/gift/lb").GetComponent<UILabel>();
            
        gold = transform.Find("bg/goldScroll").gameObject;
		diamond = transform.Find("bg/diamondScroll").gameObject;
		gift = transform.Find("bg/giftScroll").gameObject;

        btn1 = transform.Find("bg/giftScroll/Scroll View/Grid/1/buy").gameObject;
        btn10 = transform.Find("bg/giftScroll/Scroll View/Grid/10/buy").gameObject;
        btn20 = transform.Find("bg/giftScroll/Scroll View/Grid/20/buy").gameObject;
        btn30 = transform.Find("bg/giftScroll/Scroll View/Grid/30/buy").gameObject;
        btn120 = transform.Find("bg/giftScroll/Scroll View/Grid/120/buy").gameObject;
        btn6 = transform.Find("bg/giftScroll/Scroll View/Grid/6/buy").gameObject;

        gold30 = transform.Find("bg/goldScroll/Scroll View/Grid/30").gameObject;
        gold50 = transform.Find("bg/goldScroll/Scroll View/Grid/50").gameObject;
        gold99 = transform.Find("bg/goldScroll/Scroll View/Grid/99").gameObject;
        diamond30 = transform.Find("bg/diamondScroll/Scroll View/Grid/30").gameObject;
        diamond50 = transform.Find("bg/diamondScroll/Scroll View/Grid/50").gameObject;
        diamond99 = transform.Find("bg/diamondScroll/Scroll View/Grid/99").gameObject;
        diamond199 = transform.Find("bg/diamondScroll/Scroll View/Grid/199").gameObject;
        diamond288 = transform.Find("bg/diamondScroll/Scroll View/Grid/288").gameObject;
        gift120 = transform.Find("bg/giftScroll/Scroll View/Grid/120").gameObject;

        c1 = btnGold.GetComponent<UISprite>().color;
        c2 = btnDiamond.GetComponent<UISprite>().color;
        c3 = jb.color;
        c4 = zs.color;

        btnClose.onClick.Add(new EventDelegate(this, "OnClose"));
        btnGold.onClick.Add(new EventDelegate(this, "OnGold"));
        btnDiamond.onClick.Add(new EventDelegate(this, "OnDiamond"));
        btnGift.onClick.Add(new EventDelegate(this, "OnGift"));


        AD1 = transform.Find("bg/AD/Grid/AD1").GetComponent<UIButton>();
        AD1.onClick.Add(new EventDelegate(this, "OnAD1"));
        // NGUI runs onClick delegates in the order they were added, so OnAD1 sets
        // SaveLoad.ADTypeShop before SMSsuccess.OnADCall runs. SMSsuccess._instance is read now,
        // so it must already be assigned when this Awake runs.
        AD1.onClick.Add(new EventDelegate(SMSsuccess._instance, "OnADCall"));

        AD2 = transform.Find("bg/AD/Grid/AD2").GetComponent<UIButton>();
        AD2.onClick.Add(new EventDelegate(this, "OnAD2"));
        AD2.onClick.Add(new EventDelegate(SMSsuccess._instance, "OnADCall"));

        AD3 = transform.Find("bg/AD/Grid/AD3").GetComponent<UIButton>();
        AD3.onClick.Add(new EventDelegate(this, "OnAD3"));
        AD3.onClick.Add(new EventDelegate(SMSsuccess._instance, "OnADCall"));
    }
    void OnAD1()
    {
        SaveLoad.ADTypeShop = 1;
    }
    void OnAD2()
    {
        SaveLoad.ADTypeShop = 2;
    }
    void OnAD3()
    {
        SaveLoad.ADTypeShop = 3;
    }
    void OnEnable()
    {
        if (VersionMark.IS_SNIPER)
        {

        }
        else
        {
            btnGift.gameObject.SetActive(false);
        }
        // The 50-and-higher tiers plus gift120 appear only when SaveLoad.isShow30 is set; gold30
        // and diamond30 are not touched here.
        gold50.SetActive(SaveLoad.isShow30);
        gold99.SetActive(SaveLoad.isShow30);
        diamond50.SetActive(SaveLoad.isShow30);
        diamond99.SetActive(SaveLoad.isShow30);
        diamond199.SetActive(SaveLoad.isShow30);
        diamond288.SetActive(SaveLoad.isShow30);
        gift120.SetActive(SaveLoad.isShow30);
        TopUpShow();
        // TsShow is still false here, so the tab opened by this switch spawns the ADTS prompt for
        // type 1 or 2. Setting TsShow afterwards keeps later tab clicks from repeating it.
        switch (type)
        {
            case 1:
                OnGold();
                break;
            case 2:
                OnDiamond();
                break;
            case 3:
                OnGift();
                break;
        }
        TsShow = true;
    }
    void TopUpShow()
    {
        // giftInfo entries 0 to 4 map to btn1, btn10, btn20, btn30 and btn120, and a value of 1
        // hides that buy button. Nothing here reactivates a button, so a hidden one stays hidden
        // on later enables.
        if (SaveLoad.giftInfo[0] == 1)
        {
            btn1.SetActive(false);
        }
        if (SaveLoad.giftInfo[1] == 1)
        {
            btn10.SetActive(false);
        }
        if (SaveLoad.giftInfo[2] == 1)
        {
            btn20.SetActive(false);
        }
        if (SaveLoad.giftInfo[3] == 1)
        {
            btn30.SetActive(false);
        }
        if (SaveLoad.giftInfo[4] == 1)
        {
            btn120.SetActive(false);
        }
    }
    void OnDisable()
    {
        // Calls OnWeaponAllShow only when a GiftWeaponShow instance exists and its own object is
        // active.
        if (GiftWeaponShow._instance != null && GiftWeaponShow._instance.gameObject.activeSelf)
        {
            GiftWeaponShow._instance.OnWeaponAllShow();
        }
        TsShow = false;
    }
    void OnClose()
    {
        this.gameObject.SetActive(false);
    }
    void OnGold()
    {
        if (!TsShow)
        {
            // TsType is assigned before the ADTS prefab is added under this panel, with 1 for gold
            // and 2 for diamond. ShopSeeAds gets 2 here and 1 from OnDiamond.
            ADTSManger.TsType = 1;
            NGUITools.AddChild(this.gameObject, Resources.Load("ADTS") as GameObject);
            SMSsuccess._instance.ShopSeeAds(this.gameObject, 2);
        }
        BtnShow(btnGold, jb, gold);
    }
    void OnDiamond()
    {
        if (!TsShow)
        {
            ADTSManger.TsType = 2;
            NGUITools.AddChild(this.gameObject, Resources.Load("ADTS") as GameObject);
            SMSsuccess._instance.ShopSeeAds(this.gameObject, 1);
        }
        BtnShow(btnDiamond, zs, diamond, 1);
    }
    void OnGift()
    {
    }
    /// <summary>
    /// Resets every tab to its unselected look and hides all three scroll lists. It then gives btn
    /// the sprite "h" with colour c1, sets label to c3 and shows go. Example: OnDiamond leaves only
    /// diamondScroll visible and only the diamond tab drawn as "h".
    /// </summary>
    void BtnShow(UIButton btn, UILabel label, GameObject go, int a = 0)
    {
        gold.SetActive(false);
        diamond.SetActive(false);
        gift.SetActive(false);
        btnGold.GetComponent<UISprite>().spriteName = "lan";
        btnDiamond.GetComponent<UISprite>().spriteName = "lan";
        // The gift tab's normalSprite is not reset here, only its current spriteName.
        btnGift.GetComponent<UISprite>().spriteName = "btn2";
        btnGold.GetComponent<UISprite>().color = c2;
        btnDiamond.GetComponent<UISprite>().color = c2;
        btnGift.GetComponent<UISprite>().color = c2;
        btnGold.normalSprite = "lan";
        btnDiamond.normalSprite = "lan";
        jb.color = c4;
        zs.color = c4;
        lb.color = c4;
        if (a == 0)
        {
            btn.GetComponent<UISprite>().spriteName = "h";
            btn.normalSprite = "h";
        }
        else
        {			
            btn.GetComponent<UISprite>().spriteName = "h";			
            btn.normalSprite = "h";
        }
        btn.GetComponent<UISprite>().color = c1;
        label.color = c3;
        go.SetActive(true);
    }
}
