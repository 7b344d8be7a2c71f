/*
 * Drives a gift-weapon popup with two modes: the first time it opens it offers a free try-out of
 * the pack chosen by the static type (4–7), and after a try-out it reopens as a purchase offer.
 * OnEnable fills labels and sprites from type and freezes play (touch input, UI clicks, enemies
 * and the timer), and OnDisable releases them, so any path that hides the object resumes the game.
 * Tapping the speech background hands control to SMSsuccess. The sure buttons either equip the
 * weapon through PlayerController or route the purchase through MainUI. OnBuyWeapon and
 * OnSureButton record granted weapons in SaveLoad and step through the getWeapon reward popup.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class TryOutManger : MonoBehaviour
{
    public static TryOutManger _instance;

    /// <summary>
    /// Taps left on the getWeapon popup before the panel closes; OnEnable resets it for each pack,
    /// 2 for types 4–6 and 1 for type 7.
    /// </summary>
    private int CINumber = 2;//弹框次数

    [HideInInspector]
    bool YNBuy;//是否是购买页面
    UILabel money;
    UILabel buyEnd;
    UIButton close;
    UIButton close2;
    /// <summary>
    /// Pack id 4–7, read by OnEnable, OnSure, OnCall and both reward methods; because it is static,
    /// whoever opens the panel sets it first.
    /// </summary>
    public static int type = 4;

    UILabel name;
    UISprite weapon;
    UILabel JS;
    UILabel say;
    UIButton sure;
    UIButton sure2;
    GameObject gold;
    GameObject diamond;
    GameObject weapon2;
    string JS1;
    UILabel sureLabel;
    GameObject treasure;

    GameObject WZ;//是否显示限免
    [HideInInspector]
    public bool NowSY;//判断是不是现在试用
    UILabel WZLabel;

    UIButton sayButton;

    GameObject getWeapon;//点击按钮获得礼包
    /// <summary>
    /// Caches the NGUI widgets by hierarchy path and wires the buttons. EventDelegate binds methods
    /// by name string, so renaming OnSure, OnClose, OnSayButton or OnSureButton breaks the clicks
    /// without a compile error. Both sure buttons share one handler, and so do both close buttons.
    /// </summary>
    void Awake()
    {
        _instance = this;

        name = transform.Find("award/Name").GetComponent<UILabel>();
        weapon = transform.Find("award/weapon1").GetComponent<UISprite>();
        weapon2 = transform.Find("award/weapon4").gameObject;
        JS = transform.Find("award/JS").GetComponent<UILabel>();
        say = transform.Find("Text").GetComponent<UILabel>();
        sure = transform.Find("award/Button/sure").GetComponent<UIButton>();
        sureLabel = transform.Find("award/Button/sure/Label").GetComponent<UILabel>();
        sure.onClick.Add(new EventDelegate(this, "OnSure"));
        close = transform.Find("award/Button/Close").GetComponent<UIButton>();
        close.onClick.Add(new EventDelegate(this, "OnClose"));

        sure2 = transform.Find("award/Button2/sure").GetComponent<UIButton>();
        sure2.onClick.Add(new EventDelegate(this, "OnSure"));
        close2 = transform.Find("award/Button2/Close").GetComponent<UIButton>();
        close2.onClick.Add(new EventDelegate(this, "OnClose"));

        money = transform.Find("award/Money").GetComponent<UILabel>();

        buyEnd = transform.Find("award/BuyEnd").GetComponent<UILabel>();

        treasure = transform.Find("award/Treasure").gameObject;
        gold = treasure.transform.Find("Gold").gameObject;
        diamond = treasure.transform.Find("Diamond").gameObject;

        WZ = transform.Find("award/WZ").gameObject;
        WZLabel = WZ.transform.Find("Label").GetComponent<UILabel>();

        sayButton = transform.Find("BG").GetComponent<UIButton>();
        sayButton.onClick.Add(new EventDelegate(this, "OnSayButton"));

        getWeapon = transform.Find("HuoD").gameObject;
        getWeapon.transform.Find("sure").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnSureButton"));
    }

    /// <summary>
    /// Dismisses the intro text and its full-screen BG button, then passes the pack type to
    /// SMSsuccess with true in try-out mode and false in purchase mode.
    /// </summary>
    void OnSayButton()
    {
        say.gameObject.SetActive(false);
        sayButton.gameObject.SetActive(false);
        if (!YNBuy)
        {
              SMSsuccess._instance.OnGiftWeaponInstance(type,true);
        }
        else
        {
            SMSsuccess._instance.OnGiftWeaponInstance(type, false);

        }
    }
    void OnEnable()
    {
        // Input and game time stay frozen while the panel is active; OnDisable undoes each of
        // these four calls.
        EasyTouchManager.IsEnable = false;
        UIControl.UIClickEnable = false;
        MainUI._instance.OnPauseEnemy(true);
        MainUI._instance.OnPauseTime(true);

        say.gameObject.SetActive(true);
        sayButton.gameObject.SetActive(true);

        // The award group, which is the parent of the name label, starts hidden so that only the
        // speech text shows until OnSayButton runs.
        name.transform.parent.gameObject.SetActive(false);

        // Types outside 4–7 match no case and leave the previous labels and CINumber in place.
        switch (type)
        {
            case 4:
                CINumber = 2;

                weapon.spriteName = "4";
                name.text = "侵略者礼包";
                JS1 = "极品4星【侵略者】突击枪";
                buyEnd.text = "4星侵略者*1";
                WZLabel.text = "限时5折";
		
                gold.SetActive(true);
                money.text = "200钻石";
                break;
            case 5:
                CINumber = 2;

                weapon.spriteName = "5";
                name.text = "黄金礼包";
                JS1 = "极品4星【黄金巅峰】突击枪";
                buyEnd.text = "4星黄金巅峰*1";
                WZLabel.text = "限时5折";
		
                diamond.SetActive(true);
                money.text = "300钻石";
                break;
            case 6:
                CINumber = 2;

                weapon.spriteName = "6";
                name.text = "精英礼包";
                JS1 = "极品5星【精英巅峰】突击枪";
                buyEnd.text = "5星精英巅峰*1";
                WZLabel.text = "限时5折";
		
                gold.SetActive(true);
		        diamond.SetActive(true);
                money.text = "400钻石";
                break;
            case 7:
                CINumber = 1;

                name.text = "传奇礼包";
                JS1 = "极品6星【传奇】突击/狙击枪";
                buyEnd.text = "6星精英侵略者*1\n6星精英神射手*1";
                money.text = "120元";
                WZLabel.text = "限时5折";
		
                diamond.SetActive(true);
                // Type 7 swaps the weapon1 sprite for the weapon4 object.
                weapon.gameObject.SetActive(false);
                weapon2.gameObject.SetActive(true);
                break;
        }

        // Purchase-only widgets are hidden first and shown again below only in purchase mode; the
        // treasure group, with the gold and diamond icons under it, stays hidden in both modes.
        close.transform.gameObject.SetActive(false);
        money.transform.gameObject.SetActive(false);
        buyEnd.transform.gameObject.SetActive(false);

        treasure.SetActive(false);

        WZ.SetActive(false);

        if (!YNBuy)
        {
            sure.transform.parent.gameObject.SetActive(true);
            say.text = "敌人太强，快换上新到的极品武器试试威力吧！";
            JS.text = JS1 + "，点击试用立即试用。";
            sureLabel.text = "试用";
        }
        else
        {

            // OperatorID 2 switches to the Button2 group and a larger white price; any other value
            // keeps the first group and a small gray price. The switch above has just set
            // money.text, so for types 4–7 the prefix is added once per opening, e.g. 200钻石
            // becomes 资费200钻石.
            if (SaveLoad.OperatorID == 2)
            {
                sure.transform.parent.gameObject.SetActive(false);
                sure2.transform.parent.gameObject.SetActive(true);
			
                money.color = Color.white;
                money.fontSize = 30;
                money.text ="资费" + money.text;
            }
            else
            {
                sure.transform.parent.gameObject.SetActive(true);
                sure2.transform.parent.gameObject.SetActive(false);
			
                money.color = Color.gray;
                money.fontSize = 20;
                money.text = "仅需" + money.text;
            }


            say.text = "强力武器威力爆表！限时优惠，赶快抢购吧！";
            JS.text = JS1;
            JS.transform.localPosition += new Vector3(90, 0, 0);
            // The button caption comes from the SaveLoad text table at index SureNumber.
            sureLabel.text = SaveLoad.Determineandpurchase[SaveLoad.SureNumber];

            close.transform.gameObject.SetActive(true);
            money.transform.gameObject.SetActive(true);
            buyEnd.transform.gameObject.SetActive(true);

            treasure.SetActive(false);
        }
    }
    void OnDisable()
    {
        EasyTouchManager.IsEnable = true;
        UIControl.UIClickEnable = true;
        MainUI._instance.OnPauseEnemy(false);
        MainUI._instance.OnPauseTime(false);
    }
    /// <summary>
    /// In try-out mode this equips the pack weapon and closes the panel; in purchase mode it
    /// forwards to OnCall. YNBuy is set after OnClose, so OnDisable has already restored input
    /// before the mode changes.
    /// </summary>
    public void OnSure()
    {
        if (!YNBuy)
        {
            NowSY = true;
            MainUI._instance.OnReloadDate(type);

            PlayerController.instance.SetWeaponByDataId(type);

            // Types 4–6 then also equip id type+8, so type 4 equips 4 and then 12; type 7 equips
            // only id 7.
            if (type==4||type==5||type==6)
            {
                PlayerController.instance.SetWeaponByDataId(type + 8);

            }

            // The currently selected weapon decides the swap. A sniper sends SwapWeapon to the
            // behaviour tree and refreshes MainUI. Any other weapon plays the Animator swap, and
            // OnAnimor clears its IsSwap flag 0.3 s later through Invoke by method name.
            if (PlayerController.instance.playerProperties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
            {
                PlayerController.instance.m_tree.SendEvent("SwapWeapon");
                MainUI._instance.ChangeWeapon();
            }
            else
            {
                PlayerController.instance.gameObject.GetComponent<Animator>().SetBool("IsSwap", true);
                Invoke("OnAnimor", 0.3f);
            }
            OnClose();
            YNBuy = true;
        }
        else
        {
            OnCall();
        }
    }

    void OnAnimor()
    {
        PlayerController.instance.gameObject.GetComponent<Animator>().SetBool("IsSwap", false);

    }
    /// <summary>
    /// Maps the pack to a purchase code: types 4–6 go to OnSmsSuccess(type+12), so 4, 5 and 6 give
    /// 16, 17 and 18, while type 7 goes to MainUI.OnCall(19).
    /// </summary>
    public void OnCall()
    {
        if (type!=7)
        {
            MainUI._instance.OnSmsSuccess(type + 4 + 8);
        }
        else
        {
            MainUI._instance.OnCall(19);
        }
    }




    /// <summary>
    /// Handles taps on the getWeapon reward popup. Each tap spends one CINumber, and at 0 or below
    /// the whole panel closes; otherwise the next reward is shown and granted. For type 4, CINumber
    /// goes from 2 to 1, so sprite 12 and weaponName[11] are shown, slot 11 is flagged, weapon 12
    /// is saved and SMSsuccess gets 12; the next tap reaches 0 and closes.
    /// </summary>
    void OnSureButton()
    {
        CINumber--;
        if (CINumber <= 0)
        {
            OnClose();
        }
        else
        {
            switch (type)
            {
                case 4:
                    getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = "12";
                    getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【" + SaveLoad.weaponName[11] + "】X1";
                    // Sprite names and save ids are 1-based while SaveLoad.weapon and weaponName
                    // are 0-based, which is why 12 sits beside 11.
                    SaveLoad.weapon[11, 7] = 1;
                    SaveLoad.SaveWeapon(12, 7, 1);
                    SMSsuccess._instance.OnRoleWeapon(12);
                    break;
                case 5:
                    getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = "13";
                    getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【" + SaveLoad.weaponName[12] + "】X1";
                    SaveLoad.weapon[type - 1, 7] = 1;
                    SaveLoad.SaveWeapon(13, 7, 1);
                    SMSsuccess._instance.OnRoleWeapon(13);
                    break;
                case 6:
                    getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = "14";
                    getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【" + SaveLoad.weaponName[13] + "】X1";
                    SaveLoad.weapon[13, 7] = 1;
                    SaveLoad.SaveWeapon(14, 7, 1);
                    SMSsuccess._instance.OnRoleWeapon(14);
                    break;
                case 7:
                    if (CINumber == 2)
                    {
                        getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = (type + 8).ToString();
                        getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【" + SaveLoad.weaponName[(type + 8) - 1] + "】";
                    }
                    if (CINumber == 1)
                    {
                        getWeapon.transform.Find("goods").GetComponent<UISprite>().width = 146;
                        getWeapon.transform.Find("goods").GetComponent<UISprite>().height = 124;
                        getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = "钻石";
                        getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【钻石】X400";
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Grants a bought pack. It hides GiftWeaponShow if that is up, opens the getWeapon popup for
    /// weapon id type, and flags and saves that weapon together with the gift record
    /// giftInfo[type-3]; for example, type 5 sets weapon[4,7] and giftInfo[2]. Later taps on the
    /// popup go through OnSureButton.
    /// </summary>
    public void OnBuyWeapon()
    {
        if (GiftWeaponShow._instance!=null&&GiftWeaponShow._instance.gameObject.activeSelf)
        {
            GiftWeaponShow._instance.gameObject.SetActive(false);
        }
        SMSsuccess._instance.OnRoleWeapon(type);

        getWeapon.SetActive(true);
        getWeapon.transform.Find("goods").GetComponent<UISprite>().spriteName = type.ToString();
        getWeapon.transform.Find("name").GetComponent<UILabel>().text = "【" + SaveLoad.weaponName[type - 1] + "】X1";

        SaveLoad.weapon[type - 1, 7] = 1;
        SaveLoad.SaveWeapon(type, 7, 1);

        switch (type)
        {
            case 4:
                SaveLoad.giftInfo[1] = 1;
                SaveLoad.SaveGiftInfo(1);
                break;
            case 5:
                SaveLoad.giftInfo[2] = 1;
                SaveLoad.SaveGiftInfo(2);
                break;
            case 6:
                SaveLoad.giftInfo[3] = 1;
                SaveLoad.SaveGiftInfo(3);
                break;
            // Type 7 also grants weapon 15, stored at index 14.
            case 7:
                SaveLoad.giftInfo[4] = 1;
                SaveLoad.SaveGiftInfo(4);
                SaveLoad.weapon[(type+8) - 1, 7] = 1;
                SaveLoad.SaveWeapon(type+8, 7, 1);
                break;
        }

    }

    /// <summary>
    /// Only hides the object; the matching OnDisable restores input and unpauses the game.
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
