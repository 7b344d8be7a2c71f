/*
 * Loads the awardInfo JSON into the static awardList on Awake and draws an award at random by
 * weight. GetBoxMax must run before Select. It fills every with running weight totals for one box
 * tier and returns the grand total, which Select takes as max. Select then writes the winning
 * award ID to AwardUI.selectID.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

//奖励数据的集合
public class AwardDate : MonoBehaviour {
    public static AwardDate _instance;

    public static List<AwardAttribute> awardList = new List<AwardAttribute>();
    //用于数据存储
    public static int[] every = new int[60];

    void Awake() {
        _instance = this;
        //读取JSON数据
        JsonRead();
    }
	
	void Start () {
	}
    //JSON数据的读取
    private void JsonRead() {
        // Clearing first stops a second Awake from appending duplicate rows to the shared static
        // list.
        awardList.Clear();

        string txt = Resources.Load("awardInfo").ToString();
        JSONNode account = JSON.Parse(txt);
        JSONArray itArry = account.AsArray;

        foreach (JSONNode js in itArry) {
            AwardAttribute aa = new AwardAttribute();
            aa.ID = js["ID"].AsInt;
            aa.Award = (string)js["award"];
            aa.Num = js["num"].AsInt;
            aa.Box1 = js["box1"].AsInt;
            aa.Box2 = js["box2"].AsInt;
            aa.Box3 = js["box3"].AsInt;
            aa.Box4 = js["box4"].AsInt;
            aa.PHZ = js["phz"].AsInt;
            awardList.Add(aa);
        }
    }

    //产出
    public void Select(int max) {
        int ran = 0;
        // Picks ran in 1..max and stops at the first slot whose running total reaches it. For
        // example, weights 5, 0, 10 give totals 5, 5, 15, and ran 7 yields selectID 3. The
        // zero-weight slot 2 can never win, because slot 1 matches first.
        ran = Random.Range(1, max+1);
        for (int i = 0; i < every.Length; i++)
        {
            if (ran <= every[i])
            {
				AwardUI.selectID = i+1;
                return;
            }
        }
    }

    public int GetBoxMax(int box) {
        int temp = 0;
        foreach (AwardAttribute aa in awardList) {
            switch (box){
                case 1:
                    temp += OnRandweight(aa.Box1, aa.PHZ, aa.ID - 1);
                    break;
                case 2:
                    temp += OnRandweight(aa.Box2, aa.PHZ, aa.ID - 1);
                    break;
                case 3:
                    temp += OnRandweight(aa.Box3, aa.PHZ, aa.ID - 1);
                    break;
                case 4:
                    temp += OnRandweight(aa.Box4, aa.PHZ, aa.ID - 1);
                    break;
            }
            // Stores the running total at ID minus 1, so IDs must lie in 1–60 to fit every; a box
            // value outside 1–4 leaves every total at 0.
            every[aa.ID - 1] = temp;
        }
        return temp;
    }

    private int OnRandweight(int data,int _rand, int id)
    {
        int temp = data;
        int lucknum = 0;
        // Returns the weight unchanged unless the matching weapon is maxed. This applies to
        // indexes inside weaponDebris with a positive weight, and to indexes from 42 up, mapped
        // back by subtracting 42. The weight becomes 0 once debris plus ten per star reaches 90,
        // for example 30 debris at 6 stars.
        if (id < SaveLoad.weaponDebris.Length && data > 0)
        { 
            if (id < 4)
            { lucknum = id + 1; }
            else if (id < 7)
            { lucknum = id; }
            else if (id < 8)
            { lucknum = 6 ; }
            else if (id - 8 < 4)
            { lucknum = id - 8+ 1; }
            else if (id - 8 < 7)
            { lucknum = id - 8; }
            else { lucknum = 6; }
            if (SaveLoad.weaponDebris[id] + SaveLoad.weaponStar[id]*10 >= 90)
            { temp = 0; }
        }
        else if (id >= 42)
        {
            id = id - 42;
            if (id < 4)
            { lucknum = id + 1; }
            else if (id < 7)
            { lucknum = id ; }
            else if (id < 8)
            { lucknum = 6; }
            else if (id - 8 < 4)
            { lucknum = id - 8 + 1; }
            else if (id - 8 < 7)
            { lucknum = id - 8; }
            else { lucknum = 6; }
            if (SaveLoad.weaponDebris[id] + SaveLoad.weaponStar[id] * 10 >= 90)
            { temp = 0; }
        }
        return temp;
    }
}
