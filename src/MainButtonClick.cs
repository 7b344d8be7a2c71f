using System;
using UnityEngine;

/// <summary>
/// The main page (MainInf): its buttons open the campaign, boss, PvP, shop, task, welfare, lucky
/// draw and sign-in pages; it shows the player's role with the equipped weapons and runs the guide
/// steps that point at its buttons.
/// </summary>
public class MainButtonClick : MonoBehaviour
{
	public static MainButtonClick _instance;
	/// <summary> Set by the title's start: the first showing of this page opens a due sign-in. </summary>
	public static bool kaishising;

	public GameObject levels, bossUI, pkUI, storeUI, taskUI, welfareUI, luckyDrawUI, signInUI, dialogueUI;

	GameObject btns, signDian, gift, boss, pk;
	GameObject boy, girl, go1, go2;
	Transform boyTJ, boyJJ, girlTJ, girlJJ;

	/// <summary> Guide steps whose pointer or line belongs to this page. </summary>
	static readonly int[] guideSteps = { -1, 0, 1, 2, 3, 4, 9, 10, 16, 20, 21, 24, 25, 30, 31, 34, 45, 46, 80, 81 };

	void Awake()
	{
		_instance = this;
		btns = transform.Find("Btn").gameObject;
		signDian = transform.Find("Btn/Sign/dian").gameObject;
		gift = transform.Find("Btn/Gift").gameObject;
		boss = transform.Find("Btn/BOSS").gameObject;
		pk = transform.Find("Btn/PK").gameObject;
		Bind("Btn/CG", "OnCGClick");
		Bind("Btn/BOSS", "OnBossClick");
		Bind("Btn/PK", "OnPKClick");
		Bind("Btn/Shop", "OnShopClick");
		Bind("Btn/Task", "OnTaskClick");
		Bind("Btn/Welfare", "OnWelfareClick");
		Bind("Btn/LuckyDraw", "OnLuckyDrawClick");
		Bind("Btn/Sign", "OnSignClick");
		Bind("Btn/Gift", "OnGiftClick");
		string bones = "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2";
		string hand = "/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji";
		boy = transform.Find("PlayerShow/Role/boy").gameObject;
		girl = transform.Find("PlayerShow/Role/girl").gameObject;
		boyTJ = transform.Find("PlayerShow/Role/boy" + bones + hand);
		boyJJ = transform.Find("PlayerShow/Role/boy" + bones + "/juji");
		girlTJ = transform.Find("PlayerShow/Role/girl" + bones + hand);
		girlJJ = transform.Find("PlayerShow/Role/girl" + bones + "/juji");
	}

	void Bind(string path, string method)
	{
		transform.Find(path).GetComponent<UIButton>().onClick.Add(new EventDelegate(this, method));
	}

	void OnEnable()
	{
		// The boss page opens after chapter 1 (level 6 cleared); PvP after the first boss visit.
		bool bossOpen = SaveLoad.Levels_NowGKStart > 6 || SaveLoad.Levels_NowGKStart1 > 6;
		boss.SetActive(bossOpen);
		pk.SetActive(SaveLoad.isOpenBoss > 0);
		if (Resting(SaveLoad.guide) && bossOpen && SaveLoad.isOpenBoss == 0)
		{
			SaveLoad.guide = 45;
		}
		else if (Resting(SaveLoad.guide) && SaveLoad.isOpenBoss == 1)
		{
			SaveLoad.guide = 80;
		}
		TxBtnShow(true);
		GiftShow();
		SignInPointShow();
		OnRoleWeaponShowManger();
		if (Array.IndexOf(guideSteps, SaveLoad.guide) >= 0)
		{
			GuideShow();
		}
		else if (kaishising && Resting(SaveLoad.guide) && signDian.activeSelf)
		{
			signInUI.SetActive(true);
		}
		kaishising = false;
	}

	/// <summary> The tutorial is done (26) and no later guide step is waiting for a click. </summary>
	static bool Resting(int g)
	{
		return g >= 26 && !(g >= 30 && g <= 34) && !(g >= 36 && g <= 42) && g != 45 && g != 46
			&& !(g >= 50 && g <= 56) && g != 60 && g != 61 && g != 80 && g != 81;
	}

	void OnDisable()
	{
		Destroy(go1);
		Destroy(go2);
	}

	/// <summary> Lights the sign-in dot while a welcome gift, a day's sign-in or a cumulative gift waits. </summary>
	public void SignInPointShow()
	{
		bool seven = SaveLoad.SevenDaySign < 7 && SaveLoad.LastGetTime != DateTime.Now.ToShortDateString();
		bool sign = DateTime.Now.Day - SaveLoad.NowSign > 0 && SaveLoad.NowSign < 31;
		bool addUp = (SaveLoad.SignInGiftGet[0] == 0 && SaveLoad.AddUpSign >= 3) || (SaveLoad.SignInGiftGet[1] == 0 && SaveLoad.AddUpSign >= 5)
			|| (SaveLoad.SignInGiftGet[2] == 0 && SaveLoad.AddUpSign >= 7);
		signDian.SetActive(seven || sign || addUp);
	}

	/// <summary> Shows the guide dialogue at the current step. </summary>
	public void GuideShow()
	{
		if (dialogueUI == null)
			return;
		if (dialogueUI.activeSelf)
			DialogueUI._instance.Show();
		else
			dialogueUI.SetActive(true);
	}

	/// <summary> Hides the page's buttons (while the guide's chest opens) or shows them again. </summary>
	public void TxBtnShow(bool show)
	{
		btns.SetActive(show);
	}

	/// <summary> The gift icon stays while a one-time pack is still for sale. </summary>
	public void GiftShow()
	{
		bool left = false;
		for (int i = 0; i < SaveLoad.giftInfo.Length; i++)
		{
			if (SaveLoad.giftInfo[i] == 0)
				left = true;
		}
		gift.SetActive(left);
	}

	/// <summary> The role of the save's sex, holding the two equipped weapons. </summary>
	public void OnRoleWeaponShowManger()
	{
		Destroy(go1);
		Destroy(go2);
		bool male = SaveLoad.sex != 2;
		boy.SetActive(male);
		girl.SetActive(!male);
		Transform tj = male ? boyTJ : girlTJ;
		Transform jj = male ? boyJJ : girlJJ;
		go1 = Model(SaveLoad.useWeapon1);
		go2 = Model(SaveLoad.useWeapon2);
		bool firstIsRifle = WeaponData._intance == null || WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1) == 1;
		Hold(go1, firstIsRifle ? tj : jj);
		Hold(go2, firstIsRifle ? jj : tj);
	}

	static GameObject Model(int id)
	{
		UnityEngine.Object prefab = Resources.Load("Weapon/" + id);
		return prefab == null ? null : Instantiate(prefab) as GameObject;
	}

	static void Hold(GameObject weapon, Transform bone)
	{
		if (weapon == null)
			return;
		weapon.transform.parent = bone;
		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localRotation = Quaternion.identity;
	}

	/// <summary> A click on the pointed button finishes the step shown, as the other pages do. </summary>
	void Go(GameObject page)
	{
		if (dialogueUI != null && dialogueUI.activeSelf)
		{
			SaveLoad.guide++;
			SaveLoad._instance.SaveGuide();
			dialogueUI.SetActive(false);
		}
		gameObject.SetActive(false);
		page.SetActive(true);
		TopBar._instance.OnConv(gameObject, page);
	}

	void OnCGClick()
	{
		Go(levels);
	}

	void OnBossClick()
	{
		Go(bossUI);
	}

	void OnPKClick()
	{
		Go(pkUI);
	}

	void OnShopClick()
	{
		StoreUI.shopNum = 1;
		Go(storeUI);
	}

	void OnTaskClick()
	{
		Go(taskUI);
	}

	void OnWelfareClick()
	{
		Go(welfareUI);
	}

	void OnLuckyDrawClick()
	{
		Go(luckyDrawUI);
	}

	/// <summary> Sign-in opens over this page; at guide step 24 it moves the guide on (its close then calls GuideShow). </summary>
	void OnSignClick()
	{
		if (dialogueUI != null && dialogueUI.activeSelf && SaveLoad.guide == 24)
		{
			SaveLoad.guide++;
			dialogueUI.SetActive(false);
		}
		signInUI.SetActive(true);
	}

	void OnGiftClick()
	{
		TopUpUI.type = 3;
		TopBar._instance.topUpUI.SetActive(true);
	}
}
