/*
 * Runs the daily sign-in panel: on Start it builds one reward cell for each entry of the
 * DaySignRew JSON resource and greys the ones already claimed, and three click handlers then claim
 * the next unclaimed cell. The static qian flag, the saved count SaveLoad.NowSign and the local
 * counters nowqds and nowbqs are shared by all handlers. Each claim increments nowqds, saves it,
 * sets SaveLoad.YQ to 2, sends OnJC to the parent and grants the cell's reward through TopBar. The
 * normal sign grants the listed amount and the VIP sign doubles it. The makeup sign costs 20
 * diamonds and uses up one missed day, and Update hides the ts child about one second after it is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MrqdManger : MonoBehaviour {
    public GameObject wt;
    public GameObject WP;
    public UIGrid gri;
    public UILabel nowQd;
    public UILabel nowBq;
    public GameObject TS;
    /// <summary>
    /// Static, so the signed-today state outlives this panel being disabled, re-enabled or
    /// recreated; both sign handlers set it to true, OnEnable and Start read it, and nothing in
    /// this class sets it back to false.
    /// </summary>
    public static bool qian = false;
    /// <summary>
    /// Reward cells are stored at JSON ID minus one, so IDs must lie in 1..31 or ReandJson throws;
    /// slots with no matching ID stay null and the claim loops skip them.
    /// </summary>
    private GameObject[] gock = new GameObject[31];
    private UIButton btnNowQd;
    private UIButton btnDoubleQd;
    private UIButton btnBQ;
    /// <summary>
    /// Count of claimed days, copied from SaveLoad.NowSign in Start and raised by one on every
    /// claim; ReandJson draws the first nowqds cells as claimed.
    /// </summary>
    private int nowqds;
    /// <summary>
    /// Missed days still open for makeup, computed once in Start and lowered only by OnBQClick.
    /// </summary>
    private int nowbqs;
    private SimpleJSON.JSONArray jsoarr;
    /// <summary>
    /// Seconds that ts has been visible; only Update advances it and resets it.
    /// </summary>
    private float time;
    GameObject ts;

    //补签扣费框
    public GameObject topUpUI;

    /// <summary>
    /// Child paths are resolved once here, and OnEnable, which runs after Awake, already relies on
    /// these button references.
    /// </summary>
    void Awake()
    {
        btnNowQd = transform.Find("BG/QD").GetComponent<UIButton>();
        btnDoubleQd = transform.Find("BG/QD2").GetComponent<UIButton>();
        btnBQ = transform.Find("BG/BQ").GetComponent<UIButton>();
        ts = transform.Find("TS").gameObject;
    }

	// Use this for initialization
	void OnEnable () {
        // Both sign buttons and their dian markers are live only while today is unsigned.
        btnNowQd.enabled = !qian;
        btnDoubleQd.enabled = !qian;
        btnNowQd.transform.Find("dian").gameObject.SetActive(!qian);
        btnDoubleQd.transform.Find("dian").gameObject.SetActive(!qian);

        // Clears the first five GetTS.num entries each time the panel is shown, so a later claim
        // leaves only the slot-0 entry it writes.
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }

        if (qian)
        {
            btnNowQd.gameObject.GetComponent<UISprite>().color = Color.gray;
            btnDoubleQd.gameObject.GetComponent<UISprite>().color = Color.gray;
            btnNowQd.enabled = false;
            btnDoubleQd.enabled = false;
            btnNowQd.transform.Find("dian").gameObject.SetActive(false);
            btnDoubleQd.transform.Find("dian").gameObject.SetActive(false);
        }

        // Past 24 signed days, wt is moved up by 76 units. The y < 50 check stops later enables
        // from moving it again: for example, y 0 becomes 76 and the next enable skips the move.
        if (SaveLoad.NowSign > 24)
        {
            if (wt.transform.localPosition.y < 50)
            {
                wt.transform.localPosition += new Vector3(0, 76, 0);
            }
        }
    }

    void Start ()
    {
        // Start runs once per component, so the grid is built only once; later enables only
        // refresh the buttons in OnEnable.
        nowqds = SaveLoad.NowSign;
        nowQd.text = nowqds.ToString() + "次";
        ReandJson();
        if (!qian)
        {
            // Missed days equal the day of the month minus the days signed, minus one more while
            // today is unsigned, because today can still be claimed normally. On day 10 with 6
            // signs this gives 10-6-1 = 3 when unsigned and 10-6 = 4 when the 6 already include
            // today.
            nowbqs = System.DateTime.Now.Day - nowqds - 1;
        }
        else
        {
            nowbqs = System.DateTime.Now.Day - nowqds;
        }
        
        nowBq.text = nowbqs.ToString() + "次";
        // With nothing to make up, the makeup button starts disabled and grey; OnBQClick does the
        // same when its count drops to zero.
        if (nowbqs == 0)
        {
            //btnBQ设置成为灰色且不能点击 
            btnBQ.enabled = false;
            btnBQ.gameObject.GetComponent<UISprite>().color = Color.gray;
        }
    }
	
	// Update is called once per frame
	void Update () {
	    // Hides ts once it has been visible for more than one second of frame time, then resets
	    // the timer for the next showing; the timer does not run while ts is hidden.
	    if (ts.activeSelf)
        {
            time += Time.deltaTime;
            if (time > 1)
            {
                ts.SetActive(false);
                time = 0;
            }
        }
	}

    /// <summary>
    /// 每日签到
    /// </summary>
    private void ReandJson()
    {
        // Each element of the JSON array needs JL (the award sprite name), Jlsl (the amount as
        // integer text) and ID (the gock slot plus one).
        string path = "";
        path = "DaySignRew";
        // ToString on the loaded text asset yields its contents; if no resource exists at this
        // path, Resources.Load returns null and this line throws.
        string s = Resources.Load(path).ToString();
        SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(s);
        SimpleJSON.JSONArray jsonArray = jsonNode.AsArray;
        jsoarr = jsonArray;
        int i = 0;
        foreach (SimpleJSON.JSONNode n in jsonArray)
        {
            // Each cell is a copy of WP parented to the gri grid; its position is zeroed here
            // because gri.Reposition at the end lays all cells out.
            GameObject go = Instantiate(WP) as GameObject;
            //设置父子关系
            go.transform.parent = gri.gameObject.transform;
            //设置自身状态
            go.transform.localPosition = Vector3.zero;
            // Scale is reset to one after re-parenting so the cell keeps its prefab size under the
            // grid.
            go.transform.localScale = new Vector3(1, 1, 1);
            //设置奖励物品图标
            go.transform.Find("award").GetComponent<UISprite>().spriteName = (string)n["JL"];
            //设置图片缩放
            
            switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
            {
                // Award width is a fraction of the cell sprite's width (3/5 here, the full width
                // for two names, 3/4 for the rest), and height keeps the atlas sprite's aspect
                // ratio. A 100-wide cell gives width 60 here; with a 40x30 atlas sprite the height
                // is 30/40*60 = 45.
                case "金币":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 5 * 3);
                    // The int casts truncate, so fractional sizes round down.
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "扫荡卷":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "医疗包":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "手雷":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "火力压制":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "强化芯片":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "体力":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                case "钻石":
                    //图片是矩形需要调整下比例
                    go.transform.Find("award").GetComponent<UISprite>().width = (int)(go.GetComponent<UISprite>().localSize.x / 4 * 3);
                    go.transform.Find("award").GetComponent<UISprite>().height = (int)((float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().height / (float)go.transform.Find("award").GetComponent<UISprite>().GetAtlasSprite().width * go.transform.Find("award").GetComponent<UISprite>().width);
                    break;
                // Any other sprite name keeps the award size from the prefab.
                default:
                    break;
            }

            //设置数量
            go.transform.Find("Label").GetComponent<UILabel>().text = (string)n["Jlsl"];
            //判断状态
            if (i < nowqds)
            {
                // Cells before position nowqds count as claimed: DH is shown at full scale and the
                // cell is greyed.
                go.transform.Find("DH").localScale = new Vector3(1, 1, 1);
                go.GetComponent<UISprite>().color = Color.grey;
            }
            else
            {
                // An inactive DH marks a cell as unclaimed, which is the mark the claim handlers
                // search for.
                go.transform.Find("DH").gameObject.SetActive(false);
            }
            // i follows array order while the slot follows ID, so the claimed state depends on
            // file order and gock on ID order.
            gock[n["ID"].AsInt - 1] = go.gameObject;
            i++;
        }
        // Lays out all cells added above under gri.
        gri.Reposition();
    }

    /// <summary>
    /// Normal sign, guarded by qian so it acts once per day; it claims the first unclaimed cell at
    /// the amount shown on its label.
    /// </summary>
    public void OnQdClick()
    {
        if (!qian)
        {
            qian = true;
            //以下执行逻辑需要 并且ui上显示特效
            //设置按钮
            //按钮独特效 显示灰色 无法点击
            btnNowQd.enabled = false;
            btnDoubleQd.enabled = false;
            btnNowQd.transform.Find("dian").gameObject.SetActive(false);
            btnDoubleQd.transform.Find("dian").gameObject.SetActive(false);
            btnNowQd.gameObject.GetComponent<UISprite>().color = Color.gray;
            btnDoubleQd.gameObject.GetComponent<UISprite>().color = Color.gray;
            //下一个物品刷新为显示
            nowqds++;
            // The new count is saved at once, so the next session's Start and ReandJson treat
            // today's cell as claimed.
            SaveLoad._instance.SaveNowSign(nowqds);
            SaveLoad.YQ = 2;
            SaveLoad._instance.SaveYQ();
           
            //发送信息重置功能
            gameObject.transform.parent.SendMessage("OnJC");
            //图标变灰，描边上一个已经筛子
            nowQd.text = nowqds.ToString() + "次";

            // Claims the first cell in gock order whose DH is inactive; the break after granting
            // limits each click to one cell, and if no such cell exists nothing is granted.
            foreach (GameObject go in gock)
            {
                if (go != null)
                {
                    if (!go.transform.Find("DH").gameObject.activeSelf)
                    {
                        go.transform.Find("DH").gameObject.SetActive(true);
                        go.transform.Find("DH").gameObject.GetComponent<TweenScale>().PlayForward();
                        // The cell is greyed 0.2 seconds later through WaitAndPrint, while the DH
                        // scale tween starts now.
                        StartCoroutine(WaitAndPrint(0.2f, go));
                        //增加金币

                        GetTS.type[0] = go.transform.Find("award").GetComponent<UISprite>().spriteName;
                        // The amount is parsed back from the cell label, so Jlsl must be plain
                        // integer text or int.Parse throws.
                        GetTS.num[0] = int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text);

                        // TS is the object set in the inspector and shown after each claim;
                        // Update's timer only hides the separate ts reference.
                        TS.SetActive(true);

                        switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
                        {
                            case "金币":
                                // Each known sprite name maps to one TopBar grant method; an
                                // unknown name still fills GetTS and shows TS but grants nothing.
                                TopBar._instance.OnGold(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "扫荡卷":
                                TopBar._instance.OnSDJ(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "医疗包":
                                TopBar._instance.OnMedikit(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "手雷":
                                TopBar._instance.OnGrenades(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "火力压制":
                                TopBar._instance.OnAirstrike(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "强化芯片":
                                TopBar._instance.OnChip(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "体力":
                                TopBar._instance.OnEnergy(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "钻石":
                                TopBar._instance.OnDiamond(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// VIP sign: when SaveLoad.vipNum is above zero it works like OnQdClick but doubles both
    /// GetTS.num[0] and the grant, so a label of 50 grants 100; otherwise it only calls
    /// SignManger._intance.ShowVip. Since qian is shared, either sign button blocks the other for
    /// the day.
    /// </summary>
    public void OnDbQdClick()
    {
        if (SaveLoad.vipNum > 0)
        {
            if (!qian)
            {
                qian = true;
                //以下执行逻辑需要 并且ui上显示特效
                //设置按钮
                //按钮独特效 显示灰色 无法点击
                btnNowQd.enabled = false;
                btnDoubleQd.enabled = false;
                btnNowQd.transform.Find("dian").gameObject.SetActive(false);
                btnDoubleQd.transform.Find("dian").gameObject.SetActive(false);
                btnNowQd.gameObject.GetComponent<UISprite>().color = Color.gray;
                btnDoubleQd.gameObject.GetComponent<UISprite>().color = Color.gray;

                //下一个物品刷新为显示
                nowqds++;
                SaveLoad._instance.SaveNowSign(nowqds);
                SaveLoad.YQ = 2;
                SaveLoad._instance.SaveYQ();
              
                //发送信息重置功能
                gameObject.transform.parent.SendMessage("OnJC");
                //图标变灰，描边上一个已经筛子
                nowQd.text = nowqds.ToString() + "次";

                foreach (GameObject go in gock)
                {
                    if (go != null)
                    {
                        if (!go.transform.Find("DH").gameObject.activeSelf)
                        {
                            go.transform.Find("DH").gameObject.SetActive(true);
                            go.transform.Find("DH").gameObject.GetComponent<TweenScale>().PlayForward();
                            StartCoroutine(WaitAndPrint(0.2f, go));
                            //增加金币

                            GetTS.type[0] = go.transform.Find("award").GetComponent<UISprite>().spriteName;
                            // Doubling applies to the parsed value only; the cell label still
                            // shows the single amount.
                            GetTS.num[0] = int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2;

                            TS.SetActive(true);
                            switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
                            {
                                case "金币":
                                    TopBar._instance.OnGold(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "扫荡卷":
                                    TopBar._instance.OnSDJ(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "医疗包":
                                    TopBar._instance.OnMedikit(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "手雷":
                                    TopBar._instance.OnGrenades(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "火力压制":
                                    TopBar._instance.OnAirstrike(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "强化芯片":
                                    TopBar._instance.OnChip(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "体力":
                                    TopBar._instance.OnEnergy(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                case "钻石":
                                    TopBar._instance.OnDiamond(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text) * 2);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        }
                    }
                }
            }
        } else
        {
            SignManger._intance.ShowVip();
        }
    }
     
    /// <summary>
    /// Makeup sign: it needs a missed day and at least 20 diamonds, charges 20, shows ts and claims
    /// the next cell at its listed amount, and qian is left untouched. With enough diamonds but no
    /// missed days it does nothing; with too few diamonds it opens topUpUI.
    /// </summary>
    public void OnBQClick()
    {
        if (nowbqs > 0 && SaveLoad.diamond>=20)
        {
            nowbqs--;
            // Charged through TopBar with a negative amount, while the check above reads
            // SaveLoad.diamond directly.
            TopBar._instance.OnDiamond(-20);
            // Update hides ts again after about one second.
            ts.SetActive(true);
            if (nowbqs == 0)
            {
                //btnBQ设置成为灰色且不能点击 
                btnBQ.enabled = false;
                btnBQ.gameObject.GetComponent<UISprite>().color = Color.gray;
            }
            nowBq.text = nowbqs.ToString() + "次";

            // Makeup claims also raise and save the sign count, so on a later day Start's formula
            // counts them as signed days.
            nowqds++;
            SaveLoad._instance.SaveNowSign(nowqds);
            SaveLoad.YQ = 2;
            SaveLoad._instance.SaveYQ();
          
            
            //发送信息重置功能
            gameObject.transform.parent.SendMessage("OnJC");
            //图标变灰，描边上一个已经筛子
            nowQd.text = nowqds.ToString() + "次";

            // Uses the same search as OnQdClick, so the makeup reward is the next cell in order
            // and is not tied to the missed date.
            foreach (GameObject go in gock)
            {
                if (go != null)
                {
                    if (!go.transform.Find("DH").gameObject.activeSelf)
                    {
                        go.transform.Find("DH").gameObject.SetActive(true);
                        go.transform.Find("DH").gameObject.GetComponent<TweenScale>().PlayForward();
                        StartCoroutine(WaitAndPrint(0.2f, go));
                        //增加金币

                        GetTS.type[0] = go.transform.Find("award").GetComponent<UISprite>().spriteName;
                        GetTS.num[0] = int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text);

                        TS.SetActive(true);

                        switch (go.transform.Find("award").GetComponent<UISprite>().spriteName)
                        {
                            case "金币":
                                TopBar._instance.OnGold(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "扫荡卷":
                                TopBar._instance.OnSDJ(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "医疗包":
                                TopBar._instance.OnMedikit(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "手雷":
                                TopBar._instance.OnGrenades(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "火力压制":
                                TopBar._instance.OnAirstrike(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "强化芯片":
                                TopBar._instance.OnChip(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "体力":
                                TopBar._instance.OnEnergy(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            case "钻石":
                                TopBar._instance.OnDiamond(int.Parse(go.transform.Find("Label").GetComponent<UILabel>().text));
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
        }
        else if (SaveLoad.diamond < 20)
        {
            // Reached only when diamonds are short; the static type is set before the box is
            // activated.
            TopUpUI.type = 2;//钻石不足
            topUpUI.SetActive(true);

        }
    }

    /// <summary>
    /// Greys the given cell after waitTime seconds; it runs on this component, so deactivating the
    /// panel within that time stops it and the grey is never applied.
    /// </summary>
    IEnumerator WaitAndPrint(float waitTime,GameObject go)
    {
        yield return new WaitForSeconds(waitTime);
        go.GetComponent<UISprite>().color = Color.grey;
    }

    /// <summary>
    /// 等待0.2秒禁用签到
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitQD()
    {
        // Disables both sign buttons and hides their dian markers after 0.2 seconds, but leaves
        // their colour as it is.
        yield return new WaitForSeconds(0.2f);
        btnNowQd.enabled = false;
        btnDoubleQd.enabled = false;
        btnNowQd.transform.Find("dian").gameObject.SetActive(false);
        btnDoubleQd.transform.Find("dian").gameObject.SetActive(false);
    }

    /// <summary>
    /// 等待0.2秒禁用补签
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitBQ()
    {
        // Disables the makeup button after 0.2 seconds without greying it.
        yield return new WaitForSeconds(0.2f);
        btnBQ.enabled = false;
    }
}
