/*
 * Shows a modal purchase prompt whose contents depend on the static lei, which must be set before
 * the object is enabled, and applies the purchase when a confirm button is pressed. Awake caches
 * labels and buttons by path and loads the checkpoint for ButtonClick.Level_G. OnEnable pauses the
 * game, blocks touch and UI clicks, picks a button row from SaveLoad.OperatorID and fills the
 * labels for the case. OnAddTime reads the price back from the buy label and either spends
 * currency through SaveLoad or opens the shop. OnClose deactivates the object so OnDisable
 * restores input and unpauses.
 */
using UnityEngine;
using LoaderLib.Datas;
using ShootGame.Datas.Wave;

public class BillingManger : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last instance to awaken is the one reachable statically.
    /// </summary>
    public static BillingManger _instance;
    private GameObject diamond, prompt, HL, YS;

    private UIButton addTime, close, addTime2, close2;

    private UILabel time, top, buy, dong, xing;
    /// <summary>
    /// lei chooses the panel in OnEnable and the branch in OnAddTime; only 0 to 3 are handled, and
    /// any other value shows no panel and buying does nothing.
    /// </summary>
    [HideInInspector]
    public static int lei;
    private UILabel sureLabel;//确认按钮
    private Checkpoint checkPoint;//关卡数据
    private UILabel Money, Money2;
    private GameObject click;
    private UILabel One;
    private GameObject shop;
	void Awake ()
	{
	    _instance = this;
        // The checkpoint is loaded only here, so the time shown in case 0 is for the level current
        // when Awake ran, not when the prompt is reopened.
        Hash<Checkpoint> p = Hash<Checkpoint>.LoadFromCache("CheckPoint");
	    checkPoint = null;
        checkPoint =(Checkpoint)p.GetDataByID(ButtonClick.Level_G);
	    time = transform.Find("PromptUI/prompt/num").GetComponent<UILabel>();
        prompt = transform.Find("PromptUI/prompt").gameObject;
	    HL = transform.Find("PromptUI/HL").gameObject;
        YS = transform.Find("PromptUI/YS").gameObject;
        top = transform.Find("PromptUI/prompt/top").GetComponent<UILabel>();
        buy = transform.Find("PromptUI/prompt/diamond").GetComponent<UILabel>();
        dong = transform.Find("PromptUI/prompt/duihuan").GetComponent<UILabel>();
        xing = transform.Find("PromptUI/prompt/type").GetComponent<UILabel>();
        addTime = transform.Find("PromptUI/BG/BG/Button/sure").GetComponent<UIButton>();
        addTime.onClick.Add(new EventDelegate(this, "OnAddTime"));
        // Confirm text indexed by SaveLoad.SureNumber; the first-time branch of OnEnable
        // overwrites it and OnAddTime puts it back.
        addTime.gameObject.transform.Find("Label").GetComponent<UILabel>().text = SaveLoad.Determineandpurchase[SaveLoad.SureNumber];
        close = transform.Find("PromptUI/BG/BG/Button/close").GetComponent<UIButton>();
        close.onClick.Add(new EventDelegate(this, "OnClose"));
        addTime2 = transform.Find("PromptUI/BG/BG/Button2/sure").GetComponent<UIButton>();
        addTime2.onClick.Add(new EventDelegate(this, "OnAddTime"));
        close2 = transform.Find("PromptUI/BG/BG/Button2/close").GetComponent<UIButton>();
        Money2 = transform.Find("PromptUI/YS/Money").GetComponent<UILabel>();
        close2.onClick.Add(new EventDelegate(this, "OnClose"));
        Money = transform.Find("PromptUI/BG/BG/Money").GetComponent<UILabel>();
	    // Requires a child named Diamond under this object's grandparent, or Find returns null and
	    // this line throws.
	    diamond = transform.parent.parent.Find("Diamond").gameObject;
        One = transform.Find("PromptUI/prompt/One").GetComponent<UILabel>();
    }
    void OnEnable()
    {

        // Operator 2 shows the second button row and the Money label; any other operator shows the
        // first row and hides Money. Money2 is the price text on the YS panel.
        if (SaveLoad.OperatorID == 2)
        {
            addTime.transform.parent.gameObject.SetActive(false);
            addTime2.transform.parent.gameObject.SetActive(true);
            Money.gameObject.SetActive(true);
            Money2.text = "资费6元";
        }
        else
        {
            addTime.transform.parent.gameObject.SetActive(true);
            addTime2.transform.parent.gameObject.SetActive(false);
            Money.gameObject.SetActive(false);
            Money2.text = "仅需40钻石";
        }

        EasyTouchManager.IsEnable = false;
        UIControl.UIClickEnable = false;
        UIControl.instance.OnPaused(true);
        // Resetting to zero scale and tweening to one over 0.1 seconds gives a pop-in on every
        // opening.
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        TweenScale.Begin(gameObject, 0.1f, new Vector3(1, 1, 1));
        // All panels are hidden first so only the one chosen by lei stays visible.
        HL.SetActive(false);
        prompt.SetActive(false);
	    YS.SetActive(false);
        switch (lei)
        {
            case 0:

                time.text = (checkPoint.time).ToString() + "秒";
                buy.text = "5";
                top.text = "时间不足";
                dong.text = "时间穿梭至";
                xing.text = "之前";
                prompt.SetActive(true);
                Money.text = "仅需5钻石";
                // First time purchase: with TimeBuyOne at 0 the One label replaces the price, the
                // first row is forced, close is hidden so the player must confirm, and a Click
                // object from Resources is added under the button. The -20 shift is undone by the
                // +20 in OnAddTime.
                if (SaveLoad.TimeBuyOne == 0)
                {
                    One.transform.parent.localPosition += new Vector3(-20, 0, 0);
                    One.gameObject.SetActive(true);
                    buy.gameObject.SetActive(false);
                    addTime.transform.parent.gameObject.SetActive(true);
                    addTime2.transform.parent.gameObject.SetActive(false);
                    close.gameObject.SetActive(false);
                    buy.transform.parent.Find("Sprite").gameObject.SetActive(false);
                    buy.transform.parent.Find("Label").gameObject.SetActive(false);
                    Money.gameObject.SetActive(false);
                    addTime.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "确定";
                    click = NGUITools.AddChild(addTime.gameObject, Resources.Load("Click") as GameObject);
                    click.transform.localPosition += new Vector3(15, 18, 0);
                }

                break;
            case 1://医疗包
                // With IS_SNIPER the YS panel is shown instead of the prompt, and its confirm path
                // is OnYS rather than the 20-diamond text set in the else branch.
                if (VersionMark.IS_SNIPER)
                {
                    YS.SetActive(true);
                    Money.gameObject.SetActive(false);
                }
                else
                {
                    prompt.SetActive(true);
                    top.text = "医疗包不足";
                    time.text = 4 + "个";
                    dong.text = "购买";
                    buy.text = "20";
                    xing.text = "医疗包";
                    Money.text = "仅需20钻石";
                }
                break;
            case 2://压制炸弹
                // Case 2 is priced in gold, and OnAddTime parses this label for the amount.
                buy.text = "4500";
                HL.SetActive(true);
                Money.text = "仅需90钻石";
                break;
            case 3://手雷
                if (VersionMark.IS_SNIPER)
                {
                    YS.SetActive(true);
                    Money.gameObject.SetActive(false);
                }
                else
                {
                    prompt.SetActive(true);
                    top.text = "手雷不足";
                    time.text = 4 + "个";
                    dong.text = "购买";
                    buy.text = "20";
                    xing.text = "高爆手雷";
                    Money.text = "仅需20钻石";
                }
                break;
        }
    }

    void OnDisable()
    {
        EasyTouchManager.IsEnable = true;
        UIControl.UIClickEnable = true;
        UIControl.instance.OnPaused(false);
    }

	public void OnAddTime()
    {
        switch (lei)
        {
            case 0:
                // The price comes from the label OnEnable set, so shown and charged amounts match.
                // For example, buy "5" with 3 diamonds after the first purchase opens the shop and
                // spends nothing; a first purchase skips this check.
                if ((SaveLoad.diamond < int.Parse(buy.text)) && (SaveLoad.TimeBuyOne != 0))
                {
                    OnDiamondorShop();
                    return;
                }
                // Restores the layout the first-time branch changed, so later openings start from
                // the normal price layout.
                if (SaveLoad.TimeBuyOne == 0)
                {
                    One.transform.parent.localPosition += new Vector3(20, 0, 0);
                    One.gameObject.SetActive(false);
                    buy.gameObject.SetActive(true);

                    close.gameObject.SetActive(true);
                    buy.transform.parent.Find("Sprite").gameObject.SetActive(true);
                    buy.transform.parent.Find("Label").gameObject.SetActive(true);
                    if (SaveLoad.OperatorID == 2)
                    {
                        Money.gameObject.SetActive(true);
                    }
                    addTime.gameObject.transform.Find("Label").GetComponent<UILabel>().text = SaveLoad.Determineandpurchase[SaveLoad.SureNumber];
                }
                if (SaveLoad.TimeBuyOne != 0)
                {
                    SaveLoad.diamond -= int.Parse(buy.text);
                    SaveLoad.SaveDiamond();
                    SaveLoad.XHZS += int.Parse(buy.text);
                    SaveLoad.SaveXHZS();
                }
                // Set after any case-0 confirm, so every later time purchase costs diamonds.
                SaveLoad.TimeBuyOne = 1;
                SaveLoad.SaveTimeBuyOne();
                OnClose();
                DCEventManger.Timenumber++;
                // Sets the Behavior Designer global IsWaveTimeReset to true.
                BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("IsWaveTimeReset", true);
                break;
            case 1://医疗包
                OnCall();
                break;
            case 2://投弹
                // For example, 5000 gold leaves 500, adds 3 to Airstrike and GMHL, and copies
                // Airstrike into the player's kongxi.
                if (SaveLoad.gold < int.Parse(buy.text))
                {
                    OnDiamondorShop();
                    return;
                }
                // OnClose only deactivates the object, so the deductions below still run in this
                // call.
                OnClose();
                DCEventManger.BUYSuppressnumber++;
                SaveLoad.gold -= int.Parse(buy.text);
                SaveLoad.SaveGold();
                SaveLoad.XHJB += int.Parse(buy.text);
                SaveLoad.SaveXHJB();
                SaveLoad.Airstrike += 3;
                SaveLoad.SaveAirstrike();
                SaveLoad.GMHL += 3;
                SaveLoad.SaveGMHL();
                PlayerController.instance.playerProperties.kongxi = SaveLoad.Airstrike;
                break;
            case 3://手雷
                OnCall();
                break;
        }
    }

    void OnCall()
    {
        // Cases 1 and 3 both end here; this method neither spends currency nor closes the prompt.
        MainUI._instance.OnSmsSuccess(11);
    }
    void OnDiamondorShop()
    {
        // A gold shortfall in case 2 opens shop page 3; any other case opens page 0.
        if (lei != 2)
        UIControl.instance.OnShopShow(0);
        else
        UIControl.instance.OnShopShow(3);
    }
	public void OnYS()//压制赠送
	{
	    // Grants 4 Grenades and GMSL, 1 Airstrike and GMHL and 2 Medikit and GMYL at no cost,
	    // saving each and copying the totals into the player's shoulei, kongxi and xuebao.
	    OnClose();
        SaveLoad.Grenades += 4;
        SaveLoad.SaveGrenades();
        SaveLoad.GMSL += 4;
        SaveLoad.SaveGMSL();
        PlayerController.instance.playerProperties.shoulei = SaveLoad.Grenades;
        SaveLoad.Airstrike ++;
        SaveLoad.SaveAirstrike();
        SaveLoad.GMHL ++;
        SaveLoad.SaveGMHL();
        PlayerController.instance.playerProperties.kongxi = SaveLoad.Airstrike;
        SaveLoad.Medikit += 2;
        SaveLoad.SaveMedikit();
        SaveLoad.GMYL += 2;
        SaveLoad.SaveGMYL();
        PlayerController.instance.playerProperties.xuebao = SaveLoad.Medikit;
	}
    /// <summary>
    /// 关闭
    /// </summary>
	void OnClose()
    {

        // Deactivating runs OnDisable, which re-enables touch and UI clicks and unpauses the game.
        gameObject.SetActive(false);
    }
}
