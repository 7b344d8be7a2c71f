/*
 * Builds and refreshes a panel of eight top-up reward cards. Awake parses the Rebate text resource
 * as a JSON array and clones one card per entry into the grid, storing its threshold, payout and
 * object at slot ID minus one. Each card's button is bound by name to one of OnM1Click to
 * OnM8Click, which record the slot and then either pay out through OnBuyClick or open the top-up
 * UI. UpdateShow redraws every card from SaveLoad.AddDiamond and the claimed flags in
 * SaveLoad.buyLQ whenever the panel is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class FlManger : MonoBehaviour
{
    public static FlManger _instance;
    private UIGrid grid;
    public GameObject card;
    /// <summary>
    /// buy, ru and chu are parallel: slot n holds the card, required total and payout for the JSON
    /// entry with ID n+1.
    /// </summary>
    private GameObject[] buy = new GameObject[8];
    private int[] ru = new int[8];
    private int[] chu = new int[8];
    private int buyID;
    public GameObject topUpUI;
    public GameObject TS;


    void Awake()
    {
        _instance = this;
        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        // Unity runs Awake before the first OnEnable, so the cards exist before UpdateShow first
        // reads buy.
        ReandJson();
    }

    void OnEnable()
    {

        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }

        UpdateShow();
    }

    private void ReandJson()
    {
        string jsonString = Resources.Load("Rebate").ToString();

        JSONNode jsonachievement = JSON.Parse(jsonString);

        JSONArray arrayId = jsonachievement.AsArray;
        foreach (JSONNode node in arrayId)
        {
            GameObject pagepath = NGUITools.AddChild(grid.gameObject, card);

            // IDs are 1-based; an ID outside 1 to 8 throws IndexOutOfRangeException on these
            // arrays.
            ru[node["ID"].AsInt - 1] = node["ru"].AsInt;
            pagepath.transform.Find("ReturnNum").GetComponent<UILabel>().text = node["fan"];

            // The handler is found by name, so ID 3 yields "OnM3Click"; renaming those methods
            // breaks the binding.
            EventDelegate del = new EventDelegate(this, "OnM" + node["ID"] + "Click");

            buy[node["ID"].AsInt - 1] = pagepath.gameObject;
            buy[node["ID"].AsInt - 1].transform.Find("BtnTopUp").GetComponent<UIButton>().onClick.Add(del);

            chu[node["ID"].AsInt - 1] = node["fan"].AsInt;
        }

        grid.Reposition();
    }

    public void UpdateShow()
    {
        // Expects the JSON to have filled all eight slots; an unfilled slot leaves buy[i] null and
        // this lookup throws.
        for (int i = 0; i < 8; i++)
        {
            // Every card is first reset to the unclaimed look, so each refresh rebuilds its state
            // rather than keeping the last one.
            buy[i].transform.Find("BtnTopUp").GetComponent<UISprite>().spriteName = "btn_buy1";
            buy[i].transform.Find("BtnTopUp").GetComponent<UIButton>().normalSprite = "btn_buy1";
            buy[i].transform.Find("BtnTopUp/Label").gameObject.SetActive (true);
            buy[i].transform.Find("BtnTopUp/Label1").gameObject.SetActive(false);
            buy[i].transform.Find("BtnTopUp").GetComponent<UIButton>().enabled = true;

            if (SaveLoad.AddDiamond >= ru[i])
            {
                buy[i].transform.Find("BtnTopUp/Label").GetComponent<UILabel>().text = "领取";
                buy[i].transform.Find("BtnTopUp/dian").gameObject.SetActive(true);
                SignManger._intance.OnJC();
            }
            else
            {
                buy[i].transform.Find("BtnTopUp/Label").GetComponent<UILabel>().text = "未完成";
                buy[i].transform.Find("BtnTopUp/dian").gameObject.SetActive(false);
                SignManger._intance.OnJC();
            }

            // Tested after the threshold, so a claimed card shows the claimed look whatever its
            // progress.
            if (SaveLoad.buyLQ[i] == 1)
            {
                buy[i].transform.Find("BtnTopUp").GetComponent<UISprite>().spriteName = "btn_buy2";
                buy[i].transform.Find("BtnTopUp").GetComponent<UIButton>().normalSprite = "btn_buy2";
                buy[i].transform.Find("BtnTopUp/Label").gameObject.SetActive(false);
                buy[i].transform.Find("BtnTopUp/Label1").gameObject.SetActive(true);
                buy[i].transform.Find("BtnTopUp").GetComponent<UIButton>().enabled = false;
                buy[i].transform.Find("BtnTopUp/dian").gameObject.SetActive(false);
                SignManger._intance.OnJC();
            }

            // Progress text is capped at the threshold: with AddDiamond 250 and ru 100 this writes
            // "250 / 100" and the next line overwrites it with "100 / 100"; with 50 it stays "50 /
            // 100".
            buy[i].transform.Find("TopUpNum").GetComponent<UILabel>().text = SaveLoad.AddDiamond + " / " + ru[i];
            if (SaveLoad.AddDiamond > ru[i]) buy[i].transform.Find("TopUpNum").GetComponent<UILabel>().text = ru[i] + " / " + ru[i];
        }

    }

    void OnM1Click()
    {
        // The eight handlers differ only in this index; reaching the threshold exactly pays out,
        // and falling short opens the top-up UI with TopUpUI.type set to 2.
        buyID = 0;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM2Click()
    {
        buyID = 1;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM3Click()
    {
        buyID = 2;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM4Click()
    {
        buyID = 3;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM5Click()
    {
        buyID = 4;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM6Click()
    {
        buyID = 5;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM7Click()
    {
        buyID = 6;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }
    void OnM8Click()
    {
        buyID = 7;
        if (SaveLoad.AddDiamond >= ru[buyID])
        {
            OnBuyClick();
        }
        else
        {
            TopUpUI.type = 2;
            topUpUI.SetActive(true);
        }
    }

    void OnBuyClick()
    {
        // GetTS slot 0, which OnEnable cleared, is filled before TS is activated.
        GetTS.type[0] = "钻石";
        GetTS.num[0] = chu[buyID];
        TS.SetActive(true);
        // Credits the payout through TopBar, then applies the same claimed look UpdateShow uses
        // for buyLQ 1.
        TopBar._instance.OnDiamond(chu[buyID]);
        buy[buyID].transform.Find("BtnTopUp").GetComponent<UISprite>().spriteName = "btn_buy2";
        buy[buyID].transform.Find("BtnTopUp").GetComponent<UIButton>().normalSprite = "btn_buy2";
        buy[buyID].transform.Find("BtnTopUp/Label").gameObject.SetActive(false);
        buy[buyID].transform.Find("BtnTopUp/Label1").gameObject.SetActive(true);
        buy[buyID].transform.Find("BtnTopUp").GetComponent<UIButton>().enabled = false;
        buy[buyID].transform.Find("BtnTopUp/dian").gameObject.SetActive(false);
        // Both the flag UpdateShow reads and the saved copy are updated for this slot.
        SaveLoad.buyLQ[buyID] = 1;
        SaveLoad._instance.SaveBuyLQ(buyID);
        SignManger._intance.OnJC();
    }


    /// <summary>
    /// Disables the given card's button and hides its marker after a 0.2 second delay; it runs only
    /// if started with StartCoroutine.
    /// </summary>
    IEnumerator WaitAndPrint(int i)
    {
        yield return new WaitForSeconds(0.2f);

        buy[i].transform.Find("BtnTopUp").GetComponent<UIButton>().enabled = false;
        buy[i].transform.Find("BtnTopUp/dian").gameObject.SetActive(false);
        SignManger._intance.OnJC();
    }

}
