/*
 * Runs a seven-day sign-in panel. Awake caches the child widgets and loads the reward table from
 * the SevenDay resource into three parallel arrays. Start writes the gender-specific description,
 * wires both buttons and calls UpdateShow. OnGet, or the public FaFangShangBei for the doubled
 * reward, claims at most once per local calendar day. Each claim advances SaveLoad.SevenDaySign,
 * saves it, refreshes the slots and grants the reward for the new day count. Rewards go through
 * SaveLoad, TopBar and the static GetTS arrays that feed the TopBar.TS popup.
 */
using UnityEngine;
using SimpleJSON;

public class SevenDayUI : MonoBehaviour {
    /// <summary>
    /// Static handle assigned in Awake, so it stays null until this panel has awoken; a second
    /// instance would overwrite it.
    /// </summary>
    public static SevenDayUI _instance;
    private UIButton btnGet;
    private UIButton btnGetShuangBei;
    private UILabel describe;
    /// <summary>
    /// UpdateShow indexes type and details with each slot index, so this array must hold at most
    /// seven entries and every entry must be assigned.
    /// </summary>
    public SignInSevenDay[] signIn7 = new SignInSevenDay[7];

    /// <summary>
    /// Filled by ReandJson at index ID - 1, so index 0 holds day 1's reward type, count and detail
    /// text.
    /// </summary>
    string[] type = new string[7];
    int[] num = new int[7];
    string[] details = new string[7];
    void Awake()
    {
       
        _instance = this;
        // Each lookup uses a child name; a renamed child makes Find return null and GetComponent
        // throw.
        describe = transform.Find("describe").GetComponent<UILabel>();
        btnGet = transform.Find("get").GetComponent<UIButton>();
        btnGetShuangBei = transform.Find("getShuangBei").GetComponent<UIButton>();
        // Runs in Awake so the reward arrays are filled before Start calls UpdateShow.
        ReandJson();
    }
    void OnEnable()
    {

    }
    // Use this for initialization
    void Start () {

            if (SaveLoad.sex == 1)
            {
                describe.text = "7天签到送豪礼：登陆满2天送3星狙击枪【幽灵】,登陆满3天送女性角色“烈焰玫瑰”，登陆满7天送4星突击枪【侵略者】";
            }
            else
            {
                describe.text = "7天签到送豪礼：登陆满2天送3星狙击枪【幽灵】,登陆满3天送男性角色“铁血雄鹰”，登陆满7天送4星突击枪【侵略者】";
            }
            // NGUI resolves these delegates by method name, so renaming OnGet or OnGetShangBei
            // leaves the button doing nothing.
            btnGet.onClick.Add(new EventDelegate(this, "OnGet"));
           btnGetShuangBei.onClick.Add(new EventDelegate(this, "OnGetShangBei"));
           // Slot 8 of seeBnState pairs with kanShiPinId = 8 set in OnGetShangBei; a state of 2
           // hides the doubled-reward button.
           if (SaveLoad.seeBnState[8] == 2)
           {
               btnGetShuangBei.gameObject.SetActive(false);
           }
           else
           {
               btnGetShuangBei.gameObject.SetActive(true);
           }

            UpdateShow();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void UpdateShow()
    {
        for (int i = 0; i < signIn7.Length; i++)
        {
            // A day counts as claimed when SevenDaySign exceeds its index, e.g. SevenDaySign 3
            // marks days 1 to 3.
            signIn7[i].Show(i + 1, type[i], details[i], SaveLoad.SevenDaySign > i ? true : false);
        }

        // The day key is the local date formatted by ToShortDateString and compared as a string
        // with the saved LastGetTime. Both buttons grey out after seven claims or once today's
        // claim is made.
        if (SaveLoad.SevenDaySign >= 7 || SaveLoad.LastGetTime == System.DateTime.Now.ToShortDateString().ToString())
        {
            btnGet.enabled = false;
            btnGet.GetComponent<UISprite>().color = Color.gray;
            btnGet.transform.Find("dian").gameObject.SetActive(false);

            btnGetShuangBei.enabled = false;
            btnGetShuangBei.GetComponent<UISprite>().color = Color.gray;
        }
        else
        {
            btnGet.enabled = true;
            btnGet.GetComponent<UISprite>().color = Color.white;
            btnGet.transform.Find("dian").gameObject.SetActive(true);

            btnGetShuangBei.enabled = true;
            btnGetShuangBei.GetComponent<UISprite>().color = Color.white;
        }
    }

    void OnGetShangBei()
    {
        // Nothing is granted here: it only sets id 8 and asks SMSsuccess to run its ad call, and
        // the grant itself lives in FaFangShangBei.
        SMSsuccess._instance.kanShiPinId = 8;
        SMSsuccess._instance.OnADCall();
    }

    /// <summary>
    /// Same guard as OnGet: fewer than seven claims and no claim yet under today's date string;
    /// otherwise it does nothing.
    /// </summary>
    public void FaFangShangBei()
    {
        if (SaveLoad.SevenDaySign < 7)
        {
            if (SaveLoad.LastGetTime != System.DateTime.Now.ToShortDateString().ToString())
            {
                // Date and count are saved before the grant, so a repeated call on the same day
                // falls through the guard.
                SaveLoad.LastGetTime = System.DateTime.Now.ToShortDateString().ToString();
                SaveLoad._instance.SaveLastGetTime();
                // The count moves first because the grant switches on it, e.g. the first claim
                // goes from 0 to 1 and pays case 1.
                SaveLoad.SevenDaySign++;
                SaveLoad._instance.SaveSevenDaySign();
                UpdateShow();
                GetGoodsShuangBei();
                SignInUI._instance.PointShow();
            }

        }
    }
    void OnGet()
    {
        if (SaveLoad.SevenDaySign < 7)
        {
            if (SaveLoad.LastGetTime != System.DateTime.Now.ToShortDateString().ToString())
            {
                SaveLoad.LastGetTime=System.DateTime.Now.ToShortDateString().ToString();
                SaveLoad._instance.SaveLastGetTime();
                SaveLoad.SevenDaySign++;
                SaveLoad._instance.SaveSevenDaySign();
                UpdateShow();
                GetGoods();
                SignInUI._instance.PointShow();
            }
            
        }
    }

    /// <summary>
    /// Pays the reward for the current SevenDaySign, mostly at twice the table amount, and fills
    /// GetTS slot 0 for the popup.
    /// </summary>
    public void GetGoodsShuangBei()
    {
        // Clears every popup count so entries from an earlier grant do not show again.
        for (int i = 0; i < GetTS.num.Length; i++)
        {
            GetTS.num[i] = 0;
        }
        // Counts outside 1 to 7 match no case, so nothing is granted and the popup is not opened.
        switch (SaveLoad.SevenDaySign)
        {
            case 1:

                // Doubled gold from the table, e.g. num[0] = 100 credits 200.
                TopBar._instance.OnGold(num[0] * 2);
                GetTS.type[0] = "金币";
                GetTS.num[0] = num[0] * 2;

                TopBar._instance.TS.SetActive(true);

                break;
            case 2:
                // Row 10 of weapon is saved and listed as weapon 11; if it is already owned, 20
                // fragments are paid instead.
                if (SaveLoad.weapon[10, 7] == 0)
                {
                    SaveLoad.weapon[10, 7] = 1;
                    SaveLoad.SaveWeapon(11, 7, 1);
                    WeaponData.haveWeaponList.Add(11);
                    GetTS.num[0] = 1;
                }
                else
                {
                    SaveLoad.weaponDebris[10] += 10*2;
                    SaveLoad.SaveWeaponDebris(10);
                    GetTS.num[0] = 10 * 2;
                }
                // The popup type here is the weapon number as text, matching the id passed to
                // SaveWeapon.
                GetTS.type[0] = "11";

                TopBar._instance.TS.SetActive(true);
                break;
            case 3:
                // Sex 1 unlocks role index 1 and sex 2 role index 0, matching the description
                // chosen in Start; any other value changes no role.
                if (SaveLoad.sex == 1)
                {
                    SaveLoad.role[1] = 1;
                    SaveLoad._instance.SaveRole(1, 1);
                    GetTS.type[0] = "女角色";
                }
                else if (SaveLoad.sex == 2)
                {
                    SaveLoad.role[0] = 1;
                    SaveLoad._instance.SaveRole(0, 1);
                    GetTS.type[0] = "男角色";
                }

                GetTS.num[0] = num[2];

                TopBar._instance.TS.SetActive(true);
                break;
            case 4:

                TopBar._instance.OnDiamond(num[3] * 2);
                GetTS.type[0] = "钻石";
                GetTS.num[0] = num[3] * 2;

                TopBar._instance.TS.SetActive(true);
                break;
            case 5:
                SaveLoad.weaponDebris[0] += 30*2;
                SaveLoad.SaveWeaponDebris(0);
                GetTS.num[0] = 30*2;
                GetTS.type[0] = "1";

                GetTS.num[0] = num[4] * 2;

                TopBar._instance.TS.SetActive(true);
                break;
            case 6:

                TopBar._instance.OnDiamond(num[5] * 2);
                GetTS.type[0] = "钻石";
                GetTS.num[0] = num[5] * 2;

                TopBar._instance.TS.SetActive(true);
                break;
            case 7:
                // Row 3 of weapon is saved as weapon 4; if it is already owned, 20 fragments of
                // row 3 are paid.
                if (SaveLoad.weapon[3, 7] == 0)
                {

                    SaveLoad.weapon[3, 7] = 1;
                    SaveLoad.SaveWeapon(4, 7, 1);
                    WeaponData.haveWeaponList.Add(4);
                    GetTS.num[0] = 1;
                }
                else
                {
                    SaveLoad.weaponDebris[3] += 10 * 2;
                    SaveLoad.SaveWeaponDebris(3);
                    GetTS.num[0] = 10 * 2;
                }
                GetTS.type[0] = "4";

                TopBar._instance.TS.SetActive(true);
                break;

        }

    }

    /// <summary>
    /// Mirrors GetGoodsShuangBei with single table amounts and 10 or 30 fragments.
    /// </summary>
    void GetGoods()
    {
        for (int i = 0; i < GetTS.num.Length; i++)
        {
            GetTS.num[i] = 0;
        }
        switch (SaveLoad.SevenDaySign)
        {
            case 1:

                TopBar._instance.OnGold(num[0]);
                GetTS.type[0] = "金币";
                GetTS.num[0] = num[0];

                TopBar._instance.TS.SetActive(true);

                break;
            case 2:
                if (SaveLoad.weapon[10, 7] == 0)
                {
                    SaveLoad.weapon[10, 7] = 1;
                    SaveLoad.SaveWeapon(11, 7, 1);
                    WeaponData.haveWeaponList.Add(11);
                    GetTS.num[0] = 1;
                }
                else
                {
                    // When weapon 11 is already owned, 10 fragments are paid instead of the
                    // weapon.
                    SaveLoad.weaponDebris[10] += 10;
                    SaveLoad.SaveWeaponDebris(10);
                    GetTS.num[0] = 10;
                }
                GetTS.type[0] = "11";

                TopBar._instance.TS.SetActive(true);
                break;
            case 3:
                if (SaveLoad.sex == 1)
                {
                    SaveLoad.role[1] = 1;
                    SaveLoad._instance.SaveRole(1, 1);
                    GetTS.type[0] = "女角色";
                }
                else if (SaveLoad.sex == 2)
                {
                    SaveLoad.role[0] = 1;
                    SaveLoad._instance.SaveRole(0, 1);
                    GetTS.type[0] = "男角色";
                }

                GetTS.num[0] = num[2];

                TopBar._instance.TS.SetActive(true);
                break;
            case 4:

                TopBar._instance.OnDiamond(num[3]);
                GetTS.type[0] = "钻石";
                GetTS.num[0] = num[3];

                TopBar._instance.TS.SetActive(true);
                break;
            case 5:
                SaveLoad.weaponDebris[0] += 30;
                SaveLoad.SaveWeaponDebris(0);
                GetTS.num[0] = 30;
                GetTS.type[0] = "1";

                GetTS.num[0] = num[4];

                TopBar._instance.TS.SetActive(true);
                break;
            case 6:

                TopBar._instance.OnDiamond(num[5]);
                GetTS.type[0] = "钻石";
                GetTS.num[0] = num[5];

                TopBar._instance.TS.SetActive(true);
                break;
            case 7:
                if (SaveLoad.weapon[3, 7] == 0)
                {

                    SaveLoad.weapon[3, 7] = 1;
                    SaveLoad.SaveWeapon(4, 7, 1);
                    WeaponData.haveWeaponList.Add(4);
                    GetTS.num[0] = 1;
                }
                else
                {
                    // When weapon 4 is already owned, 10 fragments of row 3 are paid instead.
                    SaveLoad.weaponDebris[3] += 10;
                    SaveLoad.SaveWeaponDebris(3);
                    GetTS.num[0] = 10;
                }
                GetTS.type[0] = "4";

                TopBar._instance.TS.SetActive(true);
                break;

        }

    }
    void ReandJson()
    {
        // ToString on the loaded TextAsset gives its text; a missing resource leaves a null here
        // and throws.
        string wenben = Resources.Load("SevenDay").ToString();
        JSONNode dd = JSON.Parse(wenben);
        JSONArray jsonArray = dd.AsArray;
        foreach (JSONNode item in jsonArray)
        {

            // Each entry's ID must be 1 to 7; any other ID is out of the arrays' range and throws,
            // and a repeated ID overwrites the earlier entry.
            type[item["ID"].AsInt - 1] = (string)item["type"];
            num[item["ID"].AsInt - 1] = item["num"].AsInt;
            details[item["ID"].AsInt - 1] = (string)item["details"];
        }

    }

}
