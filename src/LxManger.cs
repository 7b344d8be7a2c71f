/*
 * Builds a five-day reward list from the ConSignRew JSON resource and lets the player claim each
 * day once. Awake fills the gock array with one instantiated row per JSON entry, then
 * OnKStartClick sets each row's button state from the saved counters SaveLoad.lxqd and
 * SaveLoad.NowLX, so the two must run in that order. Each OnL handler is bound to a row by name,
 * marks the row claimed through Ongock, which advances and saves NowLX, and copies that row's
 * reward counts and sprite names into GetTS before showing the TS object and crediting each reward
 * through TopBar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class LxManger : MonoBehaviour
{
    public UIGrid gri;
    public GameObject LXWP;
    /// <summary>
    /// Holds one row per day, indexed by the JSON entry's ID minus one, so IDs 1 to 5 land in slots
    /// 0 to 4.
    /// </summary>
    private GameObject[] gock = new GameObject[5];
    public GameObject TS;
    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awoken instance through this field.
    /// </summary>
    public static LxManger _instance;
    static Dictionary<string, int> sz;

    void Awake()
    {
        _instance = this;
        // ReandJson must come first, because OnKStartClick reads the rows it stores in gock.
        ReandJson();
        OnKStartClick();
    }

    void OnEnable()
    {
        
    }

    void ReandJson()
    {
        // Counts entries in file order and is used only for the day label. A row's label therefore
        // follows its position in the file, not its ID.
        int j = 0;
        TextAsset ta = Resources.Load("ConSignRew") as TextAsset;
        var N = JSON.Parse(ta.ToString());
        var IT = N.AsArray;
        foreach (JSONNode i in IT)
        {
            j = j + 1;
            GameObject go = Instantiate(LXWP) as GameObject;
            // Every row is parented under the grid, so the Reposition call after the loop can lay
            // them out together.
            go.transform.parent = gri.gameObject.transform;
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.transform.localScale = new Vector3(1, 1, 1);
            for (int ii = 1; ii <= 5; ii++)
            {
                // Each of the five reward slots starts hidden, and only slots whose Jl key exists
                // in the entry are shown again. An entry with keys Jl1 and Jl2 shows slots 1 and 2
                // and leaves slots 3 to 5 hidden.
                go.transform.Find(ii.ToString()).gameObject.SetActive(false);
                if (i["Jl" + ii.ToString()] != null)
                {
                    go.transform.Find(ii.ToString()).gameObject.SetActive(true);
                    // The JSON value is used directly as the sprite name, so it has to match a
                    // sprite in the slot's atlas for the size cases below to work.
                    go.transform.Find(ii + "/award").GetComponent<UISprite>().spriteName = (string)(i["Jl" + ii.ToString()]);
                    // Sizes the award icon to its slot while keeping the atlas sprite's aspect
                    // ratio. Names not listed keep the prefab's size. Most cases use three
                    // quarters of the slot width. For example, a slot 100 wide gives width 75, and
                    // a 40 by 20 atlas sprite then gives height 20/40*75 = 37.5, stored as 37.
                    switch (go.transform.Find(ii + "/award").GetComponent<UISprite>().spriteName)
                    {
                        case "金币":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x / 4*3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "扫荡卷":
                            // This case fills the full slot width instead of three quarters, and
                            // the height follows the same aspect ratio.
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x;
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "医疗包":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x / 4 * 3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "手雷":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x / 4 * 3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "火力压制":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x;
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "强化芯片":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x / 4 * 3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                        case "体力":
                            // This case is sized from the slot's height instead, and the width is
                            // derived as atlas width over atlas height times that height.
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.y / 4 * 3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().height)));
                            break;
                        case "钻石":
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().width = (int)(go.transform.Find(ii.ToString()).GetComponent<UISprite>().localSize.x / 4 * 3);
                            go.transform.Find(ii + "/award").GetComponent<UISprite>().height = (int)(((float)(go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().height) / (go.transform.Find(ii + "/award").GetComponent<UISprite>().GetAtlasSprite().width) * (go.transform.Find(ii + "/award").GetComponent<UISprite>().width)));
                            break;
                    }
                    // The count text is later read back with int.Parse when the day is claimed, so
                    // the Jlsl value needs to be an integer string.
                    go.transform.Find(ii + "/Label").GetComponent<UILabel>().text = (string)(i["Jlsl" + ii.ToString()]);
                }
            }
            // The handler is found by name, so an entry with ID 3 binds to OnL3Click. The ID field
            // therefore picks which handler, and which rewards, a row's button triggers.
            EventDelegate LXevent = new EventDelegate(this, "OnL" + (string)(i["ID"]) + "Click");
            go.transform.Find("LQ").GetComponent<UIButton>().onClick.Add(LXevent);
            // Every row starts locked, showing the "not done" label with the button disabled and
            // the marker hidden. OnKStartClick unlocks the rows afterwards.
            go.transform.Find("LQ").GetComponent<UIButton>().normalSprite = "btn_buy2";
            go.transform.Find("LQ").GetComponent<UISprite>().spriteName = "btn_buy2";
            go.transform.Find("LQ/Label1").GetComponent<UILabel>().text = "未完成";
            go.transform.Find("LQ/Label").gameObject.SetActive(false);
            go.transform.Find("LQ/Label1").gameObject.SetActive(true);
            go.transform.Find("LQ").GetComponent<UIButton>().enabled = false;
            go.transform.Find("LQ/dian").gameObject.SetActive(false);
            go.transform.Find("Day").GetComponent<UILabel>().text = "第" + j.ToString() + "天";
            gock[(i["ID"].AsInt)-1] = go;
        }
        // Runs once, after all rows exist, so the grid places them in a single layout pass.
        gri.Reposition();
    }

    void OnKStartClick()
    {
        // The first pass shows every day up to lxqd as reached, with only the next unclaimed day's
        // button enabled, and the second pass then marks the first NowLX of those as claimed. The
        // order matters: run the other way round, the claimed days would be unlocked again.
        // Example: lxqd 3 and NowLX 1 leaves day 1 claimed, day 2 claimable, day 3 claimable once
        // day 2 is claimed, and days 4 and 5 locked. Neither count is checked against 5, so a
        // larger value goes past the gock array.
        for (int ii = 0; ii < SaveLoad.lxqd; ii++)
        {
            gock[ii].transform.Find("LQ").GetComponent<UIButton>().normalSprite = "btn_buy1";
            gock[ii].transform.Find("LQ").GetComponent<UISprite>().spriteName = "btn_buy1";
            gock[ii].transform.Find("LQ/Label").gameObject.SetActive(true);
            gock[ii].transform.Find("LQ/Label1").gameObject.SetActive(false);
            gock[ii].transform.Find("LQ").GetComponent<UIButton>().enabled = ii == SaveLoad.NowLX;
            gock[ii].transform.Find("LQ/dian").gameObject.SetActive(true);
        }
        for (int ii = 0; ii < SaveLoad.NowLX; ii++)
        {
            gock[ii].transform.Find("LQ").GetComponent<UIButton>().normalSprite = "btn_buy2";
            gock[ii].transform.Find("LQ").GetComponent<UISprite>().spriteName = "btn_buy2";
            gock[ii].transform.Find("LQ/Label1").GetComponent<UILabel>().text = "已领取";
            gock[ii].transform.Find("LQ/Label").gameObject.SetActive(false);
            gock[ii].transform.Find("LQ/Label1").gameObject.SetActive(true);
            gock[ii].transform.Find("LQ").GetComponent<UIButton>().enabled = false;
            gock[ii].transform.Find("LQ/dian").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Day 1 grants only reward slot 1. Ongock runs first, so NowLX has already advanced and been
    /// saved before any reward is recorded.
    /// </summary>
    void OnL1Click()
    {
        Ongock(0);
        // Clears all five counts so that no value from an earlier claim is shown. GetTS.type is
        // not cleared, so only the first entry of type is current here.
        for (int i=0;i<5;i++)
        {
            GetTS.num[i] = 0;
        }
        GetTS.num[0] = int.Parse(gock[0].transform.Find("1/Label").GetComponent<UILabel>().text);
        GetTS.type[0] = gock[0].transform.Find("1/award").GetComponent<UISprite>().spriteName;
        // TS is shown after GetTS has been filled, so it reads this claim's rewards.
        TS.SetActive(true);
        // Credits the reward by reading the same label text and sprite name again, parsed the same
        // way as for GetTS.
        TopBar._instance.OnWT(int.Parse(gock[0].transform.Find("1/Label").GetComponent<UILabel>().text), gock[0].transform.Find("1/award").GetComponent<UISprite>().spriteName);
    }

    void OnL2Click()
    {
        Ongock(1);
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        // Day n reads reward slots 1 to n from its own row. Here that is slots 1 and 2, stored in
        // GetTS entries 0 and 1, and each one is credited through TopBar.OnWT.
        for (int i = 1; i < 3; i++)
        {
            GetTS.num[i-1] = int.Parse(gock[1].transform.Find(i+"/Label").GetComponent<UILabel>().text);
            GetTS.type[i-1] = gock[1].transform.Find(i + "/award").GetComponent<UISprite>().spriteName;
            TopBar._instance.OnWT(int.Parse(gock[1].transform.Find(i + "/Label").GetComponent<UILabel>().text), gock[1].transform.Find(i + "/award").GetComponent<UISprite>().spriteName);
        }
        TS.SetActive(true);
    }

    void OnL3Click()
    {
        Ongock(2);
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        // Reads slots 1 to 3 of the day 3 row into GetTS entries 0 to 2, crediting each one as it
        // goes.
        for (int i = 1; i < 4; i++)
        {
            GetTS.num[i-1] = int.Parse(gock[2].transform.Find(i + "/Label").GetComponent<UILabel>().text);
            GetTS.type[i-1] = gock[2].transform.Find(i + "/award").GetComponent<UISprite>().spriteName;
            TopBar._instance.OnWT(int.Parse(gock[2].transform.Find(i + "/Label").GetComponent<UILabel>().text), gock[2].transform.Find(i + "/award").GetComponent<UISprite>().spriteName);
        }
        TS.SetActive(true);
    }

    void OnL4Click()
    {
        Ongock(3);
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        // Reads slots 1 to 4 of the day 4 row into GetTS entries 0 to 3.
        for (int i = 1; i < 5; i++)
        {
            GetTS.num[i-1] = int.Parse(gock[3].transform.Find(i + "/Label").GetComponent<UILabel>().text);
            GetTS.type[i-1] = gock[3].transform.Find(i + "/award").GetComponent<UISprite>().spriteName;
            TopBar._instance.OnWT(int.Parse(gock[3].transform.Find(i + "/Label").GetComponent<UILabel>().text), gock[3].transform.Find(i + "/award").GetComponent<UISprite>().spriteName);
        }
        TS.SetActive(true);
    }

    void OnL5Click()
    {
        Ongock(4);
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        // Reads all five slots of the day 5 row into GetTS entries 0 to 4, so every count cleared
        // above is overwritten.
        for (int i = 1; i < 6; i++)
        {
            GetTS.num[i-1] = int.Parse(gock[4].transform.Find(i + "/Label").GetComponent<UILabel>().text);
            GetTS.type[i-1] = gock[4].transform.Find(i + "/award").GetComponent<UISprite>().spriteName;
            TopBar._instance.OnWT(int.Parse(gock[4].transform.Find(i + "/Label").GetComponent<UILabel>().text), gock[4].transform.Find(i + "/award").GetComponent<UISprite>().spriteName);
        }
        TS.SetActive(true);
    }

    /// <summary>
    /// Marks row i as claimed, using the same visual state as the second pass of OnKStartClick. It
    /// then advances the claimed counter and persists it through SaveLoad.SaveNowLX.
    /// </summary>
    void Ongock(int i)
    {
        gock[i].transform.Find("LQ").GetComponent<UIButton>().normalSprite = "btn_buy2";
        gock[i].transform.Find("LQ").GetComponent<UISprite>().spriteName = "btn_buy2";
        gock[i].transform.Find("LQ/Label1").GetComponent<UILabel>().text = "已领取";
        gock[i].transform.Find("LQ/Label").gameObject.SetActive(false);
        gock[i].transform.Find("LQ/Label1").gameObject.SetActive(true);
        gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled = false;
        gock[i].transform.Find("LQ/dian").gameObject.SetActive(false);
        // NowLX now counts the claimed days, which is also the index of the next row to claim. For
        // example, claiming row 0 sets NowLX to 1, pointing at row 1.
        SaveLoad.NowLX++;
        SaveLoad._instance.SaveNowLX();
        // The next row is enabled only if it has already been reached. With lxqd 2, claiming day 1
        // enables day 2, while claiming day 2 leaves day 3 locked.
        if (SaveLoad.NowLX < SaveLoad.lxqd)
        {
            gock[SaveLoad.NowLX].transform.Find("LQ").GetComponent<UIButton>().enabled = true;
        }
        // Notifies the parent object by message after every claim. Unity's SendMessage runs OnJC
        // on components of that parent object.
        base.gameObject.transform.parent.SendMessage("OnJC");
    }

    /// <summary>
    /// After a 0.2 second delay, disables row i's button and hides its marker. It is a coroutine,
    /// so it needs StartCoroutine to run.
    /// </summary>
    IEnumerator WaitAndPrint(int i)
    {
        yield return new WaitForSeconds(0.2f);
        gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled = false;
        gock[i].transform.Find("LQ/dian").gameObject.SetActive(false);
    }
}
