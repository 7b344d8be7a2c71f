/*
 * Loads level data from two JSON text assets in Resources into static tables that other scripts
 * read. Awake fills guideGK from the guide asset. Start then fills inventoryGkDict from the
 * Checkpoint asset, naming each level and turning goal codes into target texts through the two
 * private string arrays. After the checkpoint read, an UpdateShow message goes to
 * GkManger._instance, so that object must exist by the time Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 加载关卡通用与编辑信息类
/// </summary>
public class GkXin : MonoBehaviour
{
    public static GkXin _instance;

    /// <summary> 关卡名称 </summary>
    private string[] gkname = new string[] {
        "第1—1关",
        "第1—2关",
        "第1—3关",
        "第1—4关",
        "第1—5关",
        "第1—6关",
        "第2—1关",
        "第2—2关",
        "第2—3关",
        "第2—4关",
        "第2—5关",
        "第2—6关",
        "第3—1关",
        "第3—2关",
        "第3—3关",
        "第3—4关",
		"第3—5关",
		"第3—6关",
        "第4—1关",
        "第4—2关",
		"第4—3关",
		"第4—4关",
		"第4—5关",
		"第4—6关",
		"第5—1关",
		"第5—2关",
		"第5—3关",
		"第5—4关",
		"第5—5关",
		"第5—6关",
    };

	/// <summary> 目标类型 </summary>
	private string[] gkTarget = new string[]{
		"战斗胜利",
        "剩余时间多余",
		"剩余血量多余",
		"击毁运兵车数量",
		"击毁装甲车数量",
		"击毁坦克数量",
		"击毁直升机数量",
		"连杀敌人数量"
	};

    public static float ZSDL = 0;
    public static float XPDL = 0;

    /// <summary> 关卡信息字典（绑定数据GkInv） </summary>
    public static Dictionary<int, GkInv> inventoryGkDict = new Dictionary<int, GkInv>();

    /// <summary>
    /// One row per guide ID 1 to 3, each holding nine numbers: column 0 fighting, 1 Exp, 2 gold, 3
    /// to 5 the raw goal codes, 6 to 8 the target counts.
    /// </summary>
    public static int[,] guideGK = new int[3,9];

    void Awake()
    {
        _instance = this;
        JsonRead2();
    }

    void Start()
    {
        JsonRead();
    }

    /// <summary>
    /// 读取关卡配置
    /// </summary>
    void JsonRead()
    {
        // The asset text must parse to a JSON array of objects, one per level.
        string str = Resources.Load("Checkpoint").ToString();
        JSONNode jsonData = JSON.Parse(str);
        foreach (JSONNode node in jsonData.AsArray)
        {
            GkInv loadDateTemp = new GkInv();
            GkInv readDate = new GkInv();
            loadDateTemp.GkNumber = node["ID"].AsInt;
            // IDs of 99 and above are skipped entirely. Below that, IDs 31 to 50, 60 and 65 to 98
            // keep a null name because no branch matches them.
            if (loadDateTemp.GkNumber < 99)
            {
                if (loadDateTemp.GkNumber < 31)
                {
                    loadDateTemp.GkNname = gkname[loadDateTemp.GkNumber - 1];
                }
                else if (loadDateTemp.GkNumber > 50 && loadDateTemp.GkNumber < 60)
                {
                    loadDateTemp.GkNname = "特殊关卡";
                }
                else if (loadDateTemp.GkNumber == 61)
                {
                    loadDateTemp.GkNname = "致命空袭";
                }
                else if (loadDateTemp.GkNumber == 62)
                {
                    loadDateTemp.GkNname = "百步穿杨";
                }
                else if (loadDateTemp.GkNumber == 63)
                {
                    loadDateTemp.GkNname = "黄金满屋";
                }
                else if (loadDateTemp.GkNumber == 64)
                {
                    loadDateTemp.GkNname = "钻石满堂";
                }
                
                // Exp and gold are kept as strings, while diamond and the goal fields are read as
                // integers.
                loadDateTemp.GkZdl = node["fighting"].AsInt;
                loadDateTemp.GkScram1 = (string)node["Exp"];
                loadDateTemp.GkScram2 = (string)node["gold"];
				loadDateTemp.GkScram3 = node["diamond"].AsInt;
				// Each goal is stored twice: as its target text here and as its raw code in Goal1
				// to Goal3 below.
				loadDateTemp.GkTarget1 = gkTarget[node["goal1"].AsInt - 1];
				loadDateTemp.GkTarget2 = gkTarget[node["goal2"].AsInt - 1];
				loadDateTemp.GkTarget3 = gkTarget[node["goal3"].AsInt - 1];
				loadDateTemp.Num1 = node["num1"].AsInt;
				loadDateTemp.Num2 = node["num2"].AsInt;
				loadDateTemp.Num3 = node["num3"].AsInt;
				loadDateTemp.Goal1 = node["goal1"].AsInt;
				loadDateTemp.Goal2 = node["goal2"].AsInt;
				loadDateTemp.Goal3 = node["goal3"].AsInt;

                // The dictionary is static, so it still holds entries from an earlier load when
                // this component starts again. For an unseen ID, TryGetValue leaves readDate null.
                inventoryGkDict.TryGetValue(loadDateTemp.GkNumber, out readDate);
                // A new ID is added; once an ID is already present, reading stops at that node
                // unless guide is 5, in which case the existing entry is replaced.
                if (readDate == null || SaveLoad.guide == 5)
                {
                    inventoryGkDict[loadDateTemp.GkNumber] = loadDateTemp;
                }
                else
                {
                    break;
                }
            }
        }

        // UpdateShow is called by name, only after the dictionary is complete.
        GkManger._instance.SendMessage("UpdateShow");
    }

    void JsonRead2()
    {
        string str = Resources.Load("guide").ToString();
        JSONNode jsonData = JSON.Parse(str);
        foreach (JSONNode node in jsonData.AsArray)
        {
            // Guide IDs must be 1 to 3 to fit the first dimension, and a later node with the same
            // ID overwrites that row.
            guideGK[node["ID"].AsInt - 1, 0] = node["fighting"].AsInt;
            guideGK[node["ID"].AsInt - 1, 1] = node["Exp"].AsInt;
            guideGK[node["ID"].AsInt - 1, 2] = node["gold"].AsInt;
            guideGK[node["ID"].AsInt - 1, 3] = node["goal1"].AsInt;
			guideGK[node["ID"].AsInt - 1, 4] = node["goal2"].AsInt;
			guideGK[node["ID"].AsInt - 1, 5] = node["goal3"].AsInt;
			guideGK[node["ID"].AsInt - 1, 6] = node["num1"].AsInt;
			guideGK[node["ID"].AsInt - 1, 7] = node["num2"].AsInt;
			guideGK[node["ID"].AsInt - 1, 8] = node["num3"].AsInt;
        }
    }
}
