using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The menu's top bar: gold, diamonds, energy (refilling over time), avatar, name, level and VIP.
/// Every change of a currency or item goes through it and is saved at once. It also keeps the page
/// history behind the Return button. _instance is null outside the menu (in battle).
/// </summary>
public class TopBar : MonoBehaviour
{
	public static TopBar _instance;
	/// <summary> Item the buy prompt offers ("扫荡券", "体力", "强化芯片", "手雷"...). </summary>
	public static string addType;
	/// <summary> Path under the UI root of the page shown now (RoleInfoManager reopens it). </summary>
	public static string nowShow;
	/// <summary> Exp needed to leave each level (index LV, 0-99). </summary>
	public static int[] playerLevel = new int[100];

	/// <summary> One energy point comes back every EnergySeconds, up to EnergyMax. </summary>
	public static int EnergySeconds = 300;
	public static int EnergyBase = 30;

	public GameObject TS, topUpUI, txSelect, promptUI, strengthenUI, weaponUI;
	public GameObject mainInf, roleInfoUI, vipUI, playerUp;

	UILabel gold, diamond, energy, energyTime, nameLabel, lvLabel;
	UISlider expBar;
	UISprite tx, vip;
	UIButton btnTX;
	GameObject returnTS;

	List<GameObject> history = new List<GameObject>();
	GameObject nowPage;
	long energyStamp;
	static int[] vipEnergy;

	static TopBar()
	{
		// 100 exp for level 0, then 10 more per level plus a quadratic rise: 100, 120, 160 ... 106900.
		for (int i = 0; i < playerLevel.Length; i++)
		{
			playerLevel[i] = 100 + i * 10 + i * i * 10;
		}
	}

	void Awake()
	{
		_instance = this;
		gold = transform.Find("Gold/Label").GetComponent<UILabel>();
		diamond = transform.Find("Diamond/Label").GetComponent<UILabel>();
		energy = transform.Find("Energy/Label").GetComponent<UILabel>();
		energyTime = transform.Find("Energy/Time").GetComponent<UILabel>();
		nameLabel = transform.Find("Name").GetComponent<UILabel>();
		lvLabel = transform.Find("LV").GetComponent<UILabel>();
		expBar = transform.Find("Exp").GetComponent<UISlider>();
		tx = transform.Find("TX").GetComponent<UISprite>();
		btnTX = transform.Find("TX").GetComponent<UIButton>();
		vip = transform.Find("VIP").GetComponent<UISprite>();
		returnTS = transform.Find("Return/TS").gameObject;
		btnTX.onClick.Add(new EventDelegate(this, "OnTXClick"));
		transform.Find("Return").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnReturnClick"));
		transform.Find("VIP").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnVipClick"));
		transform.Find("Gold/Add").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnAddGoldClick"));
		transform.Find("Diamond/Add").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnAddDiamondClick"));
		transform.Find("Energy/Add").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnAddEnergyClick"));
		returnTS.SetActive(false);
	}

	/// <summary> After every Awake, so the save is loaded before the energy clock is read. </summary>
	void Start()
	{
		energyStamp = PlayerPrefs.GetInt("energyTime", 0);
		if (energyStamp == 0)
		{
			SaveEnergyStamp(Now());
		}
		RefillEnergy();
		ShowAll();
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	void Update()
	{
		RefillEnergy();
		int max = EnergyMax();
		if (SaveLoad.energy < max)
		{
			int left = EnergySeconds - (int)(Now() - energyStamp);
			energyTime.text = (left / 60).ToString("00") + ":" + (left % 60).ToString("00");
		}
		else
		{
			energyTime.text = "";
		}
	}

	long Now()
	{
		return TimeManager.getInstance().NowTime;
	}

	void SaveEnergyStamp(long t)
	{
		energyStamp = t;
		PlayerPrefs.SetInt("energyTime", (int)t);
	}

	/// <summary> 30 plus the VIP tier's energyAdd (VIPBonus). </summary>
	private static int EnergyMax()
	{
		if (vipEnergy == null)
		{
			vipEnergy = new int[7];
			UnityEngine.Object text = Resources.Load("VIPBonus");
			if (text != null)
			{
				foreach (JSONNode row in JSON.Parse(text.ToString()).AsArray)
				{
					int v = row["VIP"].AsInt;
					if (v >= 0 && v < vipEnergy.Length)
						vipEnergy[v] = row["energyAdd"].AsInt;
				}
			}
		}
		return EnergyBase + vipEnergy[Mathf.Clamp(SaveLoad.vipNum, 0, vipEnergy.Length - 1)];
	}

	/// <summary> Adds the points earned since the stamp (also while the game was closed). </summary>
	void RefillEnergy()
	{
		if (energyStamp == 0)
			return;
		int max = EnergyMax();
		long now = Now();
		if (SaveLoad.energy >= max)
		{
			energyStamp = now;
			return;
		}
		long n = (now - energyStamp) / EnergySeconds;
		if (n > 0)
		{
			SaveLoad.energy = (int)Math.Min(max, SaveLoad.energy + n);
			SaveLoad.SaveEnergy();
			SaveEnergyStamp(SaveLoad.energy >= max ? now : energyStamp + n * EnergySeconds);
			energy.text = SaveLoad.energy + "/" + max;
		}
	}

	private void ShowAll()
	{
		gold.text = SaveLoad.gold.ToString();
		diamond.text = SaveLoad.diamond.ToString();
		energy.text = SaveLoad.energy + "/" + EnergyMax();
		TXShow(SaveLoad.txNum);
		NameShow();
		LevelShow();
		OnVip();
	}

	void LevelShow()
	{
		int lv = Mathf.Clamp(SaveLoad.LV, 0, playerLevel.Length - 1);
		lvLabel.text = "LV." + SaveLoad.LV;
		expBar.value = Mathf.Clamp01((float)SaveLoad.Exp / playerLevel[lv]);
	}

	void GoodsShow()
	{
		if (StoreUI._instance != null && StoreUI._instance.gameObject.activeSelf)
		{
			StoreUI._instance.GoodsUpdateShow();
		}
	}

	public void OnGold(int n)
	{
		SaveLoad.gold += n;
		SaveLoad.SaveGold();
		if (n < 0)
		{
			SaveLoad.XHJB -= n;
			SaveLoad.SaveXHJB();
		}
		gold.text = SaveLoad.gold.ToString();
	}

	public void OnDiamond(int n)
	{
		SaveLoad.diamond += n;
		SaveLoad.SaveDiamond();
		if (n < 0)
		{
			SaveLoad.XHZS -= n;
			SaveLoad.SaveXHZS();
		}
		diamond.text = SaveLoad.diamond.ToString();
	}

	/// <summary> Bought diamonds: also counted in AddDiamond, which the VIP page's bar reads to raise the tier. </summary>
	public void OnBuyDiamond(int n)
	{
		SaveLoad.AddDiamond += n;
		SaveLoad.SaveBuyDiamond();
		OnDiamond(n);
		if (VipManager._instance != null && VipManager._instance.gameObject.activeInHierarchy)
			VipManager._instance.BarShow();
	}

	public void OnChip(int n)
	{
		SaveLoad.chip += n;
		SaveLoad.SaveChip();
		GoodsShow();
	}

	public void OnSDJ(int n)
	{
		SaveLoad.SDJ += n;
		SaveLoad.SaveSDJ();
		GoodsShow();
	}

	public void OnMedikit(int n)
	{
		SaveLoad.Medikit += n;
		SaveLoad.SaveMedikit();
		GoodsShow();
	}

	public void OnGrenades(int n)
	{
		SaveLoad.Grenades += n;
		SaveLoad.SaveGrenades();
		GoodsShow();
	}

	public void OnAirstrike(int n)
	{
		SaveLoad.Airstrike += n;
		SaveLoad.SaveAirstrike();
		GoodsShow();
	}

	/// <summary> n = 0 only refreshes. Spending from a full bar starts the refill clock. </summary>
	public void OnEnergy(int n)
	{
		RefillEnergy();
		int max = EnergyMax();
		if (n < 0 && SaveLoad.energy >= max && SaveLoad.energy + n < max)
		{
			SaveEnergyStamp(Now());
		}
		SaveLoad.energy += n;
		if (SaveLoad.energy < 0)
			SaveLoad.energy = 0;
		SaveLoad.SaveEnergy();
		energy.text = SaveLoad.energy + "/" + max;
	}

	/// <summary> Grants a reward by its name (sign-in and VIP tables); a number is a weapon's parts. </summary>
	public void OnWT(int amount, string rewardName)
	{
		switch (rewardName)
		{
			case "金币": OnGold(amount); break;
			case "钻石": OnDiamond(amount); break;
			case "扫荡券":
			case "扫荡卷": OnSDJ(amount); break;
			case "强化芯片": OnChip(amount); break;
			case "体力": OnEnergy(amount); break;
			case "手雷": OnGrenades(amount); break;
			case "医疗包": OnMedikit(amount); break;
			case "火力压制": OnAirstrike(amount); break;
			case "战术头盔": SaveLoad.equip[0] = 1; SaveLoad.SaveEquip(0); break;
			case "战术手套": SaveLoad.equip[1] = 1; SaveLoad.SaveEquip(1); break;
			case "战术护甲": SaveLoad.equip[2] = 1; SaveLoad.SaveEquip(2); break;
			case "战术战靴": SaveLoad.equip[3] = 1; SaveLoad.SaveEquip(3); break;
			default:
				int id;
				if (int.TryParse(rewardName, out id) && id >= 1 && id <= SaveLoad.weaponDebris.Length)
				{
					SaveLoad.weaponDebris[id - 1] += amount;
					SaveLoad.SaveWeaponDebris(id - 1);
				}
				break;
		}
	}

	/// <summary> Adds exp; each full bar raises LV (99 at most) and shows the level-up popup. </summary>
	public void ExpShow(int exp)
	{
		SaveLoad.Exp += exp;
		bool up = false;
		while (SaveLoad.LV < 99 && SaveLoad.Exp >= playerLevel[SaveLoad.LV])
		{
			SaveLoad.Exp -= playerLevel[SaveLoad.LV];
			SaveLoad.LV++;
			up = true;
		}
		SaveLoad._instance.SaveLV();
		SaveLoad._instance.SaveExp();
		LevelShow();
		if (up && playerUp != null)
		{
			playerUp.SetActive(true);
		}
	}

	GameObject MainPage()
	{
		if (mainInf == null && LogoManger._instance != null)
			mainInf = LogoManger._instance.MainInf;
		return mainInf;
	}

	/// <summary> The page on screen: the last one switched to, else the page the title opened after a battle. </summary>
	GameObject NowPage()
	{
		if (nowPage != null && nowPage.activeSelf)
			return nowPage;
		LogoManger logo = LogoManger._instance;
		if (logo != null)
		{
			foreach (GameObject go in new GameObject[] { logo.Levels, logo.BossUI, logo.PKUI, logo.MainInf })
			{
				if (go != null && go.activeSelf)
					return go;
			}
		}
		return nowPage;
	}

	static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null && t.name != "UI"; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	/// <summary> Records a page switch done by the caller (from hidden, to shown); the main page clears the history. </summary>
	public void OnConv(GameObject from, GameObject to)
	{
		if (to == null)
			return;
		if (to == MainPage())
		{
			history.Clear();
		}
		else if (from != null && from != to && (LogoManger._instance == null || from != LogoManger._instance.gameObject))
		{
			history.Remove(to);
			history.Add(from);
		}
		nowPage = to;
		nowShow = PathOf(to);
	}

	/// <summary> Back one page (to the main page when there is no history); moves the guide on at its Return steps. </summary>
	public void OnReturnClick()
	{
		DialogueUI dialogue = DialogueUI._instance;
		if (dialogue != null && dialogue.gameObject.activeSelf && (SaveLoad.guide == 14 || SaveLoad.guide == 15 || SaveLoad.guide == 23))
		{
			SaveLoad.guide++;
			dialogue.Show();
		}
		GameObject from = NowPage();
		GameObject to = MainPage();
		if (history.Count > 0)
		{
			to = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);
		}
		if (to == null || to == from)
			return;
		if (from != null)
			from.SetActive(false);
		to.SetActive(true);
		nowPage = to;
		nowShow = PathOf(to);
	}

	/// <summary> Leaving the menu for a battle: the page history starts again. </summary>
	public void OnReturnClickTop()
	{
		history.Clear();
		returnTS.SetActive(false);
	}

	public bool ReturnTS()
	{
		return returnTS.activeSelf;
	}

	public void ReturnTSshow(bool show)
	{
		returnTS.SetActive(show);
	}

	/// <summary> Opens a gift pack (the one the gift icon offers) under parent, moved by offset. </summary>
	public void OnShowGift(GameObject parent, Vector3 offset)
	{
		string[] packs = { "Gift/60", "Gift/198", "Gift/328" };
		GameObject prefab = Resources.Load(packs[Mathf.Clamp(TubiaoManger.randtu, 0, 2)]) as GameObject;
		if (prefab != null)
		{
			NGUITools.AddChild(parent, prefab).transform.localPosition += offset;
		}
	}

	public void OnVip()
	{
		vip.spriteName = "img_vip_" + SaveLoad.vipNum;
		energy.text = SaveLoad.energy + "/" + EnergyMax();
	}

	/// <summary> Opens the VIP page from the page on screen. </summary>
	public void OnVipClick()
	{
		Open(vipUI);
	}

	void Open(GameObject page)
	{
		GameObject from = NowPage();
		if (page == null || page == from)
			return;
		if (from != null)
			from.SetActive(false);
		page.SetActive(true);
		OnConv(from, page);
	}

	/// <summary> The avatar opens the role info page; it hides this bar and reopens nowShow on return. </summary>
	void OnTXClick()
	{
		GameObject from = NowPage();
		if (roleInfoUI == null)
			return;
		if (from != null)
		{
			nowShow = PathOf(from);
			from.SetActive(false);
		}
		roleInfoUI.SetActive(true);
		gameObject.SetActive(false);
	}

	void OnAddGoldClick()
	{
		TopUpUI.type = 1;
		topUpUI.SetActive(true);
	}

	void OnAddDiamondClick()
	{
		TopUpUI.type = 2;
		topUpUI.SetActive(true);
	}

	void OnAddEnergyClick()
	{
		addType = "体力";
		promptUI.SetActive(true);
	}

	/// <summary> The item shop's second buy prompt (GoodsCard) confirms addType as the battle's buy prompt
	/// does it (BillingManger): grenades and medkits, 40 diamonds for 4 grenades, 1 airstrike and 2 medkits;
	/// airstrikes, 3 for 4500 gold. Short of money, the top-up page opens. </summary>
	public void OnBuyGoods()
	{
		bool airstrike = addType == "火力压制";
		if (!airstrike && addType != "手雷" && addType != "医疗包")
			return;
		if (airstrike ? SaveLoad.gold < 4500 : SaveLoad.diamond < 40)
		{
			TopUpUI.type = airstrike ? 1 : 2;
			topUpUI.SetActive(true);
			return;
		}
		if (airstrike)
		{
			OnGold(-4500);
			OnAirstrike(3);
			SaveLoad.GMHL += 3;
		}
		else
		{
			OnDiamond(-40);
			OnGrenades(4);
			OnAirstrike(1);
			OnMedikit(2);
			SaveLoad.GMSL += 4;
			SaveLoad.GMHL++;
			SaveLoad.GMYL += 2;
		}
		SaveLoad.SaveGMSL();
		SaveLoad.SaveGMHL();
		SaveLoad.SaveGMYL();
	}

	/// <summary> The first buy prompt's packs (BuyPrompt), bought with diamonds: item, count, price. No price
	/// for them is in the game's data; each is one plain pack. </summary>
	public static readonly string[] PromptGoods = { "强化芯片", "扫荡券", "体力" };
	public static readonly int[] PromptCount = { 5, 5, 30 };
	public static readonly int[] PromptPrice = { 20, 20, 20 };

	/// <summary> The first buy prompt's confirm: the pack of addType for its diamonds; short of them, the top-up page opens. </summary>
	public void OnBuyPrompt()
	{
		int i = Array.IndexOf(PromptGoods, addType);
		if (SaveLoad.diamond < PromptPrice[i])
		{
			TopUpUI.type = 2;
			topUpUI.SetActive(true);
			return;
		}
		OnDiamond(-PromptPrice[i]);
		OnWT(PromptCount[i], addType);
	}

	public void TXShow(int i)
	{
		tx.spriteName = "img_topbar_tx" + i;
		btnTX.normalSprite = "img_topbar_tx" + i;
	}

	public void NameShow()
	{
		nameLabel.text = SaveLoad.roleName;
	}

	/// <summary> After the save was wiped: every label again, a fresh energy clock and no history. </summary>
	public void OnResetTheArchive()
	{
		history.Clear();
		SaveEnergyStamp(Now());
		ShowAll();
	}

	/// <summary> Combat power: each equipped weapon's fire raised a third per upgrade level (as role info shows it), plus 10 a level. </summary>
	public int GetZDL()
	{
		float zdl = SaveLoad.LV * 10;
		foreach (Weapon w in WeaponData.weaponList)
		{
			if (w.ID == SaveLoad.useWeapon1 || w.ID == SaveLoad.useWeapon2)
				zdl += w.Fire + w.Fire / 3 * w.Level;
		}
		return (int)GameUtils.GetRoundFloat(zdl, 0);
	}
}
