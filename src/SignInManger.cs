/*
 * Builds the monthly sign-in reward grid from the DaySignRew JSON resource and lets the player
 * claim one entry per sign-in. Start runs ReandJson, which clones one goods prefab per entry,
 * sizes its icon and marks the first SaveLoad.NowSign entries as already claimed. Start then sets
 * the button state and day count, and wires the button to OnSignIn. OnSignIn advances and saves
 * the sign-in counters, and BtnGet grants the first unclaimed entry through TopBar. The two then
 * ask this component, SignInUI and AddUpManger to refresh their displays.
 */
using UnityEngine;
using System;
using SimpleJSON;//必须导入的类（在SimpleJson.cs文件中）
using LoaderLib;

public class SignInManger : MonoBehaviour {
    /// <summary>
    /// Slot index is the entry's JSON ID minus one, so ID 1 lands in slot 0 and an ID outside 1..31
    /// throws on assignment. Slots with no matching ID stay null, and BtnGet skips them.
    /// </summary>
    private GameObject[] Goods = new GameObject[31];
    //设置btn  本月签到第几天
    private UIButton btnSign;
    private UILabel dayNum;

    /// <summary>
    /// Prefab cloned once per reward entry; it needs a UISprite plus award, Label and DH children,
    /// which ReandJson and BtnGet look up by name.
    /// </summary>
    public GameObject goods;
    private UIGrid grid;

    void Awake()
    {
        // Children are resolved in Awake so they exist before Start builds the grid; a missing
        // child path makes GetComponent throw here.
        btnSign = transform.Find("btnSign").GetComponent<UIButton>();
        dayNum = transform.Find("dayNum").GetComponent<UILabel>();
        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
    }
    // Use this for initialization
    void Start() {
        // The grid is built from the saved NowSign before the button state is computed. The click
        // handler is bound by the method name string, so OnSignIn must keep that name.
        ReandJson();
        UpdateShow();
        btnSign.onClick.Add(new EventDelegate(this, "OnSignIn"));
    }
    /// <summary>
    /// A day is available when today's day of month exceeds NowSign and fewer than 31 days are
    /// signed; on the 10th with NowSign 7, 10 - 7 = 3 &gt; 0, so it is available. With YQ 0 an
    /// available day shows Label. With any other YQ it shows BQ, which OnSignIn reads to choose the
    /// diamond path. With YQ nonzero and no available day, the button is disabled and grayed. With
    /// YQ 0 and no available day, nothing here changes the button.
    /// </summary>
    void BtnShow(){
        if (SaveLoad.YQ == 0)
        {
            if (DateTime.Now.Day - SaveLoad.NowSign > 0 && SaveLoad.NowSign < 31)
            {
                btnSign.enabled = true;
                btnSign.defaultColor = Color.white;
                btnSign.GetComponent<UISprite>().color = Color.white;
                btnSign.transform.Find("Label").gameObject.SetActive(true);
                btnSign.transform.Find("BQ").gameObject.SetActive(false);
                btnSign.transform.Find("dian").gameObject.SetActive(true);
            }
        }
        else {
            if (DateTime.Now.Day - SaveLoad.NowSign > 0 && SaveLoad.NowSign < 31)
            {
                btnSign.enabled = true;
                btnSign.defaultColor = Color.white;
                btnSign.GetComponent<UISprite>().color = Color.white;
                btnSign.transform.Find("Label").gameObject.SetActive(false);
                btnSign.transform.Find("BQ").gameObject.SetActive(true);
                btnSign.transform.Find("dian").gameObject.SetActive(true);
            }
            else
            {
                btnSign.enabled = false;
                btnSign.defaultColor = Color.gray;
                btnSign.GetComponent<UISprite>().color = Color.gray;
                btnSign.transform.Find("Label").gameObject.SetActive(true);
                btnSign.transform.Find("BQ").gameObject.SetActive(false);
                btnSign.transform.Find("dian").gameObject.SetActive(false);
            }
        }
    }
    void UpdateShow()
    {
        //签到按钮按下与否
        BtnShow();
        //本月签到天数
        dayNum.text = "本月已签到" + SaveLoad.NowSign + "天";
    }
    void Update() {
    }
    //领取物品
    void BtnGet()
    {

        // Walks Goods in slot order and claims only the first tile whose DH child is inactive,
        // then breaks out. Unclaimed tiles hide DH in ReandJson, so if two days were signed when
        // the grid was built, the third tile is granted next.
        foreach (GameObject go in Goods)
        {
            if (go != null)
            {
                if (!go.transform.Find("DH").gameObject.activeSelf)
                {
                    // Activating DH both plays its tween and marks the tile as claimed for the
                    // next BtnGet call.
                    go.transform.Find("DH").gameObject.SetActive(true);
                    go.transform.Find("DH").gameObject.GetComponent<TweenScale>().PlayForward();
                    go.GetComponent<UISprite>().color = Color.grey;
                    //物品飞行
                    GetTS.type[0] = go.transform.Find("award").GetComponent<UISprite>().spriteName;
                    // The amount comes from the tile's Label text, which ReandJson filled from
                    // Jlsl; non-numeric text makes Int32.Parse throw before anything is granted.
                    GetTS.num[0] = Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text);
                    // GetTS slot 0 is filled before TS is activated, so TS sees this reward's
                    // sprite and count.
                    TopBar._instance.TS.SetActive(true);
                    // The award sprite name picks the TopBar method that receives the amount. A
                    // name not listed still fills GetTS and shows TS but grants nothing.
                    switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
                    {
                        case "金币":
                            TopBar._instance.OnGold(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "扫荡卷":
                            TopBar._instance.OnSDJ(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "医疗包":
                            TopBar._instance.OnMedikit(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "手雷":
                            TopBar._instance.OnGrenades(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "火力压制":
                            TopBar._instance.OnAirstrike(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "强化芯片":
                            TopBar._instance.OnChip(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "体力":
                            TopBar._instance.OnEnergy(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                        case "钻石":
                            TopBar._instance.OnDiamond(Int32.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                            break;
                    }
                    break;
                }
            }
        }
        // Refreshes SignInUI's markers because NowSign and AddUpSign changed; SignInUI._instance
        // must already be set.
        SignInUI._instance.PointShow();
    }
    //签到按键
    void OnSignIn()
    {
        // An active BQ child means BtnShow ran with YQ nonzero, so this sign-in costs diamonds;
        // otherwise it is the free path.
        if (btnSign.transform.Find("BQ").gameObject.activeSelf)
        {
            //加天
            if (SaveLoad.diamond >= 20)
            {
                // With exactly 20 diamonds the claim proceeds and leaves 0. Below 20, the top-up
                // panel opens with type 2 and no counter changes.
                TopBar._instance.OnDiamond(-20);
                SaveLoad.NowSign++;

                SaveLoad.AddUpSign += 1;
                SaveLoad._instance.SaveAddUpSign();

                SaveLoad._instance.SaveNowSign(SaveLoad.NowSign);
                BtnGet();
            }
            else
            {
                TopUpUI.type = 2;
                TopBar._instance.topUpUI.SetActive(true);
            }    
        }
        else {
            // Setting YQ to 2 and saving it makes every later BtnShow take the nonzero branch, so
            // the free path is used once.
            SaveLoad.YQ = 2;
            SaveLoad._instance.SaveYQ();
            //加天
            SaveLoad.NowSign++;
            SaveLoad.AddUpSign += 1;
            SaveLoad._instance.SaveAddUpSign();

            SaveLoad._instance.SaveNowSign(SaveLoad.NowSign);
            BtnGet();
        }
        // Both displays refresh on every path, including when only the top-up panel was opened.
        UpdateShow();
        AddUpManger._instance.UpdateShow();
    }
    /// <summary>
    /// Parses the DaySignRew text asset as a JSON array and clones one tile per element. JL is the
    /// icon sprite name, Jlsl the count text and ID the Goods slot. If the resource is missing,
    /// Load returns null and ToString throws.
    /// </summary>
    void ReandJson() { 
        string s = Resources.Load("DaySignRew").ToString();
        JSONNode N = JSON.Parse(s);
        JSONArray data = N.AsArray;
        int i = 0;
        foreach (JSONNode dayinfo in data)
        {
            GameObject go = (GameObject)GameObject.Instantiate(goods);
            // Tiles start at zero position under the grid and are scaled to 0.8. Reposition at the
            // end lays them out.
            go.transform.parent = grid.gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1);


            go.transform.Find("award").GetComponent<UISprite>().spriteName = (string)dayinfo["JL"];
            // Icon width is a fraction of the tile width, and height keeps the atlas sprite's
            // aspect ratio. Take a 100-wide tile with 医疗包: width = 100/4*3 = 75. An atlas sprite
            // 40 wide and 60 high then gives (int)(60/40*75) = 112. 金币 uses three fifths, 扫荡卷 and
            // 火力压制 use full width, and unlisted names keep the prefab size.
            switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
            {
                case "金币":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 5 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "扫荡卷":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "医疗包":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "手雷":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "火力压制":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "强化芯片":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "体力":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "钻石":
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)(((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width) * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
            }
            
            go.transform.Find("Label").GetComponent<UILabel>().text = (string)dayinfo["Jlsl"];

            // i counts entries in JSON order. With NowSign 2, entries 0 and 1 keep DH active at
            // full scale and are grayed; later entries hide DH, the unclaimed marker BtnGet looks
            // for.
            if (i < SaveLoad.NowSign)
            {
                go.transform.Find("DH").localScale = new Vector3(1, 1, 1);
                go.GetComponent<UISprite>().color = Color.grey;
            }
            else 
            {
                go.transform.Find("DH").gameObject.SetActive(false);
            }
            Goods[dayinfo["ID"].AsInt - 1] = go;
            i++;
        }
        grid.Reposition();
    }
}
