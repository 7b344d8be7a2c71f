/*
 * Fills a role-info panel from the static SaveLoad values and shows the chosen character model
 * holding both equipped weapons. Awake caches each child widget by path and wires the three
 * buttons. OnEnable, which Unity runs after Awake, refreshes the labels and instantiates the
 * weapon models, and OnDisable destroys them, so each time the panel opens it builds a fresh pair.
 * Other code can call TXShow and NameShow to refresh the avatar and name while the panel is open.
 */
using UnityEngine;

public class RoleInfoManager : MonoBehaviour {

	public GameObject txSelect;

	public GameObject topbar;

	private GameObject boy;
	private GameObject girl;

	private GameObject go1;
	private GameObject go2;

	private Transform boyTJ;
	private Transform boyJJ;
	private Transform girlTJ;
	private Transform girlJJ;

	public static RoleInfoManager _instance;

	private UIButton btnTX;
	private UIButton btnXGName;
	private UIButton btnReturn;

	private UISlider bar;
	private UILabel  playerName;
	private UILabel playerLevel;
	private UILabel zdl;
	private UILabel hp;

	private UILabel PVPNumber;
	private UILabel PVPWin;
	private UILabel PVPSuccess;
	private UILabel PVPFail;

	private UILabel weaponname1;
	private UILabel weaponname2;

	private UILabel weaponLv1;
	private UILabel weaponLv2;

	private UILabel fire1;
	private UILabel fire2;

	private UISprite weapon1;
	private UISprite weapon2;

	private GameObject root;

	private Weapon mainWeapon;
	private Weapon secondWeapon;

	void Awake()
	{
		_instance = this;

		// The Find paths must match the prefab hierarchy exactly; a renamed child makes Find
		// return null, and the following gameObject or GetComponent access then throws.
		boy = transform.Find("PlayerShow/Role/boy").gameObject;
		girl = transform.Find("PlayerShow/Role/girl").gameObject;

		boyTJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
		boyJJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();

		girlTJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
		girlJJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();

		root = GameObject.Find("UI");

		btnTX = transform.Find("Info/BG/Role/TX").GetComponent<UIButton>();
		btnXGName = transform.Find("Info/BG/Role/ChangeName").GetComponent<UIButton>();

		btnReturn = transform.Find("Return").GetComponent<UIButton>();

		playerName = transform.Find("Info/BG/Role/Name").GetComponent<UILabel>();
		playerLevel = transform.Find("Info/BG/Role/LV").GetComponent<UILabel>();
		bar = transform.Find("Info/BG/Role/Level").GetComponent<UISlider>();

		zdl = transform.Find("Info/BG/Info/Fire").GetComponent<UILabel>();
		hp = transform.Find("Info/BG/Info/HP").GetComponent<UILabel>();

		PVPNumber = transform.Find("Info/BG/Info/PVPNumber").GetComponent<UILabel>();
		PVPWin = transform.Find("Info/BG/Info/PVPWin").GetComponent<UILabel>();
		PVPSuccess = transform.Find("Info/BG/Info/PVPSuccess").GetComponent<UILabel>();
		PVPFail = transform.Find("Info/BG/Info/PVPFail").GetComponent<UILabel>();

		weaponname1 = transform.Find("Info/BG/Weapon/WeaponName1").GetComponent<UILabel>();
		weaponname2 = transform.Find("Info/BG/Weapon/WeaponName2").GetComponent<UILabel>();
	
		weaponLv1 = transform.Find("Info/BG/Weapon/QHLV1").GetComponent<UILabel>();
		weaponLv2 = transform.Find("Info/BG/Weapon/QHLV2").GetComponent<UILabel>();
	
		fire1 = transform.Find("Info/BG/Weapon/Fire1").GetComponent<UILabel>();
		fire2 = transform.Find("Info/BG/Weapon/Fire2").GetComponent<UILabel>();

		weapon1 = transform.Find("Info/BG/Weapon/Weapon1").GetComponent<UISprite>();
		weapon2 = transform.Find("Info/BG/Weapon/Weapon2").GetComponent<UISprite>();
		
		// NGUI EventDelegate binds by method name, so these strings must stay in step with the
		// names of the handler methods below.
		EventDelegate ed = new EventDelegate(this, "OnTXClick");
		btnTX.onClick.Add(ed);
		
		EventDelegate ed1 = new EventDelegate(this, "OnXGNameClick");
		btnXGName.onClick.Add(ed1);
		
		EventDelegate ed2 = new EventDelegate(this, "OnReturnClick");
		btnReturn.onClick.Add(ed2);

	}

	/// <summary>
	/// Shows the boy model when SaveLoad.sex is 1 and the girl model for any other value. It resets
	/// the shown model to its parent's origin, then hangs the weapons on that model's two attach
	/// points.
	/// </summary>
	public void OnRoleWeaponShowManger()
	{
		if (SaveLoad.sex == 1) {
						boy.SetActive (true);
						girl.SetActive (false);

						boy.transform.localPosition = Vector3.zero;
						boy.transform.localRotation = Quaternion.identity;

						RoleWeaponShow (boyTJ, boyJJ);
				} else {

						boy.SetActive (false);
						girl.SetActive (true);

						girl.transform.localPosition = Vector3.zero;
						girl.transform.localRotation = Quaternion.identity;

						RoleWeaponShow (girlTJ, girlJJ);
				}
	}

	void OnEnable()
	{
		OnRoleWeaponShowManger ();
		PVPNumber.text = SaveLoad.PvPNumber.ToString ();
		PVPSuccess.text = SaveLoad.PvPSuccess.ToString ();
		PVPFail.text = SaveLoad.PvPFail.ToString ();

		// Guards the division by zero; for example, 3 successes out of 8 matches gives 0.375,
		// which goes through GetRoundFloat2 and is scaled by 100 before the percent sign is added.
		if (SaveLoad.PvPNumber != 0) {
			float temp = GameUtils.GetRoundFloat2((float)SaveLoad.PvPSuccess / SaveLoad.PvPNumber,2);
			PVPWin.text = temp*100 + "%";

		}else{
			PVPWin.text = "0%";
		}

		playerLevel.text = SaveLoad.LV + "级";
		// Progress is experience divided by the table entry for the current level, for example 150
		// of 300 gives 0.5; SaveLoad.LV must be a valid index into TopBar.playerLevel.
		bar.value = (float)SaveLoad.Exp / (float)TopBar.playerLevel [SaveLoad.LV];

		zdl.text = TopBar._instance.GetZDL ().ToString ();
		// Health grows linearly with level, for example level 5 with LevelHP 20 and InitHP 100
		// shows 200.
		hp.text = (SaveLoad.LV * SaveLoad.LevelHP + SaveLoad.InitHP ).ToString ();

		TXShow (SaveLoad.txNum);

		NameShow (SaveLoad.roleName);

		WeaponShow ();
	}

	/// <summary>
	/// Destroys the weapon models made in OnEnable so the next opening does not stack a second
	/// pair, then has the top bar refresh its own name display.
	/// </summary>
	void OnDisable()
	{
		Destroy (go1);
		Destroy (go2);
		TopBar._instance.NameShow ();
	}

	/// <summary>
	/// Picks the entries whose IDs match the two equipped IDs; if several entries share an ID, the
	/// last one wins.
	/// </summary>
	void WeaponShow()
	{
				foreach (Weapon weapon in WeaponData.weaponList) {
						if (weapon.ID == SaveLoad.useWeapon1) {
								mainWeapon = weapon;	
						}

						if (weapon.ID == SaveLoad.useWeapon2) {
								secondWeapon = weapon;	
						}
				}

				weaponname1.text = "【" + " " + mainWeapon.Name + " " +"】";
				// Displayed power adds a third of the base Fire per weapon level, for example Fire
				// 30 at level 2 gives 30 + 10 * 2 = 50, rounded to no decimals.
				fire1.text = GameUtils.GetRoundFloat (mainWeapon.Fire + mainWeapon.Fire/3 * mainWeapon.Level,0).ToString ();

				weaponname2.text = "【" + " " + secondWeapon.Name+ " " +"】";
				fire2.text =GameUtils.GetRoundFloat ( secondWeapon.Fire + secondWeapon.Fire/3 * secondWeapon.Level,0).ToString ();

				weapon1.spriteName = "" + mainWeapon.ID;
				weapon2.spriteName = "" + secondWeapon.ID;

				weaponLv1.text = mainWeapon.Level + "级";
				weaponLv2.text = secondWeapon.Level + "级";

	}

	/// <summary>
	/// Loads each equipped weapon prefab from Resources under Weapon/&lt;id&gt; and parents it to
	/// an attach point. When the first weapon's type is 1, it goes to t1 and the second weapon to
	/// t2; otherwise they swap.
	/// </summary>
	private void RoleWeaponShow(Transform t1,Transform t2)
	{
		go1 = Instantiate (Resources.Load  ("Weapon/" + SaveLoad.useWeapon1)) as GameObject;
		go2 = Instantiate (Resources.Load  ("Weapon/" + SaveLoad.useWeapon2)) as GameObject;
		
		if (WeaponData._intance.GetWeaponType (SaveLoad.useWeapon1)== 1) {
			go1.transform.parent = t1;
			go2.transform.parent = t2;
		
		} else {
				go1.transform.parent = t2;
				go2.transform.parent = t1;
				}

		go1.transform.localPosition = Vector3.zero;
		go1.transform.localRotation = Quaternion.identity;
		
		go1.transform.localScale = new Vector3(1,1,1);

		// Every transform under the weapon, root included, goes on layer 11, except clones of the
		// prefabs named 7 or 15, which go on layer 31.
		foreach (Transform trans in go1.GetComponentsInChildren<Transform>()) {
				trans.gameObject.layer = 11;
				if(go1.name == "7(Clone)" || go1.name == "15(Clone)"){
						trans.gameObject.layer = 31;
				}
		}
		
		
		go2.transform.localPosition = Vector3.zero;
		go2.transform.localRotation = Quaternion.identity;
		
		go2.transform.localScale = new Vector3(1,1,1);

		foreach (Transform trans in go2.GetComponentsInChildren<Transform>()) {
				trans.gameObject.layer = 11;
				if(go2.name == "7(Clone)" || go2.name == "15(Clone)"){
						trans.gameObject.layer = 31;
				}
		}
		


	}
	private void OnTXClick()
	{
		txSelect.SetActive (true);
	}
	
	private void OnXGNameClick()
	{
		transform.Find("ChangeNameUI").gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Deactivating this object runs OnDisable first; the top bar and the panel named by
	/// TopBar.nowShow under the UI root are then shown again.
	/// </summary>
	private void OnReturnClick()
	{
		gameObject.SetActive (false);
		topbar.SetActive (true);
		
		root.transform.Find (TopBar.nowShow).gameObject.SetActive (true);
		
	}

	public void TXShow(int i)
	{
		// Setting normalSprite as well keeps NGUI from swapping back to the old avatar when the
		// button returns to its normal state.
		btnTX.gameObject.GetComponent<UISprite>().spriteName = "img_topbar_tx" + i;
		btnTX.normalSprite = "img_topbar_tx" + i;
	}

	public void NameShow(string str)
	{
		playerName.text = str;
	}
}
