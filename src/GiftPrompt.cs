/*
 * A gift-pack offer popup whose texts and images are chosen by the static giftNum (cases 1 to 4)
 * when it is enabled. SaveLoad.OperatorID 2 shows the btn2 group and writes the price into money2.
 * Any other ID shows btn1 and writes into money1. OnEnable also fills the confirm label and calls
 * SMSsuccess.OnGiftWeaponInstance with giftNum + 3. Both close buttons are wired once in Awake to
 * OnClose, which hides the popup and clears ButtonClick.isSweep.
 */
using UnityEngine;

public class GiftPrompt : MonoBehaviour
{
    public static GiftPrompt _instance;
    UILabel name, ZK, money1, money2,buyEnd,giftTXT;
    UISprite weapon1;
    GameObject weapon2, gold, diamond, btn1, btn2;
    UIButton btnClose1, btnClose2;
    UILabel sure;
    GameObject btnSure1, btnSure2;
    /// <summary>
    /// Stays 0 until set elsewhere. A value outside 1 to 4 matches no case, so the labels keep
    /// whatever text they last had.
    /// </summary>
    public static int giftNum = 0; 
    void Awake()
    {
        _instance = this;
        name = transform.Find("award/Name").GetComponent<UILabel>();
        ZK = transform.Find("award/WZ/Label").GetComponent<UILabel>();
        money1 = transform.Find("award/btn1/Money").GetComponent<UILabel>();
        money2 = transform.Find("award/btn2/Money").GetComponent<UILabel>();
        buyEnd = transform.Find("award/BuyEnd").GetComponent<UILabel>();
        giftTXT = transform.Find("award/JS").GetComponent<UILabel>();
        weapon1 = transform.Find("award/weapon1").GetComponent<UISprite>();
        weapon2 = transform.Find("award/weapon4").gameObject;
        gold = transform.Find("award/Treasure/Gold").gameObject;
        diamond = transform.Find("award/Treasure/Diamond").gameObject;
        btn1 = transform.Find("award/btn1").gameObject;
        btn2 = transform.Find("award/btn2").gameObject;
        btnClose1 = transform.Find("award/btn1/Close").GetComponent<UIButton>();
        btnClose2 = transform.Find("award/btn2/Close").GetComponent<UIButton>();
        sure = transform.Find("award/btn1/sure/Label").GetComponent<UILabel>();
        btnSure1 = transform.Find("award/btn1/sure").gameObject;
        btnSure2 = transform.Find("award/btn2/sure").gameObject;
        btnClose1.onClick.Add(new EventDelegate(this, "OnClose"));
        btnClose2.onClick.Add(new EventDelegate(this, "OnClose"));
    }
    void OnEnable()
    {
        // Only one purchase button group is visible at a time, and the OperatorID test here
        // matches the one GiftShow uses to pick which price label to write.
        if (SaveLoad.OperatorID == 2)
        {
            btn1.SetActive(false);
            btn2.SetActive(true);
        }
        else
        {
            btn1.SetActive(true);
            btn2.SetActive(false);
        }
        // The confirm text comes from SaveLoad.Determineandpurchase, indexed by
        // SaveLoad.SureNumber.
        sure.text=SaveLoad.Determineandpurchase[SaveLoad.SureNumber];
        GiftShow();
        // giftNum is offset by 3 before it is passed on. For example, gift 1 passes 4 and gift 4
        // passes 7.
        SMSsuccess._instance.OnGiftWeaponInstance(GiftPrompt.giftNum + 3, false);
    }
    void GiftShow()
    {
        switch (giftNum)
        {
            case 1:
                weapon1.spriteName = "4";
                name.text = "侵略者礼包";
                giftTXT.text="极品4星【侵略者】突击枪";
                buyEnd.text = "4星侵略者*1";
                ZK.text = "限时[27FB37FF]5[ffffff]折";
                gold.SetActive(true);
                diamond.SetActive(false);
                if (SaveLoad.OperatorID == 2)
                {
                    money2.text = "资费10元";
                }
                else
                {
                    money1.text = "仅需200钻石";
                }
                // Cases 1 to 3 use the single weapon1 sprite with its name set per case. Case 4
                // instead shows the separate weapon2 object.
                weapon1.gameObject.SetActive(true);
                weapon2.gameObject.SetActive(false);
                break;
            case 2:
                weapon1.spriteName = "5";
                name.text = "黄金礼包";
                giftTXT.text="极品4星【黄金巅峰】突击枪";
                buyEnd.text = "4星黄金巅峰*1";
                ZK.text = "限时[27FB37FF]5[ffffff]折";
                diamond.SetActive(true);
                gold.SetActive(false);
                if (SaveLoad.OperatorID == 2)
                {
                    money2.text = "资费20元";
                }
                else
                {
                    money1.text = "仅需300钻石";
                }
                weapon1.gameObject.SetActive(true);
                weapon2.gameObject.SetActive(false);
                break;
            case 3:
                weapon1.spriteName = "6";
                name.text = "精英礼包";
                giftTXT.text="极品5星【精英巅峰】突击枪";
                buyEnd.text = "5星精英巅峰*1";
                ZK.text = "限时[27FB37FF]5[ffffff]折";
                gold.SetActive(true);
                diamond.SetActive(true);
                if (SaveLoad.OperatorID == 2)
                {
                    money2.text = "资费30元";
                }
                else
                {
                    money1.text = "仅需400钻石";
                }
                weapon1.gameObject.SetActive(true);
                weapon2.gameObject.SetActive(false);
                break;
            case 4:
                name.text = "传奇礼包";
                giftTXT.text="极品6星【传奇】突击/狙击枪";
                buyEnd.text = "6星精英侵略者*1";
                if (SaveLoad.OperatorID == 2)
                {
                    money2.text = "资费120元"; 
                }
                else
                {
                    money1.text = "仅需120元";
                }
                ZK.text = "限时[27FB37FF]5[ffffff]折";
                diamond.SetActive(true);
                gold.SetActive(false);
                weapon1.gameObject.SetActive(false);
                weapon2.gameObject.SetActive(true);
                break;
        }
        // Runs after every case, so both treasure icons end up hidden whatever the case set.
        gold.SetActive(false);
        diamond.SetActive(false);
    }


    public void OnClose()
    {
        this.gameObject.SetActive(false);
        // Closing also clears ButtonClick.isSweep.
        ButtonClick.isSweep = false;
    }
}
