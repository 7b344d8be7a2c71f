/*
 * Shows a detail panel for the weapon in WeaponData.thisWeapon: a trait line, a rarity banner,
 * name, type, stat labels, a spawned preview model and a compare button. Awake caches the child
 * widgets and wires the button. The first Update after enabling runs Init once. OnDisable destroys
 * the model and rearms that flag, so the next enable rebuilds the panel for whichever weapon is
 * then selected. Owned weapons show current stats; unowned ones show computed full-level values.
 */
using System;
using UnityEngine;

public class WeaponShow : MonoBehaviour
{
	//武器名
	private UILabel name;
	//武器类型
	private UILabel type;
	//武器挂点
	private Transform weaponPos;
	//武器
	private Weapon weapon;
	public GameObject weaponShow;
	public GameObject compare;
	private GameObject go;

	private UILabel state;
	private UILabel hl;		//火力
	private UILabel hdsj;	//换弹速度
	private UILabel ss;		//射速
	private UILabel jzd;	//精准度
	private UILabel sh;		//伤害
	private UILabel bjl;	//暴击率
	private UILabel dj;		//弹夹
	private UILabel hzl;	//后坐力
	private UIButton btnCompare;
	private bool isHave;

	private UISprite top;
	private UILabel character;

	void Awake()
	{
		name = transform.Find("Name").GetComponent<UILabel>();
		type = transform.Find("Type").GetComponent<UILabel>();
		weaponPos = transform.Find("Weapon/Weapon/Weapon").GetComponent<Transform>();
		state  = transform.Find ("state").GetComponent<UILabel> ();
		hl = transform.Find ("HL/Label").GetComponent<UILabel> ();
		hdsj = transform.Find ("HDSJ/Label").GetComponent<UILabel> ();
		ss = transform.Find ("SS/Label").GetComponent<UILabel> ();
		jzd = transform.Find ("JZD/Label").GetComponent<UILabel> ();
		sh = transform.Find ("SH/Label").GetComponent<UILabel> ();
		bjl = transform.Find ("BJL/Label").GetComponent<UILabel> ();
		dj = transform.Find ("DJ/Label").GetComponent<UILabel> ();
		hzl = transform.Find ("HZL/Label").GetComponent<UILabel> ();
		btnCompare = transform.Find ("CompareButton").GetComponent<UIButton> ();
		top = transform.Find ("top").GetComponent<UISprite> ();
		character = transform.Find ("character").GetComponent<UILabel> ();

		// NGUI binds this delegate by method name, so renaming OnCompare breaks the click without
		// a compile error.
		EventDelegate item= new EventDelegate (this,"OnCompare");
		btnCompare.onClick.Add (item);
	}

	private void OnDisable()
	{
		// Destroying the model and resetting both flags gives each enable one fresh model. It also
		// stops an owned earlier weapon from leaving isHave true for the next one.
		GameObject.Destroy(go);
		isShow = true;
		isHave = false;
	}

	/// <summary>
	/// Starts true so the first Update after Awake calls Init.
	/// </summary>
	private bool isShow=true;
	void Update() {
		if (isShow) {
			Init();
			isShow = false;
		}
		
	}

	private void Init()
	{
		weapon = WeaponData.thisWeapon;
		// IDs outside 1–18 have no case and keep whatever trait text the label already had.
		switch (weapon.ID) {
		case 1:
			character.text = "";
			break;
		case 2:
			character.text = "";
			break;
		case 3:
			character.text = "";
			break;
		case 4:
			character.text = "武器特性：极高的射速";
			break;
		case 5:
			character.text = "武器特性：击杀掉落金币";
			break;
		case 6:
			character.text = "武器特性：击杀掉落钻石";
			break;
		case 7:
			character.text = "武器特性：极高的射速";
			break;
		case 8:
			character.text = "";
			break;
		case 9:
			character.text = "";
			break;
		case 10:
			character.text = "";
			break;
		case 11:
			character.text = "";
			break;
		case 12:
			character.text = "武器特性：可击穿盾牌";
			break;
		case 13:
			character.text = "武器特性：击杀掉落金币";
			break;
		case 14:
			character.text = "武器特性：击杀掉落钻石";
			break;
		case 15:
			character.text = "武器特性：可击穿盾牌";
			break;
		case 16:
			character.text = "";
			break;
		case 17:
			character.text = "武器特性：极高的射速";
			break;
		case 18:
			character.text = "武器特性：范围爆炸伤害";
			break;
		}

		// Star levels are indexed by ID - 1, so IDs start at 1. For example, 5 stars selects
		// img_purple; values outside 1–9 leave the previous sprite.
		switch (SaveLoad.weaponStar [weapon.ID - 1]) {
		case 1:
		case 2:
		case 3:
			top.spriteName = "img_blue";
			break;
		case 4:
		case 5:
		case 6:
			top.spriteName = "img_purple";
			break;
		case 7:
		case 8:
		case 9:
			top.spriteName = "img_orange";
			break;
		}

		//武器名
		name.text = "【 "+weapon.Name+" 】";
		//武器类型
		switch (weapon.Type) {
		case 1:
			type.text = "突击枪";
			if (weapon.ID == 17) {
				type.text = "重机枪";
			}
			break;
		case 2:
			type.text = "狙击枪";
			if (weapon.ID == 18) {
				type.text = "爆破弩";
			}
			break;
		}
		// Max fire is the default; the owned branch below overwrites it with current fire.
		hl.text = GameUtils.GetRoundFloat(weapon.MaxFire,0).ToString();
		//拥有自身加载
		foreach (int w in WeaponData.haveWeaponList ) {
			if (w == weapon.ID) {
				state.text = "武器当前属性";
				hl.text = GameUtils.GetRoundFloat (weapon.Fire, 0).ToString ();
				hdsj.text = GameUtils.GetRoundFloat (weapon.LoadingTime, 2)+ "S";
				ss.text = GameUtils.GetRoundFloat (weapon.NowFiringRate, 2) + "/S";
				jzd.text = GameUtils.GetRoundFloat (weapon.NowAccurate, 2) + "";
				sh.text = GameUtils.GetRoundFloat (weapon.NowDamage, 0) + "";
				bjl.text = GameUtils.GetRoundFloat (weapon.NowCrit, 0)+ "%";
				dj.text = GameUtils.GetRoundFloat (weapon.NowCartridge, 0)+ "发/弹夹";
				hzl.text = GameUtils.GetRoundFloat (weapon.NowRecoil, 2)+"";
				isHave = true;
				break;
			}
		}

		//未拥有自身加载
		if (!isHave) {
			state.text = "武器满级属性";
			hdsj.text = GameUtils.GetRoundFloat (weapon.LoadingTime, 2) + "S";
			ss.text = GameUtils.GetRoundFloat (weapon.FiringRateAdd * 3f + weapon.FiringRate, 2) + "/S";
			jzd.text = GameUtils.GetRoundFloat (weapon.AccurateAdd * 3f + weapon.Accurate, 2) + "";
			// Damage comes from MaxDamageparameter * 9 / FiringRate plus three increments, e.g. 10
			// * 9 / 3 + 2 * 3 = 36.
			sh.text = GameUtils.GetRoundFloat (weapon.MaxDamageparameter * 9f / weapon.FiringRate + weapon.DamageAdd * 3f, 0)+ "";
			// Crit is stored as a fraction and scaled to percent, e.g. (0.01 * 3 + 0.05) * 100 =
			// 8%.
			bjl.text = GameUtils.GetRoundFloat ((weapon.CritAdd * 3f + weapon.Crit)*100f, 0) + "%";
			dj.text = GameUtils.GetRoundFloat (weapon.CartridgeAdd * 3f + weapon.Cartridge, 0) + "发/弹夹";
			hzl.text = GameUtils.GetRoundFloat (weapon.RecoilAdd * 3f + weapon.Recoil, 2) + "";
		}


		// The preview prefab is loaded from Resources by the weapon's numeric ID.
		go = Instantiate(Resources.Load("WeaponShow/" + weapon.ID))as GameObject;
		go.transform.parent = weaponPos;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3 (1f, 1f, 1f);
		// GetComponentsInChildren includes the root, so every node moves to layer 11. Clones of
		// prefabs 7 and 15 use layer 31 instead.
		Transform[] allChildren = go.GetComponentsInChildren<Transform>();
		foreach(Transform child in allChildren)
		{
			child.gameObject.layer = 11;
			//游戏画面武器的layer
			if(go.name == "7(Clone)" || go.name == "15(Clone)"){
				child.gameObject.layer = 31;
			}

		}

		// A weapon equipped in either slot cannot be compared, so the button is disabled and
		// greyed. The else branch restores it because the panel is reused.
		if (weapon.ID == SaveLoad.useWeapon1 || weapon.ID == SaveLoad.useWeapon2) {
			//灰调
			btnCompare.enabled = false;
			btnCompare.gameObject.GetComponent <UISprite>().color = Color.gray;
		}else{
			btnCompare.enabled = true;
			btnCompare.gameObject.GetComponent <UISprite>().color = Color.white;
		}

	}
	public void HideUI()
	{
		weaponShow.SetActive(false);
	}
	private void OnCompare()
	{
		// Hides the detail panel and opens the compare panel in its place.
		weaponShow.SetActive(false);
		compare.SetActive(true);
	}
}
