/*
 * Runs a 7-day card panel in the same way as the monthly one. The seven daily diamond amounts come
 * from the WeekCard resource, and the panel shows them one by one with their sum. It switches the
 * button between buy, claim and claimed-today, and grants one day per claim. Progress is kept in
 * SaveLoad.GetWeekCardNum and SaveLoad.IsGetTodayWeekCard. GetWeekCardNum is -1 before purchase
 * and otherwise counts the days claimed. GetSMS resets the state so claiming can start, and OnGet
 * advances it. Start loads the table before any display step.
 */
using UnityEngine;
using SimpleJSON;
using System.Text;
using Lib;

public class VipWeekManger : MonoBehaviour {

    public static VipWeekManger _instance;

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
    private int[] DiamondNum = new int[7];

    /// <summary>
    /// Index into BtnLabel: 1 when SaveLoad.OperatorID is below 1, otherwise 0. The value 0 also
    /// shows the extra Label object.
    /// </summary>
    private int select;
    private string[] BtnLabel = { "购买", "立即抢购" };
    void Awake()
    {
        _instance = this;

        if (SaveLoad.OperatorID < 1)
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
        // The table must be filled before DetailsShow sums it, and that sum must exist before
        // UpdateShow shows the total view.
        ReandJson();
        DetailsShow();
        UpdateShow();
        btnGet.onClick.Add(new EventDelegate(this, "OnGet"));
    }
    void UpdateShow()
    {
        BtnShow();

        // Relies on the caption BtnShow has just written.
        if (btnLabel.text=="立即领取")
        {
            if (SaveLoad.IsGetTodayWeekCard == 0)
            {
                // The next day is still claimable. A counter of 2 shows day 3 and DiamondNum[2].
                day.text = "第" + (SaveLoad.GetWeekCardNum + 1) + "天";
                num.text = DiamondNum[SaveLoad.GetWeekCardNum] + "钻石";
                
            }
            else if (SaveLoad.GetWeekCardNum > 0)
            {
                day.text = "第" + SaveLoad.GetWeekCardNum + "天";
                num.text = DiamondNum[SaveLoad.GetWeekCardNum - 1] + "钻石";
                
            }

        }
        else
        {
            day.text = "总价值";
            num.text = diamondNum + "钻石";
        }
    }
    /// <summary>
    /// The first branch is the unbought state. The second is a claimable day. The third is a
    /// claimed day, with a gray disabled button, the get marker on and dian off. Any other state,
    /// such as a counter of 7, falls back to the buy caption.
    /// </summary>
    void BtnShow()
    { 
        if (SaveLoad.IsGetTodayWeekCard == 0 && SaveLoad.GetWeekCardNum == -1  )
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
        else if (SaveLoad.GetWeekCardNum < 7 && SaveLoad.IsGetTodayWeekCard == 0)
        {
            btnLabel.text = "立即领取";
            Label.SetActive(false);
            get.SetActive(false);
            btnGet.enabled = true;
            btnGet.GetComponent<UISprite>().color = Color.white;
            btnGet.transform.Find("dian").gameObject.SetActive(true);
        }
        else if (SaveLoad.IsGetTodayWeekCard == 1 && SaveLoad.GetWeekCardNum < 7)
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

        // Unlike the monthly panel, each of days 2–7 is listed from its own slot, 1 through 6. The
        // 2700 figure is fixed text, not computed.
        StringBuilder t = new StringBuilder("8元首次获得[00ff00]");
        t.Append(DiamondNum[0].ToString());
        t.Append("[ffffff]钻石,之后7天额外获得[ffff00]2700[ffffff]钻石\n第2天：返还[00ff00]");
        t.Append(DiamondNum[1].ToString());
        t.Append("[ffffff]钻石    第3天：返还[00ff00]");
        t.Append(DiamondNum[2].ToString());
        t.Append("[ffffff]钻石\n第4天：返还[00ff00]");
        t.Append(DiamondNum[3].ToString());
        t.Append("[ffffff]钻石    第5天：返还[00ff00]");
        t.Append(DiamondNum[4].ToString());
        t.Append("[ffffff]钻石\n第6天：返还[00ff00]");
        t.Append(DiamondNum[5].ToString());
        t.Append("[ffffff]钻石    第7天：返还[00ff00]");
        t.Append(DiamondNum[6].ToString());
        t.Append("[ffffff]钻石");
        details.text = t.ToString();

        // The sum of all seven slots is shown in the total label and reused by UpdateShow.
        diamondNum = 0;
        for (int i = 0; i < DiamondNum.Length; i++)
        {
            diamondNum = diamondNum + DiamondNum[i];
        }
        total.text = diamondNum.ToString();
    }

    /// <summary>
    /// Puts the card at day 0 with nothing claimed today, saves both values, and redraws.
    /// </summary>
    public void GetSMS()
    {
        SaveLoad.GetWeekCardNum = 0;
        SaveLoad.IsGetTodayWeekCard = 0;
        SaveLoad.SaveIsGetTodayWeekCard();
        SaveLoad._instance.SaveGetWeekCardNum();
        UpdateShow();
    }

    void OnGet()
    {
        if (btnLabel.text == "立即领取")
        {
            // The guard stops the counter passing 7 and keeps the index below within 0..6.
            if (SaveLoad.GetWeekCardNum < 7)
            {
                // A counter of 6 becomes 7 here, so DiamondNum[6], the day-7 reward, is granted
                // and shown.
                SaveLoad.GetWeekCardNum++;
                SaveLoad.IsGetTodayWeekCard = 1;
                TopBar._instance.OnDiamond(DiamondNum[SaveLoad.GetWeekCardNum - 1]);
                // Clears every popup count so that only slot 0 carries the diamond amount.
                for (int i = 0; i < GetTS.num.Length; i++)
                {
                    GetTS.num[i] = 0;
                }
                GetTS.type[0] = "钻石";
                GetTS.num[0] = DiamondNum[SaveLoad.GetWeekCardNum - 1];
                TopBar._instance.TS.SetActive(true);


                // The values are saved only after they are updated, and UpdateShow then moves the
                // button to its claimed-today state.
                SaveLoad.SaveIsGetTodayWeekCard();
                SaveLoad._instance.SaveGetWeekCardNum();
                UpdateShow();
            }
            // Called even when the counter is already 7 and nothing was granted.
            SignInUI._instance.PointShow();

        }
        else
        {

            // With any caption other than the claim caption, the click sends this purchase id
            // instead of granting diamonds.
            SMSsuccess._instance.OnIOSCall("17");
        }
    }


    void ReandJson()
    {

        string data = Resources.Load(string.Empty + "WeekCard").ToString();
        var jsonNode = JSON.Parse(data);
        var itemArray = jsonNode.AsArray;

        foreach (JSONNode item in itemArray)
        {
            // IDs are 1-based and must fall within 1..7 to index the array.
            DiamondNum[item["ID"].AsInt - 1] = item["Diamond"].AsInt;
        }

    }
}
