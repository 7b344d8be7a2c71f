using UnityEngine;

/// <summary>
/// The lucky-draw wheel page. Each draw is paid by watching an ad (luckyCS left today); the ad's
/// success (SMSsuccess.ADSuccess) spends one and calls Ontimefalse, which spins the wheel; the prize
/// is drawn from the awardInfo weights of box luckyGet and shown by the award popup. The guide's
/// draw (step 33) is free and marks the draw done (isCJ), which opens level 6.
/// </summary>
public class LuckyDrawUI : MonoBehaviour
{
	public static LuckyDrawUI _instance;
	/// <summary> The award shown came from an ad draw (the award popup then calls the table ad). </summary>
	public static bool ADSHOW;
	/// <summary> Which wheel (1 or 2) to show and draw from; WeaponCard sets it for the weapon wanted. </summary>
	public static int luckyGet = 1;
	public float SpinTime = 2f;

	public GameObject awardUI;
	public GameObject dialogueUI;

	UILabel num;
	UIButton btnOne;
	Transform wheel;
	UISprite tab1, tab2;
	bool time = true;
	bool free;
	float spin;

	void Awake()
	{
		_instance = this;
		num = transform.Find("Num").GetComponent<UILabel>();
		btnOne = transform.Find("One").GetComponent<UIButton>();
		wheel = transform.Find("Wheel");
		tab1 = transform.Find("Tab1").GetComponent<UISprite>();
		tab2 = transform.Find("Tab2").GetComponent<UISprite>();
		btnOne.onClick.Add(new EventDelegate(this, "OnOneClick"));
		transform.Find("Tab1").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnTab1"));
		transform.Find("Tab2").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnTab2"));
	}

	void OnEnable()
	{
		time = true;
		if (luckyGet != 2)
			luckyGet = 1;
		Show();
		if ((SaveLoad.guide == 32 || SaveLoad.guide == 33) && dialogueUI != null)
			dialogueUI.SetActive(true);
	}

	void Show()
	{
		num.text = "剩余次数：" + SaveLoad.luckyCS;
		tab1.spriteName = luckyGet == 1 ? "btn1" : "btn2";
		tab2.spriteName = luckyGet == 2 ? "btn1" : "btn2";
	}

	void OnTab1()
	{
		if (time)
		{
			luckyGet = 1;
			Show();
		}
	}

	void OnTab2()
	{
		if (time)
		{
			luckyGet = 2;
			Show();
		}
	}

	void OnOneClick()
	{
		if (!time)
			return;
		if (dialogueUI != null && dialogueUI.activeSelf && SaveLoad.guide == 33)
		{
			SaveLoad.guide++;
			SaveLoad._instance.SaveGuide();
			SaveLoad.isCJ = 1;
			SaveLoad._instance.SaveIsCJ();
			dialogueUI.SetActive(false);
			free = true;
			Ontimefalse();
			return;
		}
		if (SaveLoad.luckyCS <= 0)
		{
			ADTSManger.TsType = 3;
			NGUITools.AddChild(gameObject, Resources.Load("ADTS") as GameObject);
			return;
		}
		SMSsuccess._instance.OnADSButton(btnOne);
	}

	/// <summary> Starts the spin (the ad was watched); the prize follows when it stops. </summary>
	public void Ontimefalse()
	{
		time = false;
		spin = 0;
		Show();
	}

	void Update()
	{
		if (time)
			return;
		spin += Time.deltaTime;
		wheel.localRotation = Quaternion.Euler(0, 0, -spin * 720f);
		if (spin >= SpinTime)
		{
			time = true;
			Draw();
		}
	}

	void Draw()
	{
		if (AwardDate._instance == null)
			return;
		AwardDate._instance.Select(AwardDate._instance.GetBoxMax(luckyGet));
		ADSHOW = !free;
		free = false;
		awardUI.SetActive(true);
	}
}
