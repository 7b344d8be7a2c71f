/*
 * Runs a 30-day card panel. The daily diamond amounts are loaded from the MonthCard resource, and
 * the panel shows them with their total. It sets the button to buy, claim, or claimed-today, and
 * grants one day's diamonds per claim. State lives in the shared SaveLoad fields GetMonthCardNum
 * and IsGetTodayMonthCard. GetMonthCardNum is -1 before purchase and otherwise counts the days
 * claimed. GetSMS resets that state so claiming can start, and OnGet advances it one day at a
 * time. Start must load the table before anything is displayed.
 */
using UnityEngine;
using SimpleJSON;
using System.Text;
using Lib;
public class VipMonthManger : MonoBehaviour {

    public static VipMonthManger _instance;

    private UIButton btnGet;
    private UILabel btnLabel;
    private GameObject get;
    private UILabel day;
    private UILabel num;
    private UILabel details;
    private UILabel total;
    private GameObject Label;

    private int diamondNum;

    /// <summary>
    /// Slot i holds the reward for day i+1, filled by ReandJson; slots with no JSON entry stay 0.
    /// </summary>
    private int[] DiamondNum = new int[30];

    /// <summary>
    /// Index into BtnLabel, fixed in Awake from SaveLoad.OperatorID; when it is 0 the extra Label
    /// object is shown beside the buy caption.
    /// </summary>
    private int select;
    private string[] BtnLabel = { "购买", "立即抢购" };

    void Awake()
    {
        _instance = this;
        if (SaveLoad.OperatorID<1 )
        {
            select = 1;
        }
        else
        {
            select = 0;
        }
       
    }

	// Use this for initialization
	void Start () {
        day = transform.Find("goods/Label").GetComponent<UILabel>();
        btnGet = transform.Find("get").GetComponent<UIButton>();
        btnLabel = transform.Find("get/Label").GetComponent<UILabel>();
        get = transform.Find("goods/get").gameObject;
        num = transform.Find("goods/value").GetComponent<UILabel>();
        details = transform.Find("details").GetComponent<UILabel>();
        total = transform.Find("num").GetComponent<UILabel>();
        Label = transform.Find("Label").gameObject;
        // Order matters: DetailsShow needs the filled table, and UpdateShow's total view uses the
        // diamondNum sum that DetailsShow computes.
        ReandJson();
        DetailsShow();
        UpdateShow();
        btnGet.onClick.Add(new EventDelegate(this, "OnGet"));
    }
    /// <summary>
    /// Checks the caption that BtnShow just set, so BtnShow must run first.
    /// </summary>
    void UpdateShow()
    {

        BtnShow();

        if (btnLabel.text == "立即领取")
        {
            if (SaveLoad.IsGetTodayMonthCard == 0)
            {
                // Nothing claimed today, so this previews the next day. For example, a counter of
                // 4 shows day 5 and DiamondNum[4].
                day.text = "第" + (SaveLoad.GetMonthCardNum + 1) + "天";
                num.text = DiamondNum[SaveLoad.GetMonthCardNum] + "钻石";
            }
            else if (SaveLoad.GetMonthCardNum > 0)
            {
                day.text = "第" + SaveLoad.GetMonthCardNum + "天";
                num.text = DiamondNum[SaveLoad.GetMonthCardNum - 1] + "钻石";
            }

        }
        else
        {
            day.text = "总价值";
            num.text = diamondNum + "钻石";
        }
    }
    /// <summary>
    /// Four states. Unbought shows the buy caption. A claimable day shows an enabled claim caption.
    /// A day already claimed shows a disabled gray button, the get marker shown, and the dian
    /// marker hidden. Anything else, such as a counter that has reached 30, shows the buy caption
    /// again.
    /// </summary>
    void BtnShow()
    {
        if (SaveLoad.IsGetTodayMonthCard == 0 && SaveLoad.GetMonthCardNum == -1)
        {
            btnLabel.text = BtnLabel[select];
            if (select == 0)
            {
                Label.SetActive(true);
            }
            else
            {
                Label.SetActive(false);
            }  
            get.SetActive(false);
            btnGet.enabled = true;
            btnGet.GetComponent<UISprite>().color = Color.white;
            btnGet.transform.Find("dian").gameObject.SetActive(true);

        }
        else if (SaveLoad.GetMonthCardNum < 30 && SaveLoad.IsGetTodayMonthCard == 0)
        {
            btnLabel.text = "立即领取";
            Label.SetActive(false);
            get.SetActive(false);
            btnGet.enabled = true;
            btnGet.GetComponent<UISprite>().color = Color.white;
            btnGet.transform.Find("dian").gameObject.SetActive(true);
        }
        else if (SaveLoad.IsGetTodayMonthCard == 1 && SaveLoad.GetMonthCardNum < 30)
        {
            btnLabel.text = "立即领取";
            Label.SetActive(false);
            get.SetActive(true);
            btnGet.enabled = false;
            btnGet.GetComponent<UISprite>().color = Color.gray;
            btnGet.transform.Find("dian").gameObject.SetActive(false);
        }
        else
        {
            
            btnLabel.text = BtnLabel[select];
            if (select == 0)
            {
                Label.SetActive(true);
            }
            else
            {
                Label.SetActive(false);
            }  
            get.SetActive(false);
            btnGet.enabled = true;
            btnGet.GetComponent<UISprite>().color = Color.white;
            btnGet.transform.Find("dian").gameObject.SetActive(true);
        }
    }

    void DetailsShow()
    {
        // Days 2–10, 11–20 and 21–30 are described by slots 0, 10 and 20 only. The 5900 figure is
        // fixed text and is not derived from the table.
        StringBuilder t = new StringBuilder("18元首次获得[00ff00]");
        t.Append(DiamondNum[0].ToString());
        t.Append("[ffffff]钻石,之后30天额外获得[ffff00]5900钻石[ffffff]\n第2天--第10天：每日返还[00ff00]");
        t.Append(DiamondNum[0].ToString());
        t.Append("[ffffff]钻石\n第11天--第20天：每日返还[00ff00]");
        t.Append(DiamondNum[10].ToString());
        t.Append("[ffffff]钻石\n第21天--第30天：每日返还[00ff00]");
        t.Append(DiamondNum[20].ToString());
        t.Append("[ffffff]钻石");
        details.text = t.ToString();

        // The sum of all 30 slots feeds both the total label and UpdateShow's non-claim view.
        diamondNum = 0;
        for (int i = 0; i < DiamondNum.Length; i++)
        {
            diamondNum = diamondNum + DiamondNum[i];
        }
        total.text = diamondNum.ToString();
    }

    /// <summary>
    /// Starts the claim cycle at day 0 with nothing claimed today, saves both values, and refreshes
    /// the button and labels.
    /// </summary>
    public void GetSMS()
    {
        SaveLoad.GetMonthCardNum = 0;
        SaveLoad.IsGetTodayMonthCard = 0;
        SaveLoad.SaveIsGetTodayMonthCard();
        SaveLoad._instance.SaveGetMonthCardNum();
        UpdateShow();
    }

    void OnGet()
    {
        if (btnLabel.text == "立即领取")
        {
            if (SaveLoad.GetMonthCardNum < 30)
            {
                // A counter of 4 becomes 5 here, so the grant and the popup below use
                // DiamondNum[4], the reward for day 5.
                SaveLoad.GetMonthCardNum++;
                SaveLoad.IsGetTodayMonthCard = 1;
                TopBar._instance.OnDiamond(DiamondNum[SaveLoad.GetMonthCardNum-1]);

                // Every slot of the shared popup arrays is zeroed, so only the diamond entry in
                // slot 0 is shown.
                for (int i = 0; i < GetTS.num.Length; i++)
                {
                    GetTS.num[i] = 0;
                }
                GetTS.type[0] = "钻石";
                GetTS.num[0] = DiamondNum[SaveLoad.GetMonthCardNum - 1];
                TopBar._instance.TS.SetActive(true);


                SaveLoad.SaveIsGetTodayMonthCard();
                SaveLoad._instance.SaveGetMonthCardNum();
                UpdateShow();
            }
            // Runs whether or not a day was granted.
            SignInUI._instance.PointShow();

        }
        else
        {
            SMSsuccess._instance.OnIOSCall("18");//18
        }
    }


    void ReandJson()
    {
        string data = Resources.Load(string.Empty + "MonthCard").ToString();
        var jsonNode = JSON.Parse(data);
        var itemArray = jsonNode.AsArray;

        foreach (JSONNode item in itemArray)
        {
            // IDs are 1-based and must lie in 1..30 to fit the array.
            DiamondNum[item["ID"].AsInt - 1] = item["Diamond"].AsInt;
        }
    }
}
