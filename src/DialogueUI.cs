/*
 * Drives a step-by-step tutorial overlay from the saved counter SaveLoad.guide. Show maps the
 * current step to one visible pointer or to the dialogue box through BtnShow. It fills the speaker
 * sprite, name and text, and plays or stops a voice clip. OnNext is wired to the dialogue button;
 * it advances the step and redraws. Update plays a timed chest-reward animation while the weapon
 * pointer is shown, and BtnLQ grants the starter gift and fills the GetTS popup.
 */
using UnityEngine;

public class DialogueUI : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static DialogueUI _instance;

	private UIButton btnDialogue;
	private GameObject weapon;//选取角色界面提示
	private GameObject CG;
	private GameObject GK2;
	private GameObject GK3;
	private GameObject Start;
	private GameObject Challenge;
	private GameObject Shop;
	private GameObject Strengthen;
	private GameObject Bullet;
	private GameObject Upgrade;
	private GameObject Return;
	private GameObject Task;
	private GameObject LQ;
	private GameObject luckyDraw;
	private GameObject btnOne;//抽一次
	private GameObject gk1;//完成引导关卡时，指向扫荡关卡界面
	private GameObject btnSD;
	private GameObject btnSDY;
	private GameObject change;
	private GameObject boss;
	private GameObject pk;
	private GameObject equip;
	private GameObject ZB2;
	private GameObject close;//引导中，点击该按钮关闭界面
	private GameObject mainStrengthen;
	private GameObject sign;

	/// <summary>
	/// Set in the inspector rather than found in Awake. BtnShow hides it with the others, so it
	/// must be assigned.
	/// </summary>
	public GameObject SDclose;

	/// <summary>
	/// Indexed up to 17 by Show, so it needs at least 18 entries.
	/// </summary>
	public AudioClip[] clip;

	private AudioSource audio;

	private UISprite people;
	private UILabel name;
	private UILabel txt;

	/// <summary>
	/// Counts up only while the weapon pointer is shown. It is pinned at 2.4 once the animation
	/// ends, which stops the Update block.
	/// </summary>
	private float time = 0;

	public GkButton GK1;

	public GameObject TS;

	void Awake(){
		_instance = this;
		btnDialogue = transform.Find ("dialogue").GetComponent<UIButton>();
		CG = transform.Find ("pointer/CG").gameObject;
		GK2 = transform.Find ("pointer/GK2").gameObject;
		GK3 = transform.Find ("pointer/GK3").gameObject;
		Start = transform.Find ("pointer/Start").gameObject;
		Challenge = transform.Find ("pointer/Challenge").gameObject;
		Shop = transform.Find ("pointer/Shop").gameObject;
		Strengthen = transform.Find ("pointer/Strengthen").gameObject;
		Bullet = transform.Find ("pointer/Bullet").gameObject;
		Upgrade = transform.Find ("pointer/Upgrade").gameObject;
		Return = transform.Find ("pointer/Return").gameObject;
		Task = transform.Find ("pointer/Task").gameObject;
		LQ = transform.Find ("pointer/LQ").gameObject;
		weapon = transform.Find ("pointer/weapon").gameObject;
		luckyDraw = transform.Find ("pointer/LuckyDraw").gameObject;
		btnOne = transform.Find ("pointer/buy").gameObject;
		gk1 = transform.Find ("pointer/GK1").gameObject;
		btnSD = transform.Find ("pointer/SD").gameObject;
		btnSDY = transform.Find ("pointer/SDY").gameObject;
		change = transform.Find ("pointer/Change").gameObject;
		boss = transform.Find ("pointer/BOSS").gameObject;
		pk = transform.Find ("pointer/PK").gameObject;
		equip = transform.Find ("pointer/equip").gameObject;
		ZB2 = transform.Find ("pointer/ZB2").gameObject;
		close = transform.Find ("pointer/close").gameObject;
		mainStrengthen = transform.Find ("pointer/mainStrengthen").gameObject;
		sign = transform.Find ("pointer/Sign").gameObject;

		people = transform.Find ("dialogue/people").GetComponent<UISprite> ();
		name = transform.Find ("dialogue/name").GetComponent<UILabel> ();
		txt = transform.Find ("dialogue/txt").GetComponent<UILabel> ();

		audio = GetComponent<AudioSource> ();

		// The NGUI delegate binds by method name, so renaming OnNext breaks the dialogue button.
		btnDialogue.onClick.Add (new EventDelegate (this, "OnNext"));
	}
	// Use this for initialization
	void OnEnable () {
		// Redraws whatever step SaveLoad.guide holds each time the panel is re-enabled.
		Show ();
	}

	void OnDisable(){
	}
	
	// Update is called once per frame
	void Update () {
		// Uses the same thresholds as BoxEffects. Before 2.15s the main buttons are hidden every
		// frame. After 1.5s the audio starts, and after 1.865s the chest mesh and floor hide.
		// After 2.15s the award shows and the buttons return. After 2.3s the effect hides.
		if (weapon.activeSelf == true && time < 2.4f) {
			time+=Time.deltaTime;
			if (time <2.15){
				MainButtonClick._instance.TxBtnShow(false);
			}
			if (time>1.5f){
				weapon.transform.Find ("tx/audio").gameObject.SetActive(true);
			}
			if (time >1.865f){
				weapon.transform.Find ("tx/baoxiang/diban").gameObject.SetActive(false);
				weapon.transform.Find ("tx/baoxiang/baoxiang").gameObject.SetActive(false);
			}
			if (time>2.15f){
				weapon.transform.Find ("award").gameObject.SetActive(true);
				weapon.transform.Find ("tx/Sprite").gameObject.SetActive(false);
				MainButtonClick._instance.TxBtnShow(true);
			}
			if (time>2.3f){
				weapon.transform.Find ("tx/audio").gameObject.SetActive(false);
				weapon.transform.Find ("tx").gameObject.SetActive(false);
				// Setting 2.4 makes time < 2.4 false, so later frames skip the whole block.
				time = 2.4f;
			}
		}
	}

	public void OnNext(){
		// Only step 1 is persisted here; other steps are saved, if at all, elsewhere.
		SaveLoad.guide ++;
		//点击“好的指导员啊，我先逛逛”是，下次启动将是战役界面指向探险
		if (SaveLoad.guide == 1) {
			SaveLoad._instance.SaveGuide();
		}
		Show ();
	}

	public void Show(){
		// Steps with no case, such as 26 to 29, 35 or above 81, leave the visible pointer and
		// audio as they were.
		switch (SaveLoad.guide) {
			case -1:
			BtnShow(btnDialogue.gameObject);
			// The sprite name is the text "3". Step 2 instead uses SaveLoad.sex as the name, so
			// these sprites are named by numbers.
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "干的不错！作为奖励，这把军用狙击枪AWM就送给你了！一定要好好使用哦！";
			audio.Stop();

			break;
		case 0:
			BtnShow(weapon);
			// Re-shows the chest mesh and floor that the Update timeline hid, so the reward effect
			// can play again.
			weapon.transform.Find ("tx/baoxiang/diban").gameObject.SetActive(true);
			weapon.transform.Find ("tx/baoxiang/baoxiang").gameObject.SetActive(true);
			audio.Stop();
			break;
		case 1:
			SMSsuccess._instance.OnTableCall(4);
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "你就是那个新来的？";
			audio.Stop();
			break;
		case 2:
			// No BtnShow here or in step 3; the dialogue button stays shown from step 1, and
			// clicking it keeps advancing.
			people.spriteName = ""+SaveLoad.sex;
			name.text = ""+SaveLoad.roleName+"：";
			txt.text ="是的，士兵" +SaveLoad.roleName+"前来报到！";
			audio.Stop();
			break;
		case 3:
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "我是戴娜，猎鹰战队的队长，也是你的教官，欢迎你来到猎鹰战队！";
			audio.Stop();
			break;
		case 4:
			BtnShow(CG);
			audio.clip = clip [1];
			audio.Play ();
			break;
		case 5:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "接下来是你的实战测试，展现下自己的实力吧，我也好对你有个直观的认识。";
			audio.Stop();
			break;
		case 6:
			BtnShow(GK2);
			audio.clip = clip [2];
			audio.Play ();
			break;
		case 7:
			BtnShow(Start);
			audio.clip = clip [3];
			audio.Play ();
			break;
		case 8:
			BtnShow(Challenge);
			audio.clip = clip [4];
			audio.Play ();
			break;
		case 9:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "武器和装备都可以通过升级获得更强的战力，接下来我给你介绍下。";
			audio.Stop();
			break;
		case 10:
			BtnShow(Shop);
			audio.clip = clip [5];
			audio.Play ();
			break;
		case 11:
			BtnShow(Strengthen);
			audio.clip = clip [6];
			audio.Play ();
			break;
		case 12:
			BtnShow(Bullet);
			// Clip index 11 comes before 7 in the sequence, so clips are not stored in step order.
			audio.clip = clip [11];
			audio.Play ();
			break;
		case 13:
			BtnShow(Upgrade);
			audio.clip = clip [7];
			audio.Play ();
			break;
		case 14:
			BtnShow(Return);
			audio.Stop();
			break;
		case 15:
			BtnShow(Return);
			audio.Stop();
			break;
		case 16:
			BtnShow(CG);
			audio.Stop();
			break;
		case 17:
			BtnShow(GK3);
			audio.Stop();
			break;
		case 18:
			BtnShow(Start);
			audio.Stop();
			break;
		case 19:
			BtnShow(Challenge);
			audio.Stop();
			break;
		case 20:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "你已经完成了引导关卡任务，现在就去领取你的奖励。";
			audio.Stop();
			break;
		case 21:
			BtnShow (Task);
			audio.clip = clip [8];
			audio.Play ();
			break;
		case 22:
			BtnShow (LQ);
			audio.clip = clip [9];
			audio.Play ();
			break;
		case 23:
			BtnShow(Return);
			audio.clip = clip [10];
			audio.Play ();
			break;
		case 24:
			BtnShow(sign);
			audio.Stop();
			break;
		case 25:
			BtnShow(CG);
			audio.Stop();
			break;
		case 30:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "想不想获得更好的武器装备与道具补给，那就去这里看看吧！";
			audio.Stop();
			break;
		case 31:
			BtnShow (luckyDraw);
			audio.clip = clip [12];
			audio.Play ();
			break;
		case 32:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "点击这里来抽取更多更好的武器装备与道具补给吧！";
			audio.Stop();
			break;
		case 33:
			BtnShow (btnOne);
			audio.clip = clip [13];
			audio.Play ();
			break;
		case 34:
			BtnShow (CG);
			audio.Stop();
			break;
		case 36:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "关卡已经三星通关，您可以选择扫荡关卡！";
			audio.Stop();
			break;
		case 37:
			BtnShow(gk1);
			audio.clip = clip [14];
			audio.Play ();
			break;
		case 38:
			BtnShow(btnSD);
			audio.clip = clip [15];
			audio.Play ();
			break;
		case 39:
			BtnShow(btnSDY);
			audio.clip = clip [16];
			audio.Play ();
			break;
		case 40:
			BtnShow (SDclose);
			audio.Stop();
			break;
		case 41:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "您的武器星级过低，无法挑战关卡，请更换更高星级的枪械再来战斗吧！";
			audio.Stop();
			break;
		case 42:
			BtnShow (change);
			audio.Stop();
			break;
		case 45:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			// Steps 45 and 80 both play clip 17 while showing the dialogue box.
			txt.text = "恭喜开启挑战BOSS模式，赶快点击挑战精英BOSS吧！挑战成功后会获得新武器或武器组件吆~";
			audio.clip = clip [17];
			audio.Play ();
			break;
		case 46:
			BtnShow (boss);
			audio.Stop();
			break;
		case 50:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "敌人越来越强，合理装备战术装备才能更快更好的战胜敌人！";
			audio.Stop();
			break;
		case 51:
			BtnShow (equip);
			audio.Stop();
			break;
		case 52:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "点击装备按钮，装备对应装备提高角色属性。";
			audio.Stop();
			break;
		case 53:
			BtnShow (ZB2);
			audio.Stop();
			break;
		case 54:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "套装已装备完毕，关闭装备界面进入战斗尽情激战吧！";
			audio.Stop();
			break;
		case 55:
			BtnShow (close);
			audio.Stop();
			break;
		case 56:
			BtnShow (Challenge);
			audio.Stop();
			break;
		case 60:
			BtnShow(mainStrengthen);
			audio.clip = clip [6];
			audio.Play();
			break;
		case 61:
			BtnShow(Bullet);
			audio.clip = clip [11];
			audio.Play ();
			break;
		case 80:
			BtnShow (btnDialogue.gameObject);
			people.spriteName = ""+3;
			name.text = "美女教官：";
			txt.text = "恭喜开启PK模式，赶快点击挑战精英吧！挑战成功后会获得免费宝箱吆~";
			audio.clip = clip [17];
			audio.Play ();
			break;
		case 81:
			BtnShow (pk);
			audio.Stop();
			break;
		}
	}
	
	/// <summary>
	/// Hides the weapon panel, the dialogue button and every pointer, then activates go last, so go
	/// ends up the only one shown.
	/// </summary>
	private void BtnShow(GameObject go){
		weapon.SetActive (false);
		btnDialogue.gameObject.SetActive (false);
		CG.SetActive (false);
		GK2.SetActive (false);
		GK3.SetActive (false);
		Start.SetActive (false);
		Challenge.SetActive (false);
		Shop.SetActive (false);
		Strengthen.SetActive (false);
		Bullet.SetActive (false);
		Upgrade.SetActive (false);
		Return.SetActive (false);
		Task.SetActive (false);
		LQ.SetActive (false);
		luckyDraw.SetActive (false);
		btnOne.SetActive (false);
		gk1.SetActive (false);
		btnSD.SetActive (false);
		btnSDY.SetActive (false);
		change.SetActive (false);
		boss.SetActive (false);
		equip.SetActive (false);
		ZB2.SetActive (false);
		close.SetActive (false);
		SDclose.SetActive (false);
		mainStrengthen.SetActive (false);
		sign.SetActive (false);
		pk.SetActive (false);

		// Activating after the hide pass matters, because go is itself one of the objects just
		// hidden.
		go.SetActive (true);
	}
	
	//领取新手礼包
	public void BtnLQ(){
		LQ.SetActive (false);
		// Grants 1000 gold, 3 of SDJ and 10 diamonds through TopBar, matching the counts written
		// to GetTS below.
		TopBar._instance.OnGold (1000);
		TopBar._instance.OnSDJ (3);
		TopBar._instance.OnDiamond (10);
		// Clears the first five counts so earlier popup data does not show; only three slots are
		// then refilled.
		for (int i = 0; i < 5; i++) {
			GetTS.num [i] = 0;
		}
		GetTS.num [0] = 1000;
		GetTS.num [1] = 3;
		GetTS.num [2] = 10;
		GetTS.type [0] = "金币";
		GetTS.type [1] = "扫荡券";
		GetTS.type [2] = "钻石";
		// TS is set in the inspector and shows the GetTS values just filled.
		TS.SetActive (true);
		transform.Find ("Sprite").gameObject.SetActive (false);
	}
	//图标1的继续按钮
	public void GK(){
		// Advancing the step first means Show draws the next pointer before GkManger updates the
		// level view with GK1.
		OnNext ();
		GkManger._instance.ShowUpdate (GK1);
	}

}
