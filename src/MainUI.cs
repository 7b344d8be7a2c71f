/*
 * Runs the in-battle HUD. It binds the on-screen buttons to player actions and each frame redraws
 * health, ammo, item counts, the wave timer and boss health, while also running the tutorial,
 * enemy introductions and scripted hints chosen by GameConst.showMapIndex and showWaveIndex. Awake
 * publishes the singleton and registers the spawn and death callbacks; Init runs once on the first
 * Update after GameSystem reports everything initialised, and the per-frame logic after it uses
 * the references Init finds. Spawned objects and enemies are kept in arrival order in objt and
 * enemyObj, and scripted steps address them by fixed slot. Shared fields such as NowSound, the
 * text shown in textT and several timers carry the tutorial from one frame to the next.
 */
using System;
using BehaviorDesigner.Runtime;
using ShootGame.Datas.Weapon;
using LoaderLib.Datas;
using UnityEngine;

public class MainUI : MonoBehaviour
{
	/// <summary>
	/// Full width of the health bar in UI units. UpdateUserInfoUI scales it by the hp ratio, so 50
	/// of 100 hp draws a bar 79 units wide.
	/// </summary>
	private static float BLOOD_W = 158f;

	/// <summary>
	/// Read by UpdateWaveTimer. While false, the last-ten-seconds voice clips are not started, but
	/// the label still turns red and pulses.
	/// </summary>
	public static bool IsTimeUpdate = true;

	private PlayerController playerCtrl;

	/// <summary>
	/// Assigned in Awake, so it refers to the instance that woke last.
	/// </summary>
	public static MainUI _instance;

	private Transform PTransform;

	private GameObject humLeft;

	private GameObject humRight;

	[HideInInspector]
	public UIPanel bloodBar;

	[HideInInspector]
	public UIButton SwapContainer;

	[HideInInspector]
	public UIButton MoveLeftButton;

	[HideInInspector]
	public UIButton MoveRightButton;

	[HideInInspector]
	public UIButton Cover;

	[HideInInspector]
	public UIButton Reload;

	[HideInInspector]
	public UIButton XueBao;

	[HideInInspector]
	public UIButton KongXi;

	[HideInInspector]
	public UIButton ShouLei;

	[HideInInspector]
	public UIButton Pause;

	[HideInInspector]
	public UILabel BloodLabel;

	[HideInInspector]
	public UILabel LevelLabel;

	[HideInInspector]
	public UILabel XueBaoLabel;

	[HideInInspector]
	public UILabel KongXiLabel;

	[HideInInspector]
	public UILabel ShouLeiLabel;

	[HideInInspector]
	public UILabel BullectCount;

	[HideInInspector]
	public UILabel TimerLabel;

	[HideInInspector]
	public UISprite WeaponIcon1;

	[HideInInspector]
	public UISprite WeaponIcon2;

	[HideInInspector]
	public UISprite btnChange;

	[HideInInspector]
	public UISprite btnChange2;

	[HideInInspector]
	public UIEventTrigger Attack;

	[HideInInspector]
	public UIScrollView ScrollView;

	[HideInInspector]
	public HurtDirUI hurtDirUI;

	private bool IsLeftRight = true;

	[HideInInspector]
	public GameObject weakUI;

	[HideInInspector]
	public CrossHairUI crossHairUI;

	[HideInInspector]
	public ScopeCrossUI scopeCrossUI;

	[HideInInspector]
	public WarningUI warningUI;

	/// <summary>
	/// Set right after the first Init call. Until then Update returns before the per-frame HUD
	/// logic, which needs the widgets Init looks up.
	/// </summary>
	[HideInInspector]
	public bool isInit;

	private GameObject Toolmark;

	private GameObject Tools;

	private GameObject Tools2;

	/// <summary>
	/// One random scale shared by the Tools and Tools2 pop-up tweens in OnToolMark.
	/// </summary>
	private float rand;

	[HideInInspector]
	public GameObject[] objt = new GameObject[20];

	private bool IsGuide;

	private GameObject xian;

	private GameObject right;

	private GameObject left;

	private GameObject up;

	private GameObject down;

	/// <summary>
	/// Voice clips indexed by NowSound in GuidePlaySound. Slots 24 and 25 are also played directly
	/// as one-shot cues by the kill and aim handlers.
	/// </summary>
	public AudioClip[] GuideSound;

	/// <summary>
	/// Two pairs of victory clips. OnSuccessAudio picks the pair from SaveLoad.sex.
	/// </summary>
	public AudioClip[] SuccessSound;

	/// <summary>
	/// Indexed by the remaining whole seconds minus one in UpdateWaveTimer, so slot 0 plays at one
	/// second left and slot 9 at ten.
	/// </summary>
	public AudioClip[] CountDownSound;

	/// <summary>
	/// On map 1, slot 0 goes with the hint on the right move button and slot 1 with the hint on the
	/// left one.
	/// </summary>
	public AudioClip[] moveAudio;

	[HideInInspector]
	public int NowSound;

	private UILabel textT;

	private UILabel textT2;

	/// <summary>
	/// Tutorial chapter 1, 2 or 3, set by OnGuide0, OnGuide1 or OnGuide2 from the wave index. At 0,
	/// the chapter blocks in OnGuide do nothing.
	/// </summary>
	private int NowGuide;

	private UISprite click;

	private UISprite finger;

	/// <summary>
	/// Next free slot in objt; only CreatObjEnemy advances it.
	/// </summary>
	private int objNow = 0;

	/// <summary>
	/// Number of enemies reported through CreatEnemy. It is the next enemyObj slot and also the
	/// loop bound in OnPauseEnemy.
	/// </summary>
	private int enemyNow = 0;

	[HideInInspector]
	public GameObject[] enemyObj = new GameObject[45];

	/// <summary>
	/// Prefab for the direction arrow. Its instance pointAt0 is rotated toward the current guide
	/// target with the angle from WorldToUI.
	/// </summary>
	public GameObject pointAt;

	private UIButton stat;

	private GameObject pointAt0;

	/// <summary>
	/// Seconds the attack trigger has been enabled in tutorial chapter 3; after 5 the medkit prompt
	/// may appear. OnGuide24 sets it to 20 after the medkit and to -100000 after the air strike,
	/// which keeps that prompt from coming back.
	/// </summary>
	private float timexuebao = 0f;

	/// <summary>
	/// Turns true on the first OnGuide24 call. It separates the medkit step from the air-strike
	/// step in chapter 3.
	/// </summary>
	private bool IsAddXue = false;

	[HideInInspector]
	public UISlider countdown;

	private UISlider exdown;

	/// <summary>
	/// Seconds the prompt box has shown the default text (guide text 5, or the plain "destroy all"
	/// prompt on map 1 wave 3). Above 2 the box hides; values below zero delay that.
	/// </summary>
	private float timeXiao;

	/// <summary>
	/// Seconds left on the heavy-weapon countdown slider, refilled from the FPWeaponTimer global.
	/// </summary>
	private float timecount;

	/// <summary>
	/// Seconds left on the 20-second explosive bar; Init and the bomb-idle branch in Update reset
	/// it to 20.
	/// </summary>
	private float extimedown;

	private GameObject scanning;

	private GameObject aimgo;

	/// <summary>
	/// Spawn index (0 to 5) of the enemy that becomes the kill target on map 1 wave 6 and map 3
	/// wave 6.
	/// </summary>
	private int aimrand;

	/// <summary>
	/// Name of that kill target. DestoryEnemy ends the wave as a win when an object with this name
	/// dies, and OnScanning gives it its own label.
	/// </summary>
	private string aimname;

	private GameObject aimTragt;

	/// <summary>
	/// Set once an introduction has played, so most OnIntrodShow branches fire only once per wave.
	/// </summary>
	private bool introduce;

	/// <summary>
	/// Half-width, in UI world units, of the square around the arrow inside which WorldToUI hides
	/// it. Ondetonate widens it to 0.5 or 1.5.
	/// </summary>
	private float distanceAim = 0.2f;

	/// <summary>
	/// Set by OnGuide13. From then on, the Aim animator flag alone no longer makes WorldToUI toggle
	/// the arrow.
	/// </summary>
	private bool isX;

	private UISlider BossBar;

	[HideInInspector]
	public AudioSource guideAudio;

	public Camera itdc;

	private UILabel textintroduce;

	private int introduceNum;

	/// <summary>
	/// Slot in enemyObj that the introduction camera frames.
	/// </summary>
	private int introducename;

	private UISlider springTime;

	/// <summary>
	/// Seconds left on the reload bar. OnReload sets it and Update counts it down.
	/// </summary>
	private float springTimeDown;

	private UILabel springlabel;

	private ShootGame.Datas.Weapon.WeaponData sniperData;

	private ShootGame.Datas.Weapon.WeaponData rifleData;

	/// <summary>
	/// While true, OnBossBar moves aimTragt onto the boss bone at bossPath every frame. onComplete
	/// sets it after the converging lines land; the skill-stop event, boss deaths and OnGuide25
	/// clear it.
	/// </summary>
	private bool kaishoot;

	private GameObject billing;

	/// <summary>
	/// True once the bomb on objt[0] reports idle, which stops Oninr from reopening the explosive
	/// bar. CreatEnemy clears it when a type 6 enemy spawns on the same waves.
	/// </summary>
	private bool inir;

	[HideInInspector]
	public bool kaitime;

	/// <summary>
	/// Bone path under the boss where the weak-point marker and the converging lines aim.
	/// CreatEnemy sets it according to which boss type spawned.
	/// </summary>
	private string bossPath;

	/// <summary>
	/// Boss bar palette. In segment n (counting from 1), the foreground uses entry n-1 and the
	/// layer underneath uses entry n.
	/// </summary>
	private Color[] Hptiao = new Color[6];

	private bool boosdian;

	/// <summary>
	/// Number of equal hp segments the boss bar is split into: 2, 4 or 5 in this code.
	/// </summary>
	private float HPBossTiao;

	/// <summary>
	/// Bosses killed on map 2 wave 7. At 2, Update hides the boss bar.
	/// </summary>
	private int BossXiao;

	private Animator PLayerAnim;

	/// <summary>
	/// Set when the boss is gone; from then on Update keeps the weak-point marker hidden on the
	/// boss waves.
	/// </summary>
	private bool bossAim;

	private bool GameOver;

	private GameObject tryOut;

	[HideInInspector]
	private bool HumleftShow = false;

	private bool HumRightShow = false;

	/// <summary>
	/// Set by CreatEnemy when the 12th enemy of wave 2, 3 or 4 spawns (the 10th on map 5). Update
	/// then calls UIControl.OnShow once conditions allow.
	/// </summary>
	private bool OnShowOnOff;

	private UISprite weaponIcon1H;

	private UISprite weaponIcon2H;

	/// <summary>
	/// One reusable pointer hint that is created under the pause, swap or medkit button and later
	/// reparented or destroyed.
	/// </summary>
	private GameObject click0201;

	/// <summary>
	/// Keeps the scripted pause and swap hints in Update from being created a second time after
	/// their pointer is destroyed.
	/// </summary>
	private bool clickBool;

	private UILabel playerNumber;

	private UILabel enemyNumber;

	private UIButton timeButton;

	private int enemyEnd;

	private EnemyController thistype;

	private AvatarProperties thisava;

	private GameObject bossDi;

	private UISprite bossDiTu;

	private UISprite bossX;

	private UILabel bossName;

	private GameObject CoverStart;

	private TweenScale CountDownTween;

	/// <summary>
	/// Runs before anything spawns. It registers CreatObjEnemy, CreatEnemy and DestoryEnemy by
	/// method name on GameConst's shared callback lists, so they fire as the wave spawns objects
	/// and kills enemies. UI clicks and touch input start disabled here; OnHide2 is the method in
	/// this class that turns them back on.
	/// </summary>
	private void Awake()
	{
		objNow = 0;
		enemyNow = 0;
		PTransform = base.transform;
		_instance = this;
		BossBar = PTransform.Find("BossBar/Sprite").GetComponent<UISlider>();
		if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6)
		{
			// The integer Range excludes its upper bound, so the kill target is one of the first
			// six enemies spawned.
			aimrand = UnityEngine.Random.Range(0, 6);
		}
		if (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 6)
		{
			aimrand = UnityEngine.Random.Range(0, 6);
		}
		// The arrow for the map 1 wave 3 detonation hint is only created when the level was
		// started from the menu and its first Xingxing entry is still 0.
		if (GameConst.showMapIndex == 1 && GameConst.FromUI && GameConst.showWaveIndex == 3 && SaveLoad.Xingxing[ButtonClick.Level_G - 1, 0] == 0)
		{
			pointAt0 = NGUITools.AddChild(base.gameObject, pointAt);
		}
		EventDelegate item = new EventDelegate(this, "CreatObjEnemy");
		GameConst.SpawnEventObjActions.Add(item);
		EventDelegate item2 = new EventDelegate(this, "CreatEnemy");
		GameConst.SpawnEnemyActions.Add(item2);
		EventDelegate item3 = new EventDelegate(this, "DestoryEnemy");
		GameConst.EnemyDownActions.Add(item3);
		UIControl.UIClickEnable = false;
		EasyTouchManager.IsEnable = false;
	}

	/// <summary>
	/// Called once from Update, after GameSystem.IsAllInitOK, because it needs the player and other
	/// scene objects. It finds every widget by child path (a renamed child throws here), wires
	/// clicks to PlayerController handlers and to this class, copies item counts from saved data,
	/// picks the tutorial chapter, registers behaviour-tree events and loads the reload data for
	/// both equipped weapons.
	/// </summary>
	private void Init()
	{
		bossPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bone_yanqiu";
		playerCtrl = GameSystem.instance.player.GetComponent<PlayerController>();
		bloodBar = PTransform.FindChild("TopLeft/Scroll View").GetComponent<UIPanel>();
		SwapContainer = PTransform.FindChild("TopRight/SwapContainer").GetComponent<UIButton>();
		// ChangeWeapon is added before Onhua, so within the same click Onhua runs after the swap
		// handler.
		SwapContainer.onClick.Add(new EventDelegate(this, "ChangeWeapon"));
		SwapContainer.onClick.Add(new EventDelegate(this, "Onhua"));
		weaponIcon1H = SwapContainer.gameObject.transform.Find("BtnChange/WeaponIcon").GetComponent<UISprite>();
		weaponIcon2H = SwapContainer.gameObject.transform.Find("BtnChange2/WeaponIcon").GetComponent<UISprite>();
		MoveRightButton = PTransform.FindChild("MoveRight").GetComponent<UIButton>();
		MoveRightButton.onClick.Add(new EventDelegate(playerCtrl, "MoveRightHandler"));
		MoveLeftButton = PTransform.FindChild("MoveLeft").GetComponent<UIButton>();
		MoveLeftButton.onClick.Add(new EventDelegate(playerCtrl, "MoveLeftHandler"));
		Cover = PTransform.FindChild("BottomRight/BtnCover").GetComponent<UIButton>();
		Cover.onClick.Add(new EventDelegate(this, "OnCoverClick"));
		Reload = PTransform.FindChild("BottomRight/Reload").GetComponent<UIButton>();
		Reload.onClick.Add(new EventDelegate(playerCtrl, "ReloadWeaponHandler"));
		ShouLei = PTransform.FindChild("BottomLeft/shoulei").GetComponent<UIButton>();
		ShouLei.onClick.Add(new EventDelegate(playerCtrl, "HoldingGrenade"));
		XueBao = PTransform.FindChild("BottomLeft/xuebao").GetComponent<UIButton>();
		XueBao.onClick.Add(new EventDelegate(playerCtrl, "RecoveryHP"));
		KongXi = PTransform.FindChild("BottomLeft/kongxi").GetComponent<UIButton>();
		KongXi.onClick.Add(new EventDelegate(playerCtrl, "KongXi"));
		Pause = PTransform.FindChild("TopLeft/Pause").GetComponent<UIButton>();
		Pause.onClick.Add(new EventDelegate(UIControl.instance, "ToggleMenu"));
		BloodLabel = PTransform.FindChild("TopLeft/BloodBarInfo/BloodLabel").GetComponent<UILabel>();
		LevelLabel = PTransform.FindChild("TopLeft/BloodBarInfo/LevelLabel").GetComponent<UILabel>();
		BullectCount = PTransform.FindChild("TopRight/SwapContainer/BtnChange/BulletLabel").GetComponent<UILabel>();
		XueBaoLabel = PTransform.FindChild("BottomLeft/xuebao/XueBaoLabel").GetComponent<UILabel>();
		KongXiLabel = PTransform.FindChild("BottomLeft/kongxi/KongXiLabel").GetComponent<UILabel>();
		ShouLeiLabel = PTransform.FindChild("BottomLeft/shoulei/ShouLeiLabel").GetComponent<UILabel>();
		// PvP uses a different timer label whose parent is a button that ends the match.
		if (!GameConst.IsPvP)
		{
			TimerLabel = PTransform.FindChild("time/TimerLabel").GetComponent<UILabel>();
		}
		else
		{
			TimerLabel = PTransform.FindChild("PvPTime/TimeLabel").GetComponent<UILabel>();
			timeButton = TimerLabel.transform.parent.gameObject.GetComponent<UIButton>();
			timeButton.onClick.Add(new EventDelegate(UIControl.instance, "OnShowEndPvP"));
		}
		playerNumber = PTransform.FindChild("PvPTime/MyNumber").GetComponent<UILabel>();
		enemyNumber = PTransform.FindChild("PvPTime/EnemyNumber").GetComponent<UILabel>();
		TimerLabel.transform.parent.gameObject.SetActive(true);
		btnChange = PTransform.FindChild("TopRight/SwapContainer/BtnChange").GetComponent<UISprite>();
		btnChange2 = PTransform.FindChild("TopRight/SwapContainer/BtnChange2").GetComponent<UISprite>();
		WeaponIcon1 = PTransform.FindChild("TopRight/SwapContainer/BtnChange/WeaponIcon").GetComponent<UISprite>();
		WeaponIcon2 = PTransform.FindChild("TopRight/SwapContainer/BtnChange2/WeaponIcon").GetComponent<UISprite>();
		Attack = PTransform.FindChild("BottomRight/Attack").GetComponent<UIEventTrigger>();
		Attack.onPress.Add(new EventDelegate(playerCtrl, "AttackPressHandler"));
		Attack.onPress.Add(new EventDelegate(this, "OnAttAim"));
		Attack.onRelease.Add(new EventDelegate(playerCtrl, "AttackReleaseHandler"));
		Attack.onDragOut.Add(new EventDelegate(playerCtrl, "AttackReleaseHandler"));
		ScrollView = PTransform.FindChild("TopLeft/Scroll View").GetComponent<UIScrollView>();
		hurtDirUI = PTransform.FindChild("HurtDirUI").GetComponent<HurtDirUI>();
		weakUI = PTransform.FindChild("WeakUI").gameObject;
		crossHairUI = PTransform.FindChild("CrossHairUI").GetComponent<CrossHairUI>();
		scopeCrossUI = PTransform.FindChild("ScopeCrossUI").GetComponent<ScopeCrossUI>();
		warningUI = PTransform.FindChild("WarningUI").GetComponent<WarningUI>();
		textT = PTransform.Find("Guide/Sprite/Text").GetComponent<UILabel>();
		textT2 = PTransform.Find("Guide/Text2").GetComponent<UILabel>();
		textintroduce = PTransform.parent.Find("Textintroduce").GetComponent<UILabel>();
		click = PTransform.Find("Guide/Click").GetComponent<UISprite>();
		finger = PTransform.Find("Guide/Finger").GetComponent<UISprite>();
		stat = PTransform.Find("Guide/Container/Panel/Bg").GetComponent<UIButton>();
		stat.onClick.Add(new EventDelegate(this, "OnStatClick"));
		countdown = PTransform.Find("CountDown").GetComponent<UISlider>();
		// One weak-point marker is reused for the tutorial target, the detonation hint and boss
		// weak points; it starts hidden.
		aimTragt = NGUITools.AddChild(base.gameObject, Resources.Load("Weakness") as GameObject);
		aimTragt.SetActive(false);
		xian = base.transform.Find("Xian").gameObject;
		right = xian.transform.Find("Right").gameObject;
		left = xian.transform.Find("Left").gameObject;
		up = xian.transform.Find("Up").gameObject;
		down = xian.transform.Find("Down").gameObject;
		exdown = PTransform.Find("ExplosiveT").GetComponent<UISlider>();
		extimedown = 20f;
		springTime = PTransform.Find("SpringTime").GetComponent<UISlider>();
		springlabel = PTransform.Find("SpringTime/Sprite/Label").GetComponent<UILabel>();
		// Item counts are copied from saved data once. After that, the labels read the player's
		// properties every frame.
		playerCtrl.properties.xuebao = SaveLoad.Medikit;
		playerCtrl.properties.shoulei = SaveLoad.Grenades;
		playerCtrl.properties.kongxi = SaveLoad.Airstrike;
		// In PvP, the grenade button slides into the air-strike button's position and the
		// air-strike button is hidden.
		if (GameConst.IsPvP)
		{
			TweenPosition.Begin(ShouLei.gameObject, 0.1f, KongXi.transform.localPosition);
			KongXi.gameObject.SetActive(false);
		}
		billing = PTransform.transform.Find("Billing").gameObject;
		guideAudio = PTransform.gameObject.GetComponent<AudioSource>();
		Toolmark = PTransform.Find("Toolmark").gameObject;
		Tools = PTransform.Find("Tool").gameObject;
		Tools2 = PTransform.Find("Tool2").gameObject;
		PLayerAnim = PlayerController.instance.gameObject.GetComponent<Animator>();
		OnBossBarStart();
		humLeft = base.transform.Find("Human/Left").gameObject;
		humRight = base.transform.Find("Human/Right").gameObject;
		tryOut = base.transform.parent.Find("TyrOut").gameObject;
		// If the player starts holding weapon 2, the two swap icons are exchanged so the front
		// icon matches.
		if (playerCtrl.properties.weaponIndexOnInit == 2)
		{
			ChangeWeaponUIDepth();
		}
		// A non-boss run of map 0 started from the menu is the tutorial: waves 1, 2 and 3 choose
		// chapters 1, 2 and 3. The medkit and air-strike buttons also get OnGuide24 so those steps
		// can advance.
		if (!SaveLoad.isBoss && GameConst.showMapIndex == 0 && GameConst.FromUI)
		{
			switch (GameConst.showWaveIndex)
			{
			case 1:
				OnGuide0();
				break;
			case 2:
				OnGuide1();
				break;
			case 3:
				OnGuide2();
				break;
			}
			XueBao.onClick.Add(new EventDelegate(this, "OnGuide24"));
			KongXi.onClick.Add(new EventDelegate(this, "OnGuide24"));
			pointAt0 = NGUITools.AddChild(base.gameObject, pointAt);
			pointAt0.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Floor on the player's hp during the tutorial; for example, maxHp 200 gives a MinHp
			// of 50.
			playerCtrl.MinHp = (int)((float)playerCtrl.properties.maxHp * 0.25f);
			// A huge heavy-weapon timer and a paused wave timer for the tutorial. The block below
			// overrides both (15 s, unpaused) and removes the hp floor whenever Level_Z is nonzero
			// or this is a boss run.
			GlobalVariables.Instance.SetVariableValue("FPWeaponTimer", 1E+06f);
			GlobalVariables.Instance.SetVariableValue("IsGameTimerPause", true);
		}
		PlayerController.instance.m_tree.RegisterEvent("Cover", OnCover);
		PlayerController.instance.m_tree.RegisterEvent("UnCover", OnUnCover);
		if (ButtonClick.Level_Z != 0 || SaveLoad.isBoss)
		{
			PlayerController.instance.MinHp = 0;
			GlobalVariables.Instance.SetVariableValue("IsGameTimerPause", false);
			GlobalVariables.Instance.SetVariableValue("FPWeaponTimer", 15f);
		}
		GameOver = (bool)GlobalVariables.Instance.GetVariable("IsGameOver").GetValue();
		// The revive screen is hooked to PlayerWaitDead in every case except a menu-started,
		// non-boss, non-PvP level with Level_Z 0.
		if (ButtonClick.Level_Z != 0 || !GameConst.FromUI || SaveLoad.isBoss || GameConst.IsPvP)
		{
			PlayerController.instance.m_tree.RegisterEvent("PlayerWaitDead", OnResurgence);
		}
		PlayerController.instance.m_tree.RegisterEvent("Reload", OnReload);
		// The two scanning waves hide the swap and item buttons. If the rifle type is in hand,
		// they send SwapWeapon so the other weapon is used.
		if ((GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6) || (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 6))
		{
			SwapContainer.gameObject.SetActive(false);
			ShouLei.gameObject.SetActive(false);
			KongXi.gameObject.SetActive(false);
			XueBao.gameObject.SetActive(false);
			if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1)
			{
				playerCtrl.m_tree.SendEvent("SwapWeapon");
			}
		}
		Hash<ShootGame.Datas.Weapon.WeaponData> weaponHash = Hash<ShootGame.Datas.Weapon.WeaponData>.LoadFromCache("weaponData");
		// Saved weapon numbers start at 1 and are clamped to indices 0..8. For example, backWeapon
		// 3 gives sniperId 11 and handWeapon 2 gives rifleId 2. handWeapon 9 would give 9 and is
		// remapped to 17; backWeapon 9 would give 17 and is remapped to 18. A saved 0 clamps to
		// index 0.
		int backIndex = Mathf.Clamp(SaveLoad.backWeapon - 1, 0, 8);
		int handIndex = Mathf.Clamp(SaveLoad.handWeapon - 1, 0, 8);
		int sniperId = backIndex + 9;
		int rifleId = handIndex + 1;
		if (rifleId == 9)
		{
			rifleId = 17;
		}
		if (sniperId == 17)
		{
			sniperId = 18;
		}
		sniperData = weaponHash.GetDataByID(sniperId) as ShootGame.Datas.Weapon.WeaponData;
		rifleData = weaponHash.GetDataByID(rifleId) as ShootGame.Datas.Weapon.WeaponData;
		// Init finishes by showing the main UI through UIControl.
		UIControl.instance.OnShow();
	}

	private void Update()
	{
		// When IsAllInitOK is false, the timer, labels and move range are not refreshed that
		// frame, but once Init has run the rest of Update still runs.
		if (GameSystem.instance.IsAllInitOK)
		{
			if (!isInit)
			{
				Init();
				isInit = true;
			}
			UpdateWaveTimer();
			UpdateUserInfoUI();
			UpdateUserMoveRange();
		}
		// Everything below reads what Init sets.
		if (!isInit)
		{
			return;
		}
		// Keeps each side indicator up only while OnHumLeft or OnHumRight keeps being called; once
		// the calls stop, it hides 0.2 s later.
		if (humLeft.activeSelf)
		{
			if (!HumleftShow)
			{
				Invoke("OnDisHumLeft", 0.2f);
			}
			HumleftShow = false;
		}
		if (humRight.activeSelf)
		{
			if (!HumRightShow)
			{
				Invoke("OnDisHumRight", 0.2f);
			}
			HumRightShow = false;
		}
		if (isInit)
		{
			// The countdown shows while a heavy weapon is held and the attack button is visible.
			// Otherwise OnKongXi2 hides it and refills timecount.
			if (PlayerController.instance.IsHeavyWeapon && Attack.gameObject.activeSelf)
			{
				OnKongXi();
			}
			else
			{
				OnKongXi2();
			}
		}
		if (countdown.gameObject.activeSelf)
		{
			timecount -= Time.deltaTime;
			// Fraction of FPWeaponTimer left, parsed from the global's text each frame. With 15 s
			// and 3 s gone, the value is 12/15 = 0.8; it closes at 0.
			countdown.value = timecount / float.Parse(GlobalVariables.Instance.GetVariable("FPWeaponTimer").ToString());
			if (countdown.value <= 0f)
			{
				countdown.gameObject.SetActive(false);
			}
		}
		if (exdown.gameObject.activeSelf)
		{
			// The bar closes early once the bomb on objt[0] reports IsBombIdle, but only after the
			// value has dropped below 0.98 (about 0.4 s into the 20 s). Setting inir then keeps
			// Oninr from reopening it.
			if (exdown.value < 0.98f && (bool)objt[0].GetComponent<BehaviorTree>().GetVariable("IsBombIdle").GetValue())
			{
				extimedown = 20f;
				inir = true;
				exdown.gameObject.SetActive(false);
			}
			extimedown -= Time.deltaTime;
			// For example, 5 s left gives 0.25. The bar hides at 0.03, which is 0.6 s before zero.
			exdown.value = extimedown / 20f;
			if ((double)exdown.value <= 0.03)
			{
				exdown.gameObject.SetActive(false);
			}
		}
		// The reload bar opens when the animator's IsReload flag turns on, using the duration
		// OnReload stored, and hides the crosshairs until the bar runs out.
		if (PLayerAnim.GetBool("IsReload") && !springTime.gameObject.activeSelf)
		{
			springTime.gameObject.SetActive(true);
			playerCtrl.playerProperties.hideAllCursor = true;
		}
		if (springTime.gameObject.activeSelf)
		{
			springTimeDown -= Time.deltaTime;
			springlabel.text = springTimeDown.ToString();
			if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1)
			{
				springTime.value = springTimeDown / float.Parse(rifleData.reloadTime.ToString());
				// Both the duration and this divisor use the 0.2 factor under the same condition
				// as OnReload, so the bar starts full. For example, a reloadTime of 2.5 becomes
				// 0.5 s, and after 0.25 s the value is 0.5.
				if (SaveLoad.equip[1] == 1 || ButtonClick.Level_Z == 0)
				{
					springTime.value = springTimeDown / (float.Parse(rifleData.reloadTime.ToString()) * 0.2f);
				}
			}
			else
			{
				springTime.value = springTimeDown / float.Parse(sniperData.reloadTime.ToString());
				if (SaveLoad.equip[1] == 1 || ButtonClick.Level_Z == 0)
				{
					springTime.value = springTimeDown / (float.Parse(sniperData.reloadTime.ToString()) * 0.2f);
				}
			}
			if (springTime.value <= 0f)
			{
				springTime.gameObject.SetActive(false);
				playerCtrl.playerProperties.hideAllCursor = false;
			}
		}
		// Deferred from CreatEnemy until the third-person camera is active and the selected weapon
		// is not a grenade; OnShowOnOff makes it happen once.
		if (OnShowOnOff && GameSystem.instance.TPCamera.gameObject.activeSelf && PlayerController.instance.properties.CurrentSelectedWeapon.weaponObj.BulletType != BulletType.Type.Grenade)
		{
			UIControl.instance.OnShow();
			OnShowOnOff = false;
		}
		// Map 1 movement hint. Within 1 unit of the active warning halo, a pointer and a voice
		// line show which move button to press: left when PlayerCoverIndex is nonzero, right when
		// it is 0. The pointer hides when the player leaves that radius.
		if (GameConst.showMapIndex == 1)
		{
			if (click.transform.parent != base.transform)
			{
				click.transform.parent = base.transform;
			}
			if (Vector3.Distance(playerCtrl.gameObject.transform.position, GameSystem.instance.WarningHalo.transform.position) < 1f && GameSystem.instance.WarningHalo.gameObject.activeSelf)
			{
				if (!click.gameObject.activeSelf)
				{
					click.gameObject.SetActive(true);
					if ((int)GlobalVariables.Instance.GetVariable("PlayerCoverIndex").GetValue() != 0)
					{
						Utils.PlaySoundAtPosition(moveAudio[1], Vector3.zero, 1f, base.transform, 1f);
						click.transform.localPosition = MoveLeftButton.transform.localPosition;
						click.transform.localPosition += new Vector3(25f, 25f, 0f);
					}
					if ((int)GlobalVariables.Instance.GetVariable("PlayerCoverIndex").GetValue() == 0)
					{
						Utils.PlaySoundAtPosition(moveAudio[0], Vector3.zero, 1f, base.transform, 1f);
						click.transform.localPosition = MoveRightButton.transform.localPosition;
						click.transform.localPosition += new Vector3(25f, 25f, 0f);
					}
				}
			}
			else if (click.gameObject.activeSelf)
			{
				click.gameObject.SetActive(false);
			}
		}
		// The tutorial step machine runs every frame on menu-started levels with Level_Z 0.
		if (ButtonClick.Level_Z == 0 && GameConst.FromUI)
		{
			OnGuide();
		}
		// The kill-target scanning runs on map 1 wave 6 and map 3 wave 6.
		if ((GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6) || (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 6))
		{
			OnScanning();
		}
		if (GameConst.showMapIndex == 1 && GameConst.FromUI && GameConst.showWaveIndex == 3 && SaveLoad.Xingxing[ButtonClick.Level_G - 1, 0] == 0)
		{
			Ondetonate();
		}
		// The hints below run only while the current level's first Xingxing entry is 0.
		if (SaveLoad.Xingxing[ButtonClick.Level_G - 1, 0] == 0)
		{
			OnIntrodShow();
			// Map 1 wave 2, first time in cover: attack and every listed button are disabled and a
			// pointer sits on the pause button. Pausing removes the pointer and runs the
			// GameConst.IsPauseGuide delegates; clickBool stops the hint from being built again.
			if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 2 && playerCtrl.IsInCover)
			{
				if (!clickBool && click0201 == null)
				{
					click0201 = NGUITools.AddChild(Pause.gameObject, Resources.Load("Click") as GameObject);
					click0201.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
					click0201.transform.localPosition = new Vector3(20f, -20f, 0f);
					GameUtils.SetEventTriggerEnable(Attack, false);
					weaponIcon1H.color = Color.gray;
					weaponIcon2H.color = Color.gray;
					IsLeftRight = false;
					clickBool = true;
					OnButtonDisable(new UIButton[11] { SwapContainer, MoveRightButton, MoveLeftButton, ShouLei, KongXi, XueBao, Reload, Cover, MoveRightButton, MoveRightButton, MoveRightButton });
				}
				if (TimeUtil.Paused && click0201 != null)
				{
					UnityEngine.Object.Destroy(click0201);
					EventDelegate.Execute(GameConst.IsPauseGuide);
				}
			}
			// Map 2 wave 1, during dialogue: if the sniper type is already in hand, the step is
			// skipped. With the rifle type, a pointer, a prompt and voice clip 7 wait on the swap
			// button; once the sniper type is selected, they are removed and the buttons
			// re-enabled.
			if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 1 && DialguaManger.OnDialgua)
			{
				if (!clickBool && click0201 == null && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
				{
					clickBool = true;
				}
				if (!clickBool && click0201 == null && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1)
				{
					click0201 = NGUITools.AddChild(SwapContainer.gameObject, Resources.Load("Click") as GameObject);
					GameUtils.SetEventTriggerEnable(Attack, false);
					Utils.PlaySoundAtPosition(GuideSound[7], Vector3.zero, 1f, base.transform, 1f);
					textT.transform.parent.parent = base.transform;
					textT.transform.parent.gameObject.SetActive(true);
					textT.text = GameUtils.GetGameTextByID(6);
					IsLeftRight = false;
					clickBool = true;
					OnButtonDisable(new UIButton[10] { MoveRightButton, MoveLeftButton, ShouLei, KongXi, XueBao, Reload, Cover, MoveRightButton, MoveRightButton, MoveRightButton });
				}
				if (click0201 != null && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
				{
					UnityEngine.Object.Destroy(click0201);
					OnButtonEnable();
					textT.transform.parent.gameObject.SetActive(false);
				}
			}
		}
		// Boss waves: the bar follows enemyObj slot 0. Once bossAim is set, the weak-point marker
		// is forced off every frame.
		if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 3)
		{
			OnBossBar(enemyObj[0]);
			if (bossAim)
			{
				kaishoot = false;
				aimTragt.gameObject.SetActive(false);
			}
		}
		if (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 4)
		{
			OnBossBar(enemyObj[0]);
			if (bossAim)
			{
				kaishoot = false;
				aimTragt.gameObject.SetActive(false);
			}
		}
		if (GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 6)
		{
			OnBossBar(enemyObj[0]);
			if (bossAim)
			{
				kaishoot = false;
				aimTragt.gameObject.SetActive(false);
			}
		}
		if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
		{
			if (bossAim)
			{
				kaishoot = false;
				aimTragt.gameObject.SetActive(false);
			}
			// On the two-boss wave, the bar follows whatever the player's tree holds as AimGo, so
			// it switches with the player's aim; after both kills it closes.
			aimgo = playerCtrl.m_tree.GetVariable("AimGo").GetValue() as GameObject;
			OnBossBar(aimgo);
			if (BossXiao >= 2)
			{
				BossBar.gameObject.SetActive(false);
				bossAim = true;
			}
		}
		// Checked every frame so the victory lines start as soon as the player wins.
		OnSuccessAudio();
	}

	private void OnSuccessAudio()
	{
		// Plays two victory lines back to back once IsWinner is set: clips 2 then 3 for sex 1,
		// clips 1 then 0 for sex 2. The first branch starts the opener; the second starts the
		// closer when the opener finishes; after that the loaded clip matches neither test, so
		// nothing repeats. Other sex values play nothing.
		switch (SaveLoad.sex)
		{
		case 1:
			if ((guideAudio.clip != SuccessSound[2]) && (guideAudio.clip != SuccessSound[3]) && playerCtrl.IsWinner && !guideAudio.isPlaying)
			{
				guideAudio.clip = SuccessSound[2];
				guideAudio.volume = 1f;
				guideAudio.minDistance = 1f;
				guideAudio.Play();
			}
			else if ((guideAudio.clip != SuccessSound[3]) && playerCtrl.IsWinner && !guideAudio.isPlaying)
			{
				guideAudio.clip = SuccessSound[3];
				guideAudio.volume = 1f;
				guideAudio.minDistance = 1f;
				guideAudio.Play();
			}
			break;
		case 2:
			if ((guideAudio.clip != SuccessSound[0]) && (guideAudio.clip != SuccessSound[1]) && playerCtrl.IsWinner && !guideAudio.isPlaying)
			{
				guideAudio.clip = SuccessSound[1];
				guideAudio.volume = 1f;
				guideAudio.minDistance = 1f;
				guideAudio.Play();
			}
			else if ((guideAudio.clip != SuccessSound[0]) && playerCtrl.IsWinner && !guideAudio.isPlaying)
			{
				guideAudio.clip = SuccessSound[0];
				guideAudio.volume = 1f;
				guideAudio.minDistance = 1f;
				guideAudio.Play();
			}
			break;
		}
	}

	/// <summary>
	/// Ids index CharacterManger.persondata. Ids 0 to 4 score for the player's side and higher ids
	/// for the enemy side. Nothing is counted once UIControl reports game over; after each counted
	/// kill, UIControl.OnPVPEnd is called.
	/// </summary>
	public void OnPvPKillCount(int killId, int dieId)
	{
		if (!UIControl.instance.GameOver)
		{
			CharacterManger.persondata[killId].KillNumber++;
			CharacterManger.persondata[dieId].DieNumber++;
			if (killId <= 4)
			{
				PlayerPVPData.PlayerNumber++;
				playerNumber.text = PlayerPVPData.PlayerNumber.ToString();
			}
			else
			{
				PlayerPVPData.EnemyNumber++;
				enemyNumber.text = PlayerPVPData.EnemyNumber.ToString();
			}
			UIControl.instance.OnPVPEnd();
		}
	}

	/// <summary>
	/// Caches the bar's background, foreground and name label. Init calls it before any boss can
	/// spawn.
	/// </summary>
	private void OnBossBarStart()
	{
		bossDi = BossBar.gameObject.transform.Find("di").gameObject;
		bossDiTu = BossBar.gameObject.transform.Find("di").GetComponent<UISprite>();
		bossX = BossBar.gameObject.transform.Find("Sprite").GetComponent<UISprite>();
		bossName = BossBar.gameObject.transform.Find("Label").GetComponent<UILabel>();
	}

	/// <summary>
	/// Splits the boss's hp into HPBossTiao equal segments and shows only the current one: the
	/// foreground colour marks the segment, the layer underneath shows the next segment's colour,
	/// and the slider shows how much of the current segment is left. go may be null, which skips
	/// the update; dead bosses are skipped too.
	/// </summary>
	private void OnBossBar(GameObject go)
	{
		// While kaishoot is set, the weak-point marker tracks the boss bone every frame.
		if (kaishoot && go != null && !go.GetComponent<AvatarProperties>().isDead)
		{
			aimTragt.transform.position = WorldToUITarget(go.transform.Find(bossPath).transform.position);
		}
		if (go != null && !go.GetComponent<AvatarProperties>().isDead)
		{
			thistype = go.GetComponent<EnemyController>();
			thisava = go.GetComponent<AvatarProperties>();
			// Only enemy types 301, 302 and 304 drive the bar; other types leave it untouched.
			if (!(thistype.enemyType == 301 || thistype.enemyType == 302 || thistype.enemyType == 304))
			{
				return;
			}
			// On the two-boss wave, the name and palette are reset for whichever of the two bosses
			// go is.
			if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
			{
				if (thistype.enemyType == 302 && !thisava.isDead)
				{
					bossName.text = "盾王";
					HPBossTiao = 4f;
					Hptiao[0] = new Vector4(0f, 0f, 1f, 1f);
					Hptiao[1] = new Vector4(0f, 1f, 0f, 1f);
					Hptiao[2] = new Vector4(1f, 1f, 0f, 1f);
					Hptiao[3] = Color.red;
					Hptiao[4] = new Vector4(1f, 1f, 0f, 0f);
				}
				if (thistype.enemyType == 301 && !thisava.isDead)
				{
					bossName.text = "毁灭者";
					HPBossTiao = 4f;
					Hptiao[0] = new Vector4(0f, 0f, 1f, 1f);
					Hptiao[1] = new Vector4(0f, 1f, 0f, 1f);
					Hptiao[2] = new Vector4(1f, 1f, 0f, 1f);
					Hptiao[3] = Color.red;
					Hptiao[4] = new Vector4(1f, 1f, 0f, 0f);
				}
			}
			// Segment n holds hp ratios above the boundary 1 - n/HPBossTiao. For example, with 4
			// segments and 60% hp, the ratio is not above 0.75 but is above 0.5, so it is segment
			// 2: the value is (0.6 - 0.5) / 0.25 = 0.4, the foreground uses Hptiao[1] and the
			// layer underneath uses Hptiao[2].
			if ((thisava.hp / thisava.maxHp) > 1f - 1f / HPBossTiao * 1f)
			{
				bossDi.SetActive(true);
				bossDiTu.color = Hptiao[1];
				bossX.color = Hptiao[0];
				BossBar.value = (thisava.hp - thisava.maxHp * (1f - 1f / HPBossTiao * 1f)) / (thisava.maxHp * (1f / HPBossTiao));
				return;
			}
			if ((thisava.hp / thisava.maxHp) > 1f - 1f / HPBossTiao * 2f)
			{
				// With two segments this is the last one, so the layer underneath is hidden.
				if (HPBossTiao == 2f)
				{
					bossDi.SetActive(false);
				}
				else
				{
					bossDi.SetActive(true);
					bossDiTu.color = Hptiao[2];
				}
				bossX.color = Hptiao[1];
				BossBar.value = (thisava.hp - thisava.maxHp * (1f - 1f / HPBossTiao * 2f)) / (thisava.maxHp * (1f / HPBossTiao));
				return;
			}
			if ((thisava.hp / thisava.maxHp) > 1f - 1f / HPBossTiao * 3f)
			{
				bossDi.SetActive(true);
				bossDiTu.color = Hptiao[3];
				bossX.color = Hptiao[2];
				BossBar.value = (thisava.hp - thisava.maxHp * (1f - 1f / HPBossTiao * 3f)) / (thisava.maxHp * (1f / HPBossTiao));
				return;
			}
			if ((thisava.hp / thisava.maxHp) > 1f - 1f / HPBossTiao * 4f)
			{
				// With four segments this is the last one, so the layer underneath is hidden.
				if (HPBossTiao == 4f)
				{
					bossDi.SetActive(false);
				}
				else
				{
					bossDi.SetActive(true);
					bossDiTu.color = Hptiao[4];
				}
				bossX.color = Hptiao[3];
				BossBar.value = (thisava.hp - thisava.maxHp * (1f - 1f / HPBossTiao * 4f)) / (thisava.maxHp * (1f / HPBossTiao));
				return;
			}
			// Only a five-segment bar hides the layer here.
			if ((thisava.hp / thisava.maxHp) > 1f - 1f / HPBossTiao * 5f)
			{
				if (HPBossTiao == 5f)
				{
					bossDi.SetActive(false);
				}
				bossDiTu.color = Hptiao[5];
				bossX.color = Hptiao[4];
				BossBar.value = (thisava.hp - thisava.maxHp * (1f - 1f / HPBossTiao * 5f)) / (thisava.maxHp * (1f / HPBossTiao));
			}
		}
	}

	/// <summary>
	/// Table of introduction triggers keyed by map and wave. introduceNum picks the caption and
	/// voice; introducename picks the enemyObj slot to frame. The introduce flag makes each trigger
	/// fire once; the grenade trigger checks introducename instead, so it can follow the first
	/// introduction on the same wave.
	/// </summary>
	private void OnIntrodShow()
	{
		if (0 == GameConst.showMapIndex && 2 == GameConst.showWaveIndex && !introduce && enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead && !(bool)enemyObj[0].GetComponent<BehaviorTree>().GetVariable("IsFirst").GetValue())
		{
			introduceNum = 0;
			introducename = 0;
			introduce = true;
			OnIntroduce();
		}
		// Fires when the grenade enemy in slot 1 is visible, alive and its animator sets
		// ThrowBomb.
		if (0 == GameConst.showMapIndex && 2 == GameConst.showWaveIndex && introducename != 1 && enemyObj[1] != null && enemyObj[1].activeSelf && !enemyObj[1].GetComponent<AvatarProperties>().isDead && enemyObj[1].GetComponent<Animator>().GetBool("ThrowBomb"))
		{
			introduceNum = 1;
			introducename = 1;
			introduce = true;
			OnIntroduce();
		}
		// Triggers with an IsInCover condition wait until the player is in cover.
		if (1 == GameConst.showMapIndex && 1 == GameConst.showWaveIndex && playerCtrl.IsInCover && !introduce && enemyObj[2] != null && !enemyObj[2].GetComponent<AvatarProperties>().isDead)
		{
			introduceNum = 2;
			introducename = 2;
			introduce = true;
			OnIntroduce();
		}
		// Targets sent to OnIntroduce2 are framed by their root transform instead of a Head bone.
		if (1 == GameConst.showMapIndex && 3 == GameConst.showWaveIndex && playerCtrl.IsInCover && !introduce && enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead)
		{
			introduceNum = 3;
			introducename = 2;
			introduce = true;
			OnIntroduce2();
		}
		if (1 == GameConst.showMapIndex && 5 == GameConst.showWaveIndex && playerCtrl.IsInCover && !introduce && enemyObj[2] != null && !enemyObj[2].GetComponent<AvatarProperties>().isDead)
		{
			introduceNum = 4;
			introducename = 2;
			introduce = true;
			OnIntroduce();
		}
		if (2 == GameConst.showMapIndex && 2 == GameConst.showWaveIndex && !introduce && enemyObj[8] != null && !enemyObj[8].GetComponent<AvatarProperties>().isDead)
		{
			introduceNum = 5;
			introducename = 8;
			introduce = true;
			OnIntroduce2();
		}
		if (2 == GameConst.showMapIndex && 5 == GameConst.showWaveIndex && !introduce && enemyObj[4] != null && !enemyObj[4].GetComponent<AvatarProperties>().isDead && !(bool)enemyObj[4].GetComponent<BehaviorTree>().GetVariable("IsFirst").GetValue())
		{
			introduceNum = 7;
			introducename = 4;
			introduce = true;
			OnIntroduce();
		}
		if (2 == GameConst.showMapIndex && 6 == GameConst.showWaveIndex && playerCtrl.IsInCover && !introduce && enemyObj[2] != null && !enemyObj[2].GetComponent<AvatarProperties>().isDead)
		{
			introduceNum = 6;
			introducename = 2;
			introduce = true;
			OnIntroduce();
		}
	}

	/// <summary>
	/// Turns on the introduction camera aimed at the enemy's Head at distance 5, hides the
	/// crosshairs and the cover cross, and sets the caption and voice. OnEndText restores the
	/// cursor and hides the caption. introduceNum 3 and 5 are routed to OnIntroduce2 instead and
	/// have no case here.
	/// </summary>
	public void OnIntroduce()
	{
		CoverStart = base.transform.Find("CoverCross(Clone)").gameObject;
		itdc.gameObject.SetActive(true);
		ITDCManger._instance.Target = enemyObj[introducename].GetComponent<AvatarProperties>().Head.transform;
		ITDCManger._instance.distan = 5f;
		playerCtrl.playerProperties.hideAllCursor = true;
		textintroduce.gameObject.SetActive(true);
		if (CoverStart != null)
		{
			CoverStart.SetActive(false);
		}
		switch (introduceNum)
		{
		case 0:
			textintroduce.text = "这是狙击兵,他火力非常高，注意躲避";
			NowSound = 20;
			GuidePlaySound();
			break;
		case 1:
			textintroduce.text = "这是手雷兵,他会投掷手雷伤害巨大";
			NowSound = 19;
			GuidePlaySound();
			break;
		case 2:
			textintroduce.text = "这是机枪兵,他的火力非常凶猛，注意躲避";
			NowSound = 18;
			GuidePlaySound();
			break;
		case 4:
			textintroduce.text = "这是医疗兵,她可以不断地治疗敌人。";
			NowSound = 17;
			GuidePlaySound();
			break;
		case 6:
			textintroduce.text = "这是爆破兵,在他引爆炸弹之前，消灭他。";
			ITDCManger._instance.downtimd = 3;
			NowSound = 22;
			GuidePlaySound();
			break;
		case 7:
			textintroduce.text = "这是盾牌兵,我们无法击穿他的盾牌。";
			ITDCManger._instance.downtimd = 3;
			NowSound = 38;
			GuidePlaySound();
			break;
		}
	}

	/// <summary>
	/// Like OnIntroduce, but it frames the object's root at distance 8 and moves the caption 100
	/// units down.
	/// </summary>
	public void OnIntroduce2()
	{
		CoverStart = base.transform.Find("CoverCross(Clone)").gameObject;
		itdc.gameObject.SetActive(true);
		ITDCManger._instance.Target = enemyObj[introducename].transform;
		ITDCManger._instance.distan = 8f;
		playerCtrl.playerProperties.hideAllCursor = true;
		textintroduce.gameObject.SetActive(true);
		if (CoverStart != null)
		{
			CoverStart.SetActive(false);
		}
		switch (introduceNum)
		{
		case 3:
			NowSound = 40;
			GuidePlaySound();
			ITDCManger._instance.downtimd = 3;
			textintroduce.text = "这是运兵车，赶在敌人出现之前消灭它";
			break;
		case 5:
			NowSound = 39;
			GuidePlaySound();
			ITDCManger._instance.downtimd = 3;
			ITDCManger._instance.seed = 1f;
			textintroduce.text = "这是直升机,赶在空降敌人前击落它。";
			break;
		case 8:
			textintroduce.text = "这是装甲车";
			ITDCManger._instance.downtimd = 3;
			break;
		}
		textintroduce.gameObject.transform.localPosition = new Vector3(0f, -100f, 0f);
	}

	/// <summary>
	/// Projects a world point through the main camera and then the UI camera, lifts it 0.15 units,
	/// and returns the rotation in degrees that turns pointAt0 toward it. 57.29578 converts radians
	/// to degrees. Because atan only covers -90..90, the side test adds or subtracts 90: a target
	/// 0.3 right and 0.3 up gives 45 + 90 = 135, and 0.3 left and 0.3 up gives -45 - 90 = -135.
	/// </summary>
	public float WorldToUI(Vector3 point)
	{
		Vector3 position = Camera.main.WorldToScreenPoint(point);
		Vector3 uiPoint = UICamera.currentCamera.ScreenToWorldPoint(position);
		uiPoint += new Vector3(0f, 0.15f, 0f);
		uiPoint.z = 0f;
		float angle = 57.29578f * Mathf.Atan((uiPoint.y - pointAt0.transform.position.y) / (uiPoint.x - pointAt0.transform.position.x));
		// While aiming (before OnGuide13), or while a particular guide prompt is shown, the arrow
		// hides once the target is within distanceAim on both axes and reappears outside. On wave
		// 1, the first hide plays voice clip 3.
		if ((!isX && PlayerController.instance.gameObject.GetComponent<Animator>().GetBool("Aim")) || textT.text == "滑动屏幕移动准星，\n寻找狙击手。")
		{
			if (pointAt0.gameObject.activeSelf && Mathf.Abs(uiPoint.y - pointAt0.transform.position.y) < distanceAim && Mathf.Abs(uiPoint.x - pointAt0.transform.position.x) < distanceAim)
			{
				pointAt0.gameObject.SetActive(false);
				if (NowSound != 3 && GameConst.showWaveIndex == 1)
				{
					NowSound = 3;
					GuidePlaySound();
				}
			}
			if (Mathf.Abs(uiPoint.y - pointAt0.transform.position.y) > distanceAim || Mathf.Abs(uiPoint.x - pointAt0.transform.position.x) > distanceAim)
			{
				pointAt0.gameObject.SetActive(true);
			}
		}
		if (uiPoint.x - pointAt0.transform.position.x < 0f)
		{
			angle -= 90f;
		}
		else
		{
			angle += 90f;
		}
		return angle;
	}

	/// <summary>
	/// The same projection, but through the current gameplay camera and without the lift. Zeroing z
	/// keeps the marker on the UI plane.
	/// </summary>
	public Vector3 WorldToUITarget(Vector3 point)
	{
		Vector3 position = GameSystem.instance.CurrentCamera.CameraBase.WorldToScreenPoint(point);
		Vector3 result = UICamera.currentCamera.ScreenToWorldPoint(position);
		result.z = 0f;
		return result;
	}

	/// <summary>
	/// Map 1 wave 3 detonation hint. While aiming with objt[0] alive, it shows the arrow, the
	/// marker and a targeting prompt; otherwise it shows the default prompt and hides the pointers,
	/// and the prompt box closes after 2 s.
	/// </summary>
	private void Ondetonate()
	{
		if (textT.text == "消灭所有敌人" && textT.transform.parent.gameObject.activeSelf)
		{
			timeXiao += Time.deltaTime;
		}
		if (timeXiao > 2f)
		{
			textT.transform.parent.gameObject.SetActive(false);
		}
		if (pointAt0 != null && objt[0] != null && objt[0].GetComponent<AvatarProperties>().hp > 0f && PlayerController.instance.gameObject.GetComponent<Animator>().GetBool("Aim"))
		{
			pointAt0.gameObject.SetActive(true);
			aimTragt.gameObject.SetActive(true);
			timeXiao = 0f;
			textT.transform.parent.gameObject.SetActive(true);
			textT.text = "瞄准油箱射击，摧毁油箱，\n引爆运兵车。";
			pointAt0.transform.rotation = Quaternion.AngleAxis(WorldToUI(objt[0].transform.position), Vector3.forward);
		}
		else
		{
			textT.text = "消灭所有敌人";
			pointAt0.gameObject.SetActive(false);
			aimTragt.gameObject.SetActive(false);
		}
		if (aimTragt.activeSelf)
		{
			aimTragt.transform.position = WorldToUITarget(objt[0].transform.position);
			aimTragt.transform.localPosition += new Vector3(0f, 40f, 0f);
			// The marker sits 40 units above the object. With the sniper type and a weapon data id
			// other than 18, it sits 100 units higher still and the arrow's hide square grows from
			// 0.5 to 1.5.
			distanceAim = 0.5f;
			if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper && PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId != 18)
			{
				distanceAim = 1.5f;
				aimTragt.transform.localPosition += new Vector3(0f, 100f, 0f);
			}
		}
	}

	/// <summary>
	/// Runs for each enemy reported through GameConst.EnemyDownActions. Enemies without both a
	/// BehaviorTree and an EnemyController skip the type switch but still reach the kill-target
	/// check.
	/// </summary>
	private void DestoryEnemy(GameObject obj)
	{
		BehaviorTree tree = obj.GetComponent<BehaviorTree>();
		EnemyController enemy = obj.GetComponent<EnemyController>();
		if (tree != null && enemy != null)
		{
			// On map 2 wave 7, boss kills count toward BossXiao and the first one refreshes the
			// bar. On other waves, any of the three boss types closes the bar and the marker.
			// Regular types 102, 100, 101 and 201 set LoadingUI.IsSmash flags 4 to 7.
			switch (enemy.enemyType)
			{
			case 301:
				if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
				{
					BossXiao++;
					if (BossXiao == 1)
					{
						OnBossBar(enemyObj[0]);
					}
				}
				else
				{
					BossBar.gameObject.SetActive(false);
					bossAim = true;
					kaishoot = false;
					aimTragt.gameObject.SetActive(false);
				}
				break;
			case 302:
				if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
				{
					BossXiao++;
					if (BossXiao == 1)
					{
						OnBossBar(enemyObj[1]);
					}
				}
				else
				{
					BossBar.gameObject.SetActive(false);
					kaishoot = false;
					bossAim = true;
					aimTragt.gameObject.SetActive(false);
				}
				break;
			case 304:
				BossBar.gameObject.SetActive(false);
				kaishoot = false;
				bossAim = true;
				aimTragt.gameObject.SetActive(false);
				break;
			case 102:
				LoadingUI.IsSmash[4] = true;
				break;
			case 100:
				LoadingUI.IsSmash[5] = true;
				break;
			case 101:
				LoadingUI.IsSmash[6] = true;
				break;
			case 201:
				LoadingUI.IsSmash[7] = true;
				Utils.PlaySoundAtPosition(GuideSound[24], base.transform.position, 1f, null, 1f);
				break;
			}
		}
		// On the scanning waves, killing the object named aimname stores a win result and then
		// sends GameOver to the wave manager tree.
		if ((GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6) || (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 6))
		{
			if (obj.name == aimname)
			{
				GlobalVariables.Instance.SetVariableValue("IsGameResult", true);
				WaveManager.instance.m_tree.SendEvent("GameOver");
			}
		}
	}

	/// <summary>
	/// The prompt box is shown on map 1 until the player wins. While aiming with a red cursor on an
	/// enemy of type below 10, one scanning panel is created and labelled; it is destroyed when the
	/// cursor stops being red. The kill target gets its own label; known types get colour-tagged
	/// labels; other types leave the name unchanged.
	/// </summary>
	private void OnScanning()
	{
		if (playerCtrl.IsWinner)
		{
			textT.transform.parent.gameObject.SetActive(false);
		}
		else if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6 && !textT.transform.parent.gameObject.activeSelf)
		{
			textT.transform.parent.gameObject.SetActive(true);
			textT.text = "打开狙击镜瞄准敌人，\n找出敌人头目击杀他！";
		}
		if (scanning == null && playerCtrl.playerProperties.cursorRed && PlayerController.instance.IsAimAnimor)
		{
			aimgo = playerCtrl.m_tree.GetVariable("AimGo").GetValue() as GameObject;
			if (aimgo != null && aimgo.GetComponent<BehaviorTree>() != null && aimgo.GetComponent<EnemyController>().enemyType < 10)
			{
				scanning = NGUITools.AddChild(base.gameObject, Resources.Load("scanning") as GameObject);
				scanning.transform.localPosition += new Vector3(30f, -50f, 0f);
				if (aimgo.name == aimname)
				{
					ScanningManger._instance.AimName = "头目";
				}
				else
				{
					switch (aimgo.GetComponent<EnemyController>().enemyType)
					{
					case 1:
						ScanningManger._instance.AimName = "[FFFF00FF]手雷兵";
						break;
					case 3:
						ScanningManger._instance.AimName = "[FFFF00FF]医疗兵";
						break;
					case 6:
						ScanningManger._instance.AimName = "[FFFF00FF]工程兵";
						break;
					case 2:
						ScanningManger._instance.AimName = "[FFFF00FF]机枪兵";
						break;
					case 4:
						ScanningManger._instance.AimName = "[FFFF00FF]狙击手";
						break;
					}
				}
			}
		}
		else if (!playerCtrl.playerProperties.cursorRed && scanning != null)
		{
			// Destroying the panel lets the next red-cursor aim create a fresh one.
			UnityEngine.Object.Destroy(scanning);
		}
	}

	/// <summary>
	/// Called when an introduction ends. The bool cast uses Unity's object test, which is false for
	/// a destroyed label. On the map 1 wave 3 menu run, the guide prompt box comes back.
	/// </summary>
	public void OnEndText()
	{
		playerCtrl.playerProperties.hideAllCursor = false;
		if ((bool)textintroduce)
		{
			textintroduce.gameObject.SetActive(false);
			if (1 == GameConst.showMapIndex && 3 == GameConst.showWaveIndex && GameConst.FromUI)
			{
				textT.transform.parent.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the battle HUD and disables touch and UI clicks, releasing any held attack first.
	/// OnHide2 reverses the visibility and input flags. Both close the heavy-weapon countdown if it
	/// is open, because the toggle only runs while it is active.
	/// </summary>
	public void OnHide()
	{
		EasyTouchManager.IsEnable = false;
		playerCtrl.AttackReleaseHandler();
		UIControl.UIClickEnable = false;
		humLeft.transform.parent.gameObject.SetActive(false);
		if (countdown.gameObject.activeSelf)
		{
			countdown.gameObject.SetActive(!countdown.gameObject.activeSelf);
		}
		OnButtonEnDis(new GameObject[10]
		{
			ScrollView.transform.parent.gameObject,
			ShouLei.transform.parent.gameObject,
			Attack.gameObject,
			SwapContainer.gameObject,
			MoveRightButton.gameObject,
			MoveLeftButton.gameObject,
			Reload.gameObject,
			Cover.gameObject,
			TimerLabel.transform.parent.gameObject,
			Pause.gameObject
		}, false);
	}

	public void OnHide2()
	{
		EasyTouchManager.IsEnable = true;
		playerCtrl.AttackReleaseHandler();
		UIControl.UIClickEnable = true;
		humLeft.transform.parent.gameObject.SetActive(true);
		if (countdown.gameObject.activeSelf)
		{
			countdown.gameObject.SetActive(!countdown.gameObject.activeSelf);
		}
		OnButtonEnDis(new GameObject[10]
		{
			ScrollView.transform.parent.gameObject,
			ShouLei.transform.parent.gameObject,
			Attack.gameObject,
			SwapContainer.gameObject,
			MoveRightButton.gameObject,
			MoveLeftButton.gameObject,
			Reload.gameObject,
			Cover.gameObject,
			TimerLabel.transform.parent.gameObject,
			Pause.gameObject
		}, true);
	}

	/// <summary>
	/// Tutorial state machine, run every frame. Within a chapter, the current step is read from the
	/// prompt text (GameUtils text ids) together with button and aim state, so changing textT.text
	/// elsewhere can advance or stall it. It ends by giving every disabled button the Disabled
	/// visual state, because the chapter setups only clear the enabled flag.
	/// </summary>
	private void OnGuide()
	{
		if (NowGuide == 1)
		{
			// Chapter 1: once the start panel is closed, a tap while text 1 shows points at the
			// cover button and moves to text 2.
			if (Input.GetMouseButtonDown(0) && textT.text == GameUtils.GetGameTextByID(1) && !stat.transform.parent.gameObject.activeSelf)
			{
				OnGuide01();
				textT.text = GameUtils.GetGameTextByID(2);
			}
			// Aiming with the attack trigger still off: OnGuide02 points at attack and shows text
			// 3.
			if (textT.text == GameUtils.GetGameTextByID(2) && PlayerController.instance.IsAimAnimor && !GameUtils.IsEventTriggerEnable(Attack))
			{
				OnGuide02();
			}
			// When the warning sprite is fully opaque during text 3, attack locks, text 4 shows
			// and OnGuide01 runs again after 2 s. Because NowSound is already 4, OnGuide01 replays
			// clip 4 instead of clip 2.
			if (warningUI.gameObject.GetComponent<UISprite>().alpha == 1f && textT.text == GameUtils.GetGameTextByID(3))
			{
				Invoke("OnGuide01", 2f);
				GameUtils.SetEventTriggerEnable(Attack, false);
				click.gameObject.SetActive(false);
				playerCtrl.AttackReleaseHandler();
				textT.text = GameUtils.GetGameTextByID(4);
				if (NowSound != 4)
				{
					NowSound = 4;
				}
			}
			// Once the target is gone and the player stops aiming: attack is freed, the default
			// prompt shows, and voice 5 plays, followed by clip 35 after 3 s.
			if (objt[0] == null && !PlayerController.instance.IsAimAnimor && textT.text == GameUtils.GetGameTextByID(4))
			{
				click.gameObject.SetActive(false);
				GameUtils.SetEventTriggerEnable(Attack, true);
				textT.text = GameUtils.GetGameTextByID(5);
				if (NowSound != 5)
				{
					NowSound = 5;
					GuidePlaySound();
					Invoke("OnSound35", 3f);
				}
			}
			if (objt[0] != null && pointAt0.gameObject.activeSelf)
			{
				pointAt0.transform.rotation = Quaternion.AngleAxis(WorldToUI(objt[0].transform.position), Vector3.forward);
			}
			// The arrow and marker are hidden unless objt[0] exists, is alive and the player is
			// aiming; the checks below turn them back on in that case.
			if (objt[0] == null || objt[0].GetComponent<AvatarProperties>().isDead || !PlayerController.instance.IsAimAnimor)
			{
				aimTragt.gameObject.SetActive(false);
				pointAt0.gameObject.SetActive(false);
			}
			if (objt[0] != null && PlayerController.instance.IsAimAnimor && !playerCtrl.playerProperties.cursorRed)
			{
				pointAt0.gameObject.SetActive(true);
			}
			if (objt[0] != null && PlayerController.instance.IsAimAnimor)
			{
				aimTragt.gameObject.SetActive(true);
			}
			if (objt[0] != null && aimTragt.activeSelf)
			{
				aimTragt.transform.position = WorldToUITarget(objt[0].transform.position);
				aimTragt.transform.localPosition += new Vector3(0f, 40f, 0f);
			}
		}
		// Chapter 2 runs in order: the sniper introduction, the swap prompt, the swipe-to-aim
		// prompt, the fire prompt, the grenade enemy, then movement.
		if (NowGuide == 2)
		{
			aimgo = playerCtrl.m_tree.GetVariable("AimGo").GetValue() as GameObject;
			// After the introduction camera closes with the prompt hidden, voice 6 plays; when it
			// ends, OnGuide11 points at the swap button.
			if (introduce && !itdc.gameObject.activeSelf && enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead && NowSound != 6 && !textT.transform.parent.gameObject.activeSelf)
			{
				NowSound = 6;
				GuidePlaySound();
			}
			if (NowSound == 6 && !guideAudio.isPlaying && NowSound != 7)
			{
				OnGuide11();
			}
			if (enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead)
			{
				pointAt0.transform.rotation = Quaternion.AngleAxis(WorldToUI(enemyObj[0].transform.position), Vector3.forward);
			}
			if (aimTragt.activeSelf)
			{
				aimTragt.transform.position = WorldToUITarget(enemyObj[0].transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head").transform.position);
				aimTragt.transform.localPosition += new Vector3(0f, 10f, 0f);
			}
			// With the sniper type in hand and cover and attack locked, the swipe prompt shows and
			// the first enemy is set to always shoot and never take cover.
			if (textT.transform.parent.gameObject.activeSelf && enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead && NowSound != 8 && !Cover.enabled && !GameUtils.IsEventTriggerEnable(Attack) && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
			{
				OnGuide12();
				if (enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead)
				{
					enemyObj[0].GetComponent<BehaviorTree>().SetVariableValueSafe("shootOdds", 100);
					enemyObj[0].GetComponent<BehaviorTree>().SetVariableValueSafe("CoverOdds", 0);
				}
			}
			// After the swap to the sniper type, the swap button locks again and its pointer
			// hides.
			if (SwapContainer.enabled && click.gameObject.activeSelf && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
			{
				SwapContainer.enabled = false;
				click.gameObject.SetActive(false);
			}
			// A red cursor on an enemy of type 4 while the finger shows leads to the fire prompt.
			if (playerCtrl.playerProperties.cursorRed && !MoveLeftButton.enabled && warningUI.gameObject.GetComponent<UISprite>().alpha != 1f && finger.gameObject.activeSelf && aimgo.GetComponent<EnemyController>() != null && aimgo.GetComponent<EnemyController>().enemyType == 4)
			{
				OnGuide13();
			}
			// After the grenade introduction's voice (19) and camera have ended, and while the
			// player stands still, OnGuide15 asks for a move to the right.
			if (enemyObj[1] != null && enemyObj[1].gameObject.activeSelf && !enemyObj[1].GetComponent<AvatarProperties>().isDead && NowSound == 19 && !itdc.gameObject.activeSelf && !PlayerController.instance.gameObject.GetComponent<Animator>().GetBool("IsMove"))
			{
				OnGuide15();
			}
			// When the first enemy dies, slot 1 (hidden at spawn by CreatEnemy) is revealed and
			// forced to throw a grenade.
			if (enemyObj[0] != null && enemyObj[0].GetComponent<AvatarProperties>().isDead && !enemyObj[1].gameObject.activeSelf && click.gameObject.activeSelf)
			{
				click.gameObject.SetActive(false);
				GameUtils.SetEventTriggerEnable(Attack, false);
				aimTragt.gameObject.SetActive(false);
				for (int i = 1; i < 2; i++)
				{
					if (!enemyObj[i].GetComponent<AvatarProperties>().isDead)
					{
						enemyObj[i].gameObject.SetActive(true);
						enemyObj[i].GetComponent<BehaviorTree>().SetVariableValueSafe("ThrowOdds", 100);
						enemyObj[i].GetComponent<BehaviorTree>().SetVariableValueSafe("ForceOddIndex", 3);
					}
				}
				textT.text = GameUtils.GetGameTextByID(5);
			}
			if (PlayerController.instance.IsAimAnimor && click.enabled && !MoveLeftButton.enabled && textT.text == GameUtils.GetGameTextByID(8))
			{
				OnGuide14();
			}
			// The animator's IsHuaBu flag ends the move step with the default prompt and clip 35.
			if (PlayerController.instance.gameObject.GetComponent<Animator>().GetBool("IsHuaBu") && click.gameObject.activeSelf)
			{
				click.gameObject.SetActive(false);
				GameUtils.SetEventTriggerEnable(Attack, true);
				textT.text = GameUtils.GetGameTextByID(5);
				NowSound = 35;
				GuidePlaySound();
			}
			// Plays voice 14 if the move voice (10) has finished while the default prompt is
			// shown.
			if (NowSound == 10 && !guideAudio.isPlaying && NowSound != 14 && textT.text == GameUtils.GetGameTextByID(5))
			{
				NowSound = 14;
				GuidePlaySound();
			}
		}
		// Chapter 3: grenade, then attack, then medkit after 5 s of fighting with hp below max,
		// then air strike once slot 0 drops below 85% hp.
		if (NowGuide == 3)
		{
			// The first frame of the chapter points at the grenade button and enables it.
			if (NowSound < 11)
			{
				NowSound = 11;
				GuidePlaySound();
				click.gameObject.SetActive(true);
				click.transform.position = ShouLei.transform.position;
				click.transform.localPosition += new Vector3(23f, 16f);
				textT.transform.parent.gameObject.SetActive(true);
				ShouLei.enabled = true;
				textT.text = GameUtils.GetGameTextByID(11);
			}
			if (GameUtils.IsEventTriggerEnable(Attack))
			{
				timexuebao += Time.deltaTime;
			}
			// While the CountDownUI sibling is open and attack is locked, OnGuide21 points at
			// attack.
			if (!GameUtils.IsEventTriggerEnable(Attack) && base.transform.parent.Find("CountDownUI").gameObject.activeSelf)
			{
				OnGuide21();
			}
			if (!IsAddXue && !base.transform.parent.Find("CountDownUI").gameObject.activeSelf && !XueBao.enabled && GameUtils.IsEventTriggerEnable(Attack))
			{
				click.gameObject.SetActive(false);
				textT.text = GameUtils.GetGameTextByID(5);
			}
			// !KongXi.enabled and !IsAddXue keep this to before the medkit step; OnGuide24 then
			// stops the count from reaching 5 again.
			if (!IsAddXue && !XueBao.enabled && timexuebao > 5f && GameUtils.IsEventTriggerEnable(Attack) && playerCtrl.properties.hp != playerCtrl.properties.maxHp && !KongXi.enabled)
			{
				OnGuide22();
			}
			if (IsAddXue && !KongXi.enabled && enemyObj[0].GetComponent<AvatarProperties>().hp / enemyObj[0].GetComponent<AvatarProperties>().maxHp < 0.85)
			{
				OnGuide23();
			}
			if (enemyObj[0] != null && !enemyObj[0].GetComponent<AvatarProperties>().isDead)
			{
				OnBossBar(enemyObj[0]);
			}
		}
		// Auto-hide for the default prompt after 2 s of display.
		if (textT.text == GameUtils.GetGameTextByID(5) && textT.transform.parent.gameObject.activeSelf)
		{
			timeXiao += Time.deltaTime;
		}
		if (timeXiao > 2f)
		{
			textT.transform.parent.gameObject.SetActive(false);
		}
		// The swap button also greys both weapon icons.
		if (!SwapContainer.enabled && SwapContainer.state != UIButtonColor.State.Disabled)
		{
			SwapContainer.state = UIButtonColor.State.Disabled;
			weaponIcon1H.color = Color.gray;
			weaponIcon2H.color = Color.gray;
		}
		if (!MoveRightButton.enabled && MoveRightButton.state != UIButtonColor.State.Disabled)
		{
			MoveRightButton.state = UIButtonColor.State.Disabled;
		}
		if (!MoveLeftButton.enabled && MoveLeftButton.state != UIButtonColor.State.Disabled)
		{
			MoveLeftButton.state = UIButtonColor.State.Disabled;
		}
		if (!ShouLei.enabled && ShouLei.state != UIButtonColor.State.Disabled)
		{
			ShouLei.state = UIButtonColor.State.Disabled;
		}
		if (!KongXi.enabled && KongXi.state != UIButtonColor.State.Disabled)
		{
			KongXi.state = UIButtonColor.State.Disabled;
		}
		if (!XueBao.enabled && XueBao.state != UIButtonColor.State.Disabled)
		{
			XueBao.state = UIButtonColor.State.Disabled;
		}
		if (!Reload.enabled && Reload.state != UIButtonColor.State.Disabled)
		{
			Reload.state = UIButtonColor.State.Disabled;
		}
		if (!Cover.enabled && Cover.state != UIButtonColor.State.Disabled)
		{
			Cover.state = UIButtonColor.State.Disabled;
		}
		if (!Pause.enabled && Pause.state != UIButtonColor.State.Disabled)
		{
			Pause.state = UIButtonColor.State.Disabled;
		}
	}

	/// <summary>
	/// Chapter 1 setup: shows the start panel, locks every button and hides the timer, shows the
	/// swipe finger and text 1, and plays clip 0.
	/// </summary>
	private void OnGuide0()
	{
		stat.transform.parent.parent.gameObject.SetActive(true);
		NowGuide = 1;
		NowSound = 0;
		GuidePlaySound();
		click.gameObject.SetActive(false);
		GameUtils.SetEventTriggerEnable(Attack, false);
		SwapContainer.enabled = false;
		IsLeftRight = false;
		MoveRightButton.enabled = false;
		MoveLeftButton.enabled = false;
		ShouLei.enabled = false;
		KongXi.enabled = false;
		XueBao.enabled = false;
		Reload.enabled = false;
		Cover.enabled = false;
		TimerLabel.transform.parent.gameObject.SetActive(false);
		Pause.enabled = false;
		finger.gameObject.SetActive(true);
		textT.transform.parent.gameObject.SetActive(true);
		textT.text = GameUtils.GetGameTextByID(1);
	}

	private void OnGuide01()
	{
		// Clip 4 is kept when OnGuide01 is re-run by the warning step; otherwise clip 2 plays.
		if (NowSound != 4)
		{
			NowSound = 2;
		}
		GuidePlaySound();
		finger.gameObject.SetActive(false);
		click.gameObject.SetActive(true);
		click.transform.position = Cover.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		Cover.enabled = true;
		textT.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hands the player the attack trigger and locks cover again.
	/// </summary>
	private void OnGuide02()
	{
		Cover.enabled = false;
		click.gameObject.SetActive(true);
		click.transform.position = Attack.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		GameUtils.SetEventTriggerEnable(Attack, true);
		NowSound = 3;
		GuidePlaySound();
		textT.transform.parent.gameObject.SetActive(true);
		textT.text = GameUtils.GetGameTextByID(3);
	}

	/// <summary>
	/// Chapter 2 setup: locks every button, hides the timer and shows the second text label.
	/// </summary>
	private void OnGuide1()
	{
		NowGuide = 2;
		textT2.gameObject.SetActive(true);
		click.gameObject.SetActive(false);
		GameUtils.SetEventTriggerEnable(Attack, false);
		SwapContainer.enabled = false;
		IsLeftRight = false;
		MoveRightButton.enabled = false;
		MoveLeftButton.enabled = false;
		ShouLei.enabled = false;
		KongXi.enabled = false;
		XueBao.enabled = false;
		Reload.enabled = false;
		Cover.enabled = false;
		TimerLabel.transform.parent.gameObject.SetActive(false);
		Pause.enabled = false;
	}

	/// <summary>
	/// Public so the step can also be started from outside; it unlocks swapping and un-greys the
	/// icons.
	/// </summary>
	public void OnGuide11()
	{
		textT.transform.parent.gameObject.SetActive(true);
		NowSound = 7;
		GuidePlaySound();
		textT.text = GameUtils.GetGameTextByID(6);
		click.gameObject.SetActive(true);
		click.transform.position = SwapContainer.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		SwapContainer.enabled = true;
		weaponIcon1H.color = Color.white;
		weaponIcon2H.color = Color.white;
	}

	/// <summary>
	/// Shows the swipe finger, the arrow and the marker for the aiming step.
	/// </summary>
	private void OnGuide12()
	{
		finger.gameObject.SetActive(true);
		textT.text = GameUtils.GetGameTextByID(7);
		pointAt0.SetActive(true);
		aimTragt.gameObject.SetActive(true);
		NowSound = 8;
		GuidePlaySound();
	}

	/// <summary>
	/// Touch input is turned off so the aim stays put until the player fires; isX stops the arrow
	/// from reappearing while aiming.
	/// </summary>
	private void OnGuide13()
	{
		finger.gameObject.SetActive(false);
		pointAt0.SetActive(false);
		isX = true;
		click.gameObject.SetActive(true);
		click.transform.position = Attack.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		GameUtils.SetEventTriggerEnable(Attack, true);
		textT.transform.parent.gameObject.SetActive(true);
		NowSound = 9;
		GuidePlaySound();
		EasyTouchManager.IsEnable = false;
		textT.text = GameUtils.GetGameTextByID(8);
	}

	/// <summary>
	/// Turns touch back on after the shot is set up.
	/// </summary>
	private void OnGuide14()
	{
		NowSound = 37;
		GuidePlaySound();
		click.gameObject.SetActive(true);
		click.transform.position = Attack.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		textT.text = GameUtils.GetGameTextByID(9);
		EasyTouchManager.IsEnable = true;
		GameUtils.SetEventTriggerEnable(Attack, true);
	}

	/// <summary>
	/// Resets timeXiao so the new prompt gets its full 2 s.
	/// </summary>
	private void OnGuide15()
	{
		click.gameObject.SetActive(true);
		click.transform.position = MoveRightButton.transform.position;
		textT.transform.parent.gameObject.SetActive(true);
		timeXiao = 0f;
		click.transform.localPosition += new Vector3(23f, 16f);
		textT.text = GameUtils.GetGameTextByID(10);
		NowSound = 10;
		GuidePlaySound();
		IsLeftRight = true;
		MoveRightButton.enabled = true;
	}

	/// <summary>
	/// Chapter 3 setup: locks the listed buttons but leaves the move buttons as they are.
	/// </summary>
	private void OnGuide2()
	{
		NowGuide = 3;
		click.gameObject.SetActive(false);
		GameUtils.SetEventTriggerEnable(Attack, false);
		SwapContainer.enabled = false;
		IsLeftRight = true;
		ShouLei.enabled = false;
		KongXi.enabled = false;
		XueBao.enabled = false;
		Reload.enabled = false;
		Cover.enabled = false;
		TimerLabel.transform.parent.gameObject.SetActive(false);
		Pause.enabled = false;
	}

	/// <summary>
	/// Locks the grenade button after use and points at attack.
	/// </summary>
	private void OnGuide21()
	{
		textT.transform.parent.gameObject.SetActive(true);
		timeXiao = 0f;
		ShouLei.enabled = false;
		textT.text = GameUtils.GetGameTextByID(12);
		NowSound = 12;
		GuidePlaySound();
		click.gameObject.SetActive(true);
		click.transform.position = Attack.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
		GameUtils.SetEventTriggerEnable(Attack, true);
	}

	/// <summary>
	/// Stops movement and attack and points at the medkit.
	/// </summary>
	private void OnGuide22()
	{
		textT.transform.parent.gameObject.SetActive(true);
		GameUtils.SetEventTriggerEnable(Attack, false);
		IsLeftRight = false;
		MoveLeftButton.enabled = false;
		MoveRightButton.enabled = false;
		playerCtrl.AttackReleaseHandler();
		textT.transform.parent.gameObject.SetActive(true);
		timeXiao = 0f;
		textT.text = GameUtils.GetGameTextByID(13);
		NowSound = 13;
		GuidePlaySound();
		XueBao.enabled = true;
		click.gameObject.SetActive(true);
		click.transform.position = XueBao.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
	}

	/// <summary>
	/// Points at the air strike and unlocks it.
	/// </summary>
	private void OnGuide23()
	{
		GameUtils.SetEventTriggerEnable(Attack, false);
		IsLeftRight = true;
		MoveLeftButton.enabled = false;
		MoveRightButton.enabled = false;
		playerCtrl.AttackReleaseHandler();
		textT.transform.parent.gameObject.SetActive(true);
		timeXiao = 0f;
		textT.text = GameUtils.GetGameTextByID(14);
		NowSound = 14;
		GuidePlaySound();
		KongXi.enabled = true;
		click.gameObject.SetActive(true);
		click.transform.position = KongXi.transform.position;
		click.transform.localPosition += new Vector3(23f, 16f);
	}

	/// <summary>
	/// Click handler for the medkit and air-strike buttons in the tutorial. It restores movement
	/// and attack and clears the pointer.
	/// </summary>
	private void OnGuide24()
	{
		IsLeftRight = true;
		MoveRightButton.enabled = true;
		MoveLeftButton.enabled = true;
		// The first call (medkit) sets timexuebao to 20; the second (air strike) pushes it far
		// negative.
		if (!IsAddXue)
		{
			timexuebao = 20f;
		}
		else
		{
			timexuebao = -100000f;
		}
		IsAddXue = true;
		textT.text = GameUtils.GetGameTextByID(5);
		GameUtils.SetEventTriggerEnable(Attack, true);
		click.gameObject.SetActive(false);
		XueBao.enabled = false;
	}

	/// <summary>
	/// Handler for the tutorial boss's BossEscape event. It drops the weak-point aim and closes the
	/// boss bar.
	/// </summary>
	private void OnGuide25()
	{
		kaishoot = false;
		aimTragt.gameObject.SetActive(false);
		textT.transform.parent.gameObject.SetActive(true);
		textT.text = GameUtils.GetGameTextByID(15);
		// Starting at -10 means the default prompt needs 12 s of counting, not 2, before the box
		// hides.
		timeXiao = -10f;
		BossBar.gameObject.SetActive(false);
	}

	private void OnSound35()
	{
		NowSound = 35;
		GuidePlaySound();
	}

	/// <summary>
	/// Re-enables attack, movement, items, reload, cover and swap after a scripted lock.
	/// </summary>
	public void OnButtonEnable()
	{
		GameUtils.SetEventTriggerEnable(Attack, true);
		IsLeftRight = true;
		MoveRightButton.enabled = true;
		MoveLeftButton.enabled = true;
		ShouLei.enabled = true;
		KongXi.enabled = true;
		XueBao.enabled = true;
		Reload.enabled = true;
		Cover.enabled = true;
		SwapContainer.enabled = true;
		weaponIcon1H.color = Color.white;
		weaponIcon2H.color = Color.white;
	}

	/// <summary>
	/// Sets both the enabled flag and the Disabled visual state. Entries listed more than once just
	/// get the same values again.
	/// </summary>
	public void OnButtonDisable(UIButton[] go, bool Ist = false)
	{
		for (int i = 0; i < go.Length; i++)
		{
			go[i].enabled = false;
			go[i].state = UIButtonColor.State.Disabled;
		}
	}

	/// <summary>
	/// Shows or hides every object in the array according to Ist.
	/// </summary>
	private void OnButtonEnDis(GameObject[] go, bool Ist = false)
	{
		for (int i = 0; i < go.Length; i++)
		{
			go[i].SetActive(Ist);
		}
	}

	/// <summary>
	/// guideAudio is shared with the timer countdown and the victory lines, so starting a guide
	/// clip replaces whichever of those is playing.
	/// </summary>
	private void GuidePlaySound()
	{
		guideAudio.clip = GuideSound[NowSound];
		guideAudio.volume = 1f;
		guideAudio.minDistance = 1f;
		guideAudio.Play();
	}

	/// <summary>
	/// Reloads reload data by weapon id. An id of 7 also switches the sniper data to id 15.
	/// </summary>
	public void OnReloadDate(int rifle = 1)
	{
		Hash<ShootGame.Datas.Weapon.WeaponData> hash = Hash<ShootGame.Datas.Weapon.WeaponData>.LoadFromCache("weaponData");
		if (rifle == 7)
		{
			sniperData = hash.GetDataByID(15) as ShootGame.Datas.Weapon.WeaponData;
		}
		rifleData = hash.GetDataByID(rifle) as ShootGame.Datas.Weapon.WeaponData;
	}

	/// <summary>
	/// Handler for the player tree's Cover event; it sets the sprite only when it differs.
	/// </summary>
	private void OnCover()
	{
		if (Cover.normalSprite != "btn_jump")
		{
			Cover.normalSprite = (Cover.gameObject.GetComponent<UISprite>().spriteName = "btn_jump");
		}
	}

	/// <summary>
	/// Forwards the id as a string to SMSsuccess.
	/// </summary>
	public void OnCall(int SMSid)
	{
		SMSsuccess._instance.OnSuccess(SMSid + string.Empty);
	}

	/// <summary>
	/// Grants purchases by id. Ids 16, 17 and 18 spend 200, 300 and 400 diamonds on a weapon, and
	/// 11 spends 40; with too few diamonds (for example, 250 for id 17), the shop opens instead and
	/// nothing is spent.
	/// </summary>
	public void OnSmsSuccess(int SMSid)
	{
		switch (SMSid)
		{
		// The diamond total is saved right after the deduction, before the purchase is granted.
		case 16:
			if (SaveLoad.diamond >= 200)
			{
				SaveLoad.diamond -= 200;
				SaveLoad.SaveDiamond();
				TryOutManger._instance.OnBuyWeapon();
			}
			else
			{
				UIControl.instance.OnShopShow(0);
			}
			break;
		case 17:
			if (SaveLoad.diamond >= 300)
			{
				SaveLoad.diamond -= 300;
				SaveLoad.SaveDiamond();
				TryOutManger._instance.OnBuyWeapon();
			}
			else
			{
				UIControl.instance.OnShopShow(0);
			}
			break;
		case 18:
			if (SaveLoad.diamond >= 400)
			{
				SaveLoad.diamond -= 400;
				SaveLoad.SaveDiamond();
				TryOutManger._instance.OnBuyWeapon();
			}
			else
			{
				UIControl.instance.OnShopShow(0);
			}
			break;
		case 11:
			if (SaveLoad.diamond >= 40)
			{
				SaveLoad.diamond -= 40;
				SaveLoad.SaveDiamond();
				BillingManger._instance.OnYS();
			}
			else
			{
				UIControl.instance.OnShopShow(0);
			}
			break;
		// Ids 12 and 230 both revive through ResurgenceManger.
		case 12:
			ResurgenceManger._instance.OnOneResur();
			break;
		case 190:
			TryOutManger._instance.OnBuyWeapon();
			break;
		case 220:
			TurnoverManger._instance.OnToAllRewards();
			break;
		case 230:
			ResurgenceManger._instance.OnOneResur();
			break;
		// Ids 19, 20 and 21 grant a weapon, fill two reward entries in GetTS and show the reward
		// popup under the parent object.
		case 19:
			SMSsuccess._instance.OnGetWeapon(17, 0);
			GetTS.type[1] = "强化芯片";
			GetTS.num[1] = 6;
			GetTS.type[2] = "金币";
			GetTS.num[2] = 6666;
			NGUITools.AddChild(base.transform.parent.gameObject, Resources.Load("TS") as GameObject).SetActive(true);
			break;
		case 20:
			SMSsuccess._instance.OnGetWeapon(8, 0);
			GetTS.type[1] = "强化芯片";
			GetTS.num[1] = 20;
			GetTS.type[2] = "金币";
			GetTS.num[2] = 36666;
			NGUITools.AddChild(base.transform.parent.gameObject, Resources.Load("TS") as GameObject).SetActive(true);
			break;
		case 21:
			SMSsuccess._instance.OnGetWeapon(16, 0);
			GetTS.type[1] = "强化芯片";
			GetTS.num[1] = 60;
			GetTS.type[2] = "金币";
			GetTS.num[2] = 88888;
			NGUITools.AddChild(base.transform.parent.gameObject, Resources.Load("TS") as GameObject).SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Handler for the player tree's UnCover event. With the sniper type in hand, no heavy weapon,
	/// weapon 18 not equipped and no move to cover pending, it plays cue 25; then it switches the
	/// sprite.
	/// </summary>
	private void OnUnCover()
	{
		if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper && !PlayerController.instance.IsHeavyWeapon && SaveLoad.useWeapon1 != 18 && SaveLoad.useWeapon2 != 18 && !(bool)GlobalVariables.Instance.GetVariable("IsPlayerMoveToCover").GetValue())
		{
			Utils.PlaySoundAtPosition(GuideSound[25], Vector3.zero, 1f, base.transform, 1f);
		}
		if (Cover.normalSprite != "btn_jump2")
		{
			Cover.normalSprite = (Cover.gameObject.GetComponent<UISprite>().spriteName = "btn_jump2");
		}
	}

	/// <summary>
	/// Added to the attack press after the player's own handler. It plays cue 25 when the reload
	/// bar is idle, weapon 18 is not equipped and the player is in cover with the sniper type but
	/// no scope.
	/// </summary>
	private void OnAttAim()
	{
		if (springTimeDown <= 0f && SaveLoad.useWeapon1 != 18 && SaveLoad.useWeapon2 != 18 && (bool)PlayerController.instance.m_tree.GetVariable("IsInCover").GetValue() && !(bool)PlayerController.instance.m_tree.GetVariable("ActiveScope").GetValue() && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
		{
			Utils.PlaySoundAtPosition(GuideSound[25], Vector3.zero, 1f, base.transform, 1f);
		}
	}

	/// <summary>
	/// Handler for the player tree's Reload event. It takes the duration from the weapon type in
	/// hand, unless the bar is already showing.
	/// </summary>
	private void OnReload()
	{
		if (!springTime.gameObject.activeSelf)
		{
			if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1)
			{
				springTimeDown = rifleData.reloadTime;
			}
			else
			{
				springTimeDown = sniperData.reloadTime;
			}
		}
		// Reload lasts a fifth as long with equip[1] set or at Level_Z 0: 2.5 s becomes 0.5 s.
		if (SaveLoad.equip[1] == 1 || ButtonClick.Level_Z == 0)
		{
			springTimeDown *= 0.2f;
		}
	}

	/// <summary>
	/// Runs after ChangeWeapon on a swap click. It plays cue 25 when the rifle type is in hand
	/// outside cover, except on wave 6 or with weapon 18 equipped.
	/// </summary>
	private void Onhua()
	{
		if (GameConst.showWaveIndex != 6 && SaveLoad.useWeapon1 != 18 && SaveLoad.useWeapon2 != 18 && playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1 && !(bool)PlayerController.instance.m_tree.GetVariable("IsInCover").GetValue())
		{
			Utils.PlaySoundAtPosition(GuideSound[25], Vector3.zero, 1f, base.transform, 1f);
		}
	}

	/// <summary>
	/// Shows a pickup mark for kinds 2, 4 and 10 (4 and 10 also show the LR child, and 10 is
	/// mirrored at half size), or pops Tools or Tools2 to a random scale for 11 and 12. Each plays
	/// clip 33 and schedules its reset 2 s later; other kinds do nothing.
	/// </summary>
	public void OnToolMark(int it = 2)
	{
		switch (it)
		{
		case 2:
			Toolmark.SetActive(true);
			NowSound = 33;
			GuidePlaySound();
			Invoke("OnToolMark2", 2f);
			break;
		case 4:
			Toolmark.SetActive(true);
			Toolmark.transform.Find("LR").gameObject.SetActive(true);
			NowSound = 33;
			GuidePlaySound();
			Invoke("OnToolMark2", 2f);
			break;
		case 10:
			Toolmark.SetActive(true);
			Toolmark.transform.Find("LR").gameObject.SetActive(true);
			Toolmark.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			Toolmark.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			NowSound = 33;
			GuidePlaySound();
			Invoke("OnToolMark2", 2f);
			break;
		case 11:
			Tools.SetActive(true);
			// Scale is drawn once and used on all three axes, so the pop-up grows uniformly by 1.1
			// to 2 times.
			rand = UnityEngine.Random.Range(1.1f, 2f);
			iTween.ScaleTo(Tools, new Vector3(rand, rand, rand), 0.3f);
			NowSound = 33;
			GuidePlaySound();
			Invoke("OnTools", 2f);
			break;
		case 12:
			Tools2.SetActive(true);
			rand = UnityEngine.Random.Range(1.1f, 2f);
			iTween.ScaleTo(Tools2, new Vector3(rand, rand, rand), 0.3f);
			NowSound = 33;
			GuidePlaySound();
			Invoke("OnTools2", 2f);
			break;
		}
	}

	/// <summary>
	/// Undoes every OnToolMark variant: hides the mark and its LR child and restores the sprite
	/// name.
	/// </summary>
	public void OnToolMark2()
	{
		Toolmark.SetActive(false);
		Toolmark.transform.Find("LR").gameObject.SetActive(false);
		Toolmark.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Toolmark";
	}

	public void OnTools()
	{
		Tools.SetActive(false);
		Tools.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Restores alpha and scale before hiding, so the next pop-up starts from a clean state.
	/// </summary>
	public void OnTools2()
	{
		Tools2.transform.Find("Sprite").GetComponent<UISprite>().alpha = 1f;
		Tools2.transform.localScale = new Vector3(1f, 1f, 1f);
		Tools2.SetActive(false);
	}

	/// <summary>
	/// The start panel closes only when no guide clip is playing (or none is loaded), so a tap
	/// can't cut off the opening voice; chapter 1's first step waits for this.
	/// </summary>
	private void OnStatClick()
	{
		if (!guideAudio.isPlaying || guideAudio.clip == null)
		{
			stat.transform.parent.gameObject.SetActive(false);
			NowSound = 1;
			GuidePlaySound();
		}
	}

	/// <summary>
	/// While aiming, the button toggles cover. Otherwise it sends an attack press immediately
	/// followed by a release.
	/// </summary>
	private void OnCoverClick()
	{
		if (PLayerAnim.GetBool("Aim"))
		{
			playerCtrl.CoverHandler();
		}
		else
		{
			playerCtrl.AttackPressHandler();
			playerCtrl.AttackReleaseHandler();
		}
	}

	/// <summary>
	/// Handler for PlayerWaitDead, registered in Init.
	/// </summary>
	private void OnResurgence()
	{
		UIControl.instance.OnResurgenceUI();
	}

	/// <summary>
	/// Called repeatedly while the hit indicator should stay up; see the Update check that hides
	/// it.
	/// </summary>
	public void OnHumLeft()
	{
		HumleftShow = true;
		humLeft.SetActive(true);
	}

	public void OnHumRight()
	{
		HumRightShow = true;
		humRight.SetActive(true);
	}

	/// <summary>
	/// Invoked 0.2 s after the last OnHumLeft call.
	/// </summary>
	public void OnDisHumLeft()
	{
		humLeft.SetActive(false);
	}

	public void OnDisHumRight()
	{
		humRight.SetActive(false);
	}

	/// <summary>
	/// Brings the health panel back; UpdateUserInfoUI hides it when hp is negative.
	/// </summary>
	public void OnResurScrollView()
	{
		ScrollView.gameObject.SetActive(true);
	}

	/// <summary>
	/// Opens the heavy-weapon countdown with a fresh FPWeaponTimer value; calls while it is open
	/// change nothing.
	/// </summary>
	private void OnKongXi()
	{
		if (!countdown.gameObject.activeSelf)
		{
			timecount = float.Parse(GlobalVariables.Instance.GetVariable("FPWeaponTimer").ToString());
			countdown.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Closes the countdown and refills timecount. With the sniper type in hand, it plays cue 25.
	/// </summary>
	private void OnKongXi2()
	{
		if (countdown.gameObject.activeSelf)
		{
			timecount = float.Parse(GlobalVariables.Instance.GetVariable("FPWeaponTimer").ToString());
			countdown.gameObject.SetActive(false);
			if (playerCtrl.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper)
			{
				Utils.PlaySoundAtPosition(GuideSound[25], Vector3.zero, 1f, base.transform, 1f);
			}
		}
	}

	/// <summary>
	/// Called for each spawned object through GameConst.SpawnEventObjActions.
	/// </summary>
	private void CreatObjEnemy(GameObject obj)
	{
		objt[objNow] = obj;
		// On map 2 wave 6 and map 4 wave 3, the first object's OnIntractive event opens the
		// explosive bar through Oninr.
		if ((GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 6) || (GameConst.showMapIndex == 4 && GameConst.showWaveIndex == 3))
		{
			if (objNow == 0)
			{
				obj.GetComponent<BehaviorTree>().RegisterEvent("OnIntractive", Oninr);
			}
		}
		objNow++;
	}

	/// <summary>
	/// Sets the shared pause flag, then tells each recorded enemy to apply it; null slots are
	/// skipped.
	/// </summary>
	public void OnPauseEnemy(bool Do = false)
	{
		EnemyController.Ispausestatic = Do;
		for (int i = 0; i < enemyNow; i++)
		{
			if (enemyObj[i] != null)
			{
				enemyObj[i].GetComponent<EnemyController>().OnPause();
			}
		}
	}

	/// <summary>
	/// Called for each spawned enemy through GameConst.SpawnEnemyActions. It stores the enemy,
	/// applies tutorial tweaks, marks the kill target, sets up boss bars for the boss waves, then
	/// advances enemyNow. Checks that compare against enemyNow see the index of this enemy.
	/// </summary>
	private void CreatEnemy(GameObject obj)
	{
		// Map 5 enemies are stored only in the wave 6 branch below.
		if (GameConst.showMapIndex != 5)
		{
			enemyObj[enemyNow] = obj;
		}
		if (GameConst.FromUI && ButtonClick.Level_Z == 0)
		{
			switch (GameConst.showWaveIndex)
			{
			// Tutorial wave 1: enemies never throw grenades, and the first one has MaxSpawnCount
			// set to 0 on its TruckController2.
			case 1:
			{
				BehaviorTree enemyTree = obj.GetComponent<BehaviorTree>();
				enemyTree.SetVariableValueSafe("ThrowOdds", 0);
				if (enemyNow == 0)
				{
					obj.GetComponent<TruckController2>().MaxSpawnCount = 0;
				}
				break;
			}
			// Tutorial wave 2: only the first enemy stays visible; OnGuide reveals slot 1 later.
			case 2:
				if (enemyNow != 0)
				{
					obj.gameObject.SetActive(false);
				}
				break;
			// Tutorial boss: a two-segment bar, and escape handled by OnGuide25.
			case 3:
				if (obj.GetComponent<EnemyController>().enemyType == 301)
				{
					boosdian = true;
					BossBar.gameObject.SetActive(true);
					BossBar.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "毁灭者";
					HPBossTiao = 2f;
					Hptiao[0] = new Vector4(1f, 1f, 0f, 1f);
					Hptiao[1] = Color.red;
					BehaviorTree bossTree = obj.GetComponent<BehaviorTree>();
					bossTree.RegisterEvent("Boss1SkillStart", OnBossShoot);
					bossTree.RegisterEvent("Boss1SkillStop", OnBossShootEnd);
					bossTree.RegisterEvent("BossEscape", OnGuide25);
					bossTree.SetVariableValueSafe("CanEscape", true);
					bossPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bone_yanqiu";
				}
				break;
			}
		}
		// On these waves, a type 6 enemy clears inir so the explosive bar can open again.
		if ((GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 6) || (GameConst.showMapIndex == 4 && GameConst.showWaveIndex == 3))
		{
			if (obj.GetComponent<EnemyController>().enemyType == 6)
			{
				inir = false;
			}
		}
		// The enemy whose spawn index equals aimrand becomes the kill target.
		if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6 && aimrand == enemyNow)
		{
			aimname = obj.name;
			obj.GetComponent<AvatarProperties>().IsKillTarget = true;
		}
		if (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 6 && aimrand == enemyNow)
		{
			aimname = obj.name;
			obj.GetComponent<AvatarProperties>().IsKillTarget = true;
		}
		// Boss setups share a pattern: show the bar, set its name, segment count and palette, hook
		// the skill events that drive the converging lines, and set the bone for the marker.
		if (GameConst.showMapIndex == 3 && GameConst.showWaveIndex == 4 && obj.GetComponent<EnemyController>().enemyType == 301)
		{
			BossBar.gameObject.SetActive(true);
			bossName.text = "毁灭者";
			HPBossTiao = 4f;
			Hptiao[0] = new Vector4(0f, 0f, 1f, 1f);
			Hptiao[1] = new Vector4(0f, 1f, 0f, 1f);
			Hptiao[2] = new Vector4(1f, 1f, 0f, 1f);
			Hptiao[3] = Color.red;
			BehaviorTree destroyerTree = obj.GetComponent<BehaviorTree>();
			destroyerTree.RegisterEvent("Boss1SkillStart", OnBossShoot);
			destroyerTree.RegisterEvent("Boss1SkillStop", OnBossShootEnd);
			bossPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bone_yanqiu";
		}
		if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 3 && obj.GetComponent<EnemyController>().enemyType == 302)
		{
			BossBar.gameObject.SetActive(true);
			bossName.text = "盾王";
			HPBossTiao = 4f;
			Hptiao[0] = new Vector4(0f, 0f, 1f, 1f);
			Hptiao[1] = new Vector4(0f, 1f, 0f, 1f);
			Hptiao[2] = new Vector4(1f, 1f, 0f, 1f);
			Hptiao[3] = Color.red;
			BehaviorTree shieldTree = obj.GetComponent<BehaviorTree>();
			shieldTree.RegisterEvent("Boss1SkillStart", OnBossShoot);
			shieldTree.RegisterEvent("Boss1SkillStop", OnBossShootEnd);
			bossPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head/Bip001 HeadNub";
		}
		// On map 5 wave 6, a boss of type 304 gets a five-segment bar.
		if (GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 6)
		{
			enemyObj[enemyNow] = obj;
			if (obj.GetComponent<EnemyController>().enemyType == 304)
			{
				BossBar.gameObject.SetActive(true);
				bossName.text = "炎魔";
				HPBossTiao = 5f;
				Hptiao[0] = new Vector4(0f, 0f, 1f, 1f);
				Hptiao[1] = new Vector4(0f, 1f, 0f, 1f);
				Hptiao[2] = new Vector4(1f, 1f, 0f, 1f);
				Hptiao[3] = new Vector4(0.78431374f, 0.3764706f, 0.13725491f, 1f);
				Hptiao[4] = Color.red;
				BehaviorTree flameTree = obj.GetComponent<BehaviorTree>();
				flameTree.RegisterEvent("Boss1SkillStart", OnBossShoot);
				flameTree.RegisterEvent("Boss1SkillStop", OnBossShootEnd);
				bossPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head";
			}
		}
		// Two-boss wave: both bosses are stored and the bar opens with the first boss's name.
		if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
		{
			enemyObj[enemyNow] = obj;
			BossBar.gameObject.SetActive(true);
			BossBar.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "盾王";
		}
		enemyNow++;
		// The HUD re-show after the 12th spawn (10th on map 5) is skipped on boss runs.
		if (!SaveLoad.isBoss)
		{
			if (GameConst.showMapIndex != 5)
			{
				switch (GameConst.showWaveIndex)
				{
				case 2:
					if (enemyNow == 12)
					{
						OnShowOnOff = true;
					}
					break;
				case 3:
					if (enemyNow == 12)
					{
						OnShowOnOff = true;
					}
					break;
				case 4:
					if (enemyNow == 12)
					{
						OnShowOnOff = true;
					}
					break;
				}
			}
			else if (enemyNow == 10)
			{
				OnShowOnOff = true;
			}
		}
	}

	/// <summary>
	/// Handler for the boss's Boss1SkillStop event.
	/// </summary>
	private void OnBossShootEnd()
	{
		kaishoot = false;
		aimTragt.gameObject.SetActive(false);
	}

	/// <summary>
	/// Handler for Boss1SkillStart. Four line sprites slide over 0.5 s from the screen edges to the
	/// boss bone at bossPath on enemyObj slot 0; each tween calls onComplete here.
	/// </summary>
	private void OnBossShoot()
	{
		xian.SetActive(true);
		// The first skill of the tutorial boss plays voice 36 once.
		if (GameConst.showMapIndex == 0 && GameConst.showWaveIndex == 3 && boosdian)
		{
			boosdian = false;
			NowSound = 36;
			GuidePlaySound();
		}
		Vector3 end = WorldToUITarget(enemyObj[0].transform.Find(bossPath).transform.position);
		iTween.MoveTo(left, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", false, "position", end, "oncomplete", "onComplete", "oncompletetarget", base.gameObject));
		iTween.MoveTo(right, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", false, "position", end, "oncomplete", "onComplete", "oncompletetarget", base.gameObject));
		iTween.MoveTo(up, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", false, "position", end, "oncomplete", "onComplete", "oncompletetarget", base.gameObject));
		iTween.MoveTo(down, iTween.Hash("time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", false, "position", end, "oncomplete", "onComplete", "oncompletetarget", base.gameObject));
	}

	/// <summary>
	/// Runs once for each of the four tweens. It puts the lines back at ±450 horizontally and ±300
	/// vertically, hides them and starts marker tracking; repeated calls set the same values.
	/// </summary>
	private void onComplete()
	{
		left.transform.localPosition = new Vector3(-450f, 0f, 0f);
		right.transform.localPosition = new Vector3(450f, 0f, 0f);
		up.transform.localPosition = new Vector3(0f, 300f, 0f);
		down.transform.localPosition = new Vector3(0f, -300f, 0f);
		xian.SetActive(false);
		kaishoot = true;
		aimTragt.gameObject.SetActive(true);
	}

	/// <summary>
	/// Handler for OnIntractive on objt[0]; it opens the explosive bar unless the bomb has already
	/// gone idle.
	/// </summary>
	private void Oninr()
	{
		if (!inir)
		{
			exdown.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Pauses or resumes the wave timer through the shared global.
	/// </summary>
	public void OnPauseTime(bool IsPause = false)
	{
		GlobalVariables.Instance.SetVariableValue("IsGameTimerPause", IsPause);
	}

	/// <summary>
	/// Formats WaveRemainTime as mm:ss. For example, 125.7 gives "02" and "05"; 7.3 gives "00:07",
	/// which turns red, pulses and plays CountDownSound[6].
	/// </summary>
	private void UpdateWaveTimer()
	{
		// The pulse tween is fetched once and reused.
		if (CountDownTween == null)
		{
			CountDownTween = TimerLabel.GetComponent<TweenScale>();
		}
		float remainTime = (float)GlobalVariables.Instance.GetVariable("WaveRemainTime").GetValue();
		string minutes = string.Format("{0:D2}", (int)(remainTime / 60f));
		string seconds = string.Format("{0:D2}", (int)(remainTime % 60f));
		if (int.Parse(minutes) == 0 && int.Parse(seconds) <= 10)
		{
			TimerLabel.text = "[ff0000]" + minutes + ":" + seconds;
			if (int.Parse(seconds) > 0)
			{
				CountDownTween.enabled = true;
				// A clip starts only when its clip differs from the loaded one, so each second's
				// clip plays once as the seconds change.
				if (CountDownSound[int.Parse(seconds) - 1] != guideAudio.clip && IsTimeUpdate)
				{
					guideAudio.clip = CountDownSound[int.Parse(seconds) - 1];
					guideAudio.volume = 1f;
					guideAudio.minDistance = 1f;
					guideAudio.Play();
				}
			}
			else
			{
				// At 00:00 the pulse stops, the scale resets and the audio stops.
				CountDownTween.enabled = false;
				TimerLabel.transform.localScale = new Vector3(1f, 1f, 1f);
				guideAudio.Stop();
			}
		}
		else
		{
			TimerLabel.text = minutes + ":" + seconds;
			CountDownTween.enabled = false;
			TimerLabel.transform.localScale = new Vector3(1f, 1f, 1f);
			// Outside the last ten seconds, audio stops only if clip 0 is still loaded, which
			// leaves guide clips playing.
			if (guideAudio.clip == CountDownSound[0])
			{
				guideAudio.Stop();
			}
		}
		// A remaining time above 1 s means a new wave has started, so the billing latch is
		// released.
		if (kaitime && remainTime > 1f)
		{
			kaitime = false;
		}
		// At 0.8 s or less, with billing closed and the game not over, billing opens once per
		// expiry.
		if (remainTime <= 0.8f && !billing.activeSelf && !kaitime && !(bool)GlobalVariables.Instance.GetVariable("IsGameOver").GetValue())
		{
			kaitime = true;
			OnBilling();
		}
	}

	/// <summary>
	/// Stores the billing kind for BillingManger and opens the panel; PvP skips it.
	/// </summary>
	public void OnBilling(int it = 0)
	{
		if (!GameConst.IsPvP)
		{
			BillingManger.lei = it;
			billing.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes the HUD labels and health bar from the player's properties every frame.
	/// </summary>
	private void UpdateUserInfoUI()
	{
		BloodLabel.text = playerCtrl.properties.hp + "/" + playerCtrl.properties.maxHp;
		LevelLabel.text = playerCtrl.properties.lv.ToString();
		// The level label ends up showing SaveLoad.LV.
		LevelLabel.text = SaveLoad.LV.ToString();
		XueBaoLabel.text = playerCtrl.properties.xuebao.ToString();
		KongXiLabel.text = playerCtrl.properties.kongxi.ToString();
		ShouLeiLabel.text = playerCtrl.properties.shoulei.ToString();
		// Weapon ids 3 and 4 leave the ammo label unchanged.
		if (playerCtrl.properties.CurrentSelectedWeapon != null && playerCtrl.properties.CurrentSelectedWeapon.WeaponId != 3 && playerCtrl.properties.CurrentSelectedWeapon.WeaponId != 4)
		{
			BullectCount.text = playerCtrl.properties.CurrentSelectedWeapon.BulletsLeft + "/" + playerCtrl.properties.CurrentSelectedWeapon.MaxBullets;
		}
		// Negative hp hides the whole health panel; zero still draws an empty bar.
		if (playerCtrl.properties.hp >= 0f)
		{
			float hpRate = playerCtrl.properties.hp / playerCtrl.properties.maxHp;
			float barWidth = BLOOD_W * hpRate;
			bloodBar.SetRect(0f, 0f, barWidth, 14f);
			// Clipping shifts left by half of the missing width: at 50% the width is 79 and the
			// offset is (79 - 158) / 2 = -39.5.
			bloodBar.clipOffset = new Vector2((barWidth - BLOOD_W) / 2f, 0f);
			// Automatic medkit use at 35% hp or less, when medkits remain and IsAutoRecoveryHP is
			// 0.
			if (hpRate <= 0.35f && playerCtrl.properties.xuebao > 0f && SaveLoad.IsAutoRecoveryHP == 0)
			{
				playerCtrl.RecoveryHP();
			}
			// At 20% hp or more, the medkit pointer and the weakness overlay hide; below 20%, they
			// show, and the shared pointer is created under the medkit button or reparented there.
			if (!(hpRate < 0.2f))
			{
				if (click0201 != null && click0201.transform.parent == XueBao.transform && click0201.activeSelf)
				{
					click0201.gameObject.SetActive(false);
				}
				if (weakUI.activeSelf)
				{
					weakUI.SetActive(false);
				}
			}
			else
			{
				if (XueBao.gameObject.activeSelf)
				{
					if (click0201 == null)
					{
						click0201 = NGUITools.AddChild(XueBao.gameObject, Resources.Load("Click") as GameObject);
						click0201.transform.localPosition += new Vector3(20f, 20f, 0f);
					}
					else if (!click0201.activeSelf || click0201.transform.parent != XueBao.transform)
					{
						click0201.transform.parent = XueBao.transform;
						click0201.SetActive(true);
					}
				}
				if (!weakUI.activeSelf)
				{
					weakUI.SetActive(true);
				}
			}
			// At 10 hp or less, the pointer hides even below 20%.
			if (playerCtrl.properties.hp <= 10f && click0201 != null)
			{
				click0201.SetActive(false);
			}
		}
		else
		{
			ScrollView.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Called every frame from Update but has no body.
	/// </summary>
	private void UpdateUserMoveRange()
	{
	}

	/// <summary>
	/// Exchanges the two swap icons by checking which one shows the sniper picture.
	/// </summary>
	protected void ChangeWeaponUIDepth()
	{
		if (WeaponIcon1.spriteName == "pic_sniper")
		{
			WeaponIcon1.spriteName = "pic_rifle";
			WeaponIcon2.spriteName = "pic_sniper";
		}
		else
		{
			WeaponIcon2.spriteName = "pic_rifle";
			WeaponIcon1.spriteName = "pic_sniper";
		}
	}

	/// <summary>
	/// The icons swap only when the player's swap handler reports success.
	/// </summary>
	public virtual void ChangeWeapon()
	{
		if (playerCtrl.ChangeWeaponHandler())
		{
			ChangeWeaponUIDepth();
		}
	}

	/// <summary>
	/// Maps an attacker direction vector to one of eight hit-direction indices for hurtDirUI. The
	/// angle comes from atan(y/x), so the sign of y separates up from down and the sign of the
	/// angle separates the sides. For example, (1, 0.2) gives about 11.3 degrees with y up, index
	/// 3; (-1, 0.2) gives about -11.3, index 2.
	/// </summary>
	public void AttackerDirUpdate(Vector2 pos)
	{
		float radians = Mathf.Atan(pos.y / pos.x);
		float degrees = radians * 180f / 3.14f;
		float dirY = pos.normalized.y;
		int dirIndex = -1;
		bool steep = (degrees < -67.5 && degrees > -90f) || (degrees > 67.5 && degrees < 90f);
		// Angles steeper than 67.5 degrees give index 0 when y is up and 1 when it is down.
		if (dirY >= 0f && steep)
		{
			dirIndex = 0;
		}
		else if (dirY <= 0f && steep)
		{
			dirIndex = 1;
		}
		else if ((dirY >= 0f && degrees < 0f && degrees > -22.5) || (dirY <= 0f && degrees > 0f && degrees < 22.5))
		{
			dirIndex = 2;
		}
		else if ((dirY >= 0f && degrees < 22.5 && degrees > 0f) || (dirY <= 0f && degrees > -22.5 && degrees < 0f))
		{
			dirIndex = 3;
		}
		else if (dirY > 0f && degrees < -22.5 && degrees > -67.5)
		{
			dirIndex = 4;
		}
		else if (dirY > 0f && degrees < 67.5 && degrees > 22.5)
		{
			dirIndex = 5;
		}
		else if (dirY < 0f && degrees < 67.5 && degrees > 22.5)
		{
			dirIndex = 6;
		}
		else if (dirY < 0f && degrees < -22.5 && degrees > -67.5)
		{
			dirIndex = 7;
		}
		// A vector that fits no band, such as one lying exactly on the x axis, leaves the index at
		// -1 and nothing is shown.
		if (dirIndex != -1)
		{
			hurtDirUI.ShowDir(dirIndex);
		}
	}

	/// <summary>
	/// Uses the buttons' isEnabled property, not the enabled flag the tutorial changes, to lock
	/// movement, cover, reload, swap and items while a heavy weapon is out.
	/// </summary>
	public void SwapHeavyWeaponOpen(bool IsOpen)
	{
		SwapContainer.isEnabled = !IsOpen;
		MoveLeftButton.isEnabled = !IsOpen;
		MoveRightButton.isEnabled = !IsOpen;
		Cover.isEnabled = !IsOpen;
		Reload.isEnabled = !IsOpen;
		ShouLei.isEnabled = !IsOpen;
		KongXi.isEnabled = !IsOpen;
	}
}
