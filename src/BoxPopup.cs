using UnityEngine;

/// <summary>
/// The PvP care-package popup, opened by PKManager for a crate that cannot be opened yet. nowOpen is
/// the slot tapped (1 or 2). A locked crate (1-4) can start its countdown (+4, stamped in
/// SaveLoad.BoxOpenTime) when no other crate is counting; a counting crate (5-8) opens at once for
/// one diamond per minute left.
/// </summary>
public class BoxPopup : MonoBehaviour
{
	public static int nowOpen;

	UILabel label;
	int cost;

	void Awake()
	{
		label = transform.Find("Label").GetComponent<UILabel>();
		transform.Find("Sure").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnSure"));
		transform.Find("Close").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClose"));
	}

	int Box
	{
		get { return nowOpen == 2 ? SaveLoad.CarePackage2 : SaveLoad.CarePackage1; }
		set
		{
			if (nowOpen == 2)
			{
				SaveLoad.CarePackage2 = value;
				SaveLoad._instance.SaveCarePackage2();
			}
			else
			{
				SaveLoad.CarePackage1 = value;
				SaveLoad._instance.SaveCarePackage1();
			}
		}
	}

	int Other
	{
		get { return nowOpen == 2 ? SaveLoad.CarePackage1 : SaveLoad.CarePackage2; }
	}

	void OnEnable()
	{
		int box = Box;
		if (box >= 1 && box <= 4)
		{
			if (Other > 4)
				label.text = "已有补给箱正在开启，请稍后再试！";
			else
				label.text = "开启需要" + PKManager.boxTime[box - 1] / 60 + "分钟，是否开始开启？";
		}
		else if (box > 4)
		{
			cost = (PKManager.timer - 1) / 60 + 1;
			label.text = "花费" + cost + "钻石立即打开？";
		}
	}

	void OnSure()
	{
		int box = Box;
		if (box >= 1 && box <= 4)
		{
			if (Other > 4)
			{
				OnClose();
				return;
			}
			Box = box + 4;
			SetOpenTime((int)TimeManager.getInstance().NowTime);
			PKManager.timer = PKManager.boxTime[box - 1];
		}
		else if (box > 4)
		{
			if (SaveLoad.diamond < cost)
			{
				TopUpUI.type = 2;
				TopBar._instance.topUpUI.SetActive(true);
				return;
			}
			TopBar._instance.OnDiamond(-cost);
			SetOpenTime((int)TimeManager.getInstance().NowTime - PKManager.boxTime[box - 5]);
			PKManager.timer = 0;
		}
		if (PKManager._instance != null)
			PKManager._instance.UpdateShow(Box);
		OnClose();
	}

	/// <summary> Kept under the field's own name, as SaveLoad keeps its values. </summary>
	static void SetOpenTime(int t)
	{
		SaveLoad.BoxOpenTime = t;
		PlayerPrefs.SetInt("BoxOpenTime", t);
	}

	void OnClose()
	{
		gameObject.SetActive(false);
	}
}
