// The menu scene "UI": its root objects from the game's classes, with the inspector links and button
// bindings that the unwritten scene would hold. Pages start inactive (Awake at their first showing);
// the root is built inactive and shown at the end, so every link is set before any Awake runs.
using UnityEngine;
using static Host.Scenes;

namespace Host
{
	public static class MenuScene
	{
		public static void Build()
		{
			// The save outlives scene loads: made once, before any menu code runs (the game's launch).
			bool launch = SaveLoad._instance == null;
			if (launch)
			{
				GameObject save = Scenes.Root("SaveLoad");
				Object.DontDestroyOnLoad(save);
				save.AddComponent<SaveLoad>();
			}
			// Ads, purchases and analytics start once; the object keeps itself over loads.
			GameLiveTools.getInstance();
			Scenes.Root("Main Camera").AddComponent<AudioListener>();

			GameObject root = Scenes.Root("UI Root");
			root.SetActive(false);
			root.AddComponent<UIRoot>();
			LoadScreen loadScreen = root.AddComponent<LoadScreen>();
			root.AddComponent<VersionMark>();
			root.AddComponent<WeaponData>();
			root.AddComponent<SoundUI>().btnAudio = new AudioClip[2];
			Add<AudioSource>(root, "Camera");
			GameObject prefabs = Obj(root, "Prefabs");
			prefabs.SetActive(false);

			// The pages under "UI", hidden until opened (TopBar.nowShow is a path under it).
			GameObject ui = Obj(root, "UI");
			loadScreen.loading = Page<LoadingUI>(ui, "Loading").gameObject;
			LogoManger logo = Add<LogoManger>(ui, "Logo");
			TopBar top = Add<TopBar>(ui, "TopBar");
			MainButtonClick main = Page<MainButtonClick>(ui, "MainInf");
			CreateRoleUI create = Page<CreateRoleUI>(ui, "CreateRole");
			ButtonMain levels = Page<ButtonMain>(ui, "Levels");
			WeaponUI weapon = Page<WeaponUI>(ui, "WeaponUI");
			StoreUI store = Page<StoreUI>(ui, "StoreUI");
			StrengthenUI strengthen = Page<StrengthenUI>(ui, "StrengthenUI");
			SignInUI signIn = Page<SignInUI>(ui, "SignInUI");
			SignManger welfare = Page<SignManger>(ui, "Welfare");
			VipManager vip = Page<VipManager>(ui, "VipUI");
			TaskManger task = Page<TaskManger>(ui, "TaskUI");
			LuckyDrawUI lucky = Page<LuckyDrawUI>(ui, "LuckyDrawUI");
			AwardUI award = Page<AwardUI>(ui, "AwardUI");
			BossUI boss = Page<BossUI>(ui, "BossUI");
			PKManager pk = Page<PKManager>(ui, "PKUI");
			RoleInfoManager roleInfo = Page<RoleInfoManager>(ui, "RoleInfoUI");
			RoleShowUI roleShow = Page<RoleShowUI>(ui, "RoleShowUI");
			TXSelect txSelect = Page<TXSelect>(ui, "TXSelect");
			TopUpUI topUp = Page<TopUpUI>(ui, "TopUpUI");
			DiamondManger diamondPopup = Page<DiamondManger>(ui, "DiamondPopup");
			GiftPrompt giftPrompt = Page<GiftPrompt>(ui, "GiftPrompt");
			TurnoverManger turnover = Page<TurnoverManger>(ui, "TurnoverUI");
			TryOutManger tryOut = Page<TryOutManger>(ui, "TryOutUI");
			PlayerUpEffects playerUp = Page<PlayerUpEffects>(ui, "PlayerUp");
			DialogueUI dialogue = Page<DialogueUI>(ui, "DialogueUI");
			dialogue.gameObject.AddComponent<AudioSource>();
			dialogue.clip = new AudioClip[18];
			GetTS ts = Page<GetTS>(ui, "TS");
			GameObject prompt = Obj(ui, "PromptUI");
			prompt.SetActive(false);
			GameObject prompt2 = Obj(ui, "PromptUI2");
			prompt2.SetActive(false);
			Add<MoreAppMnager>(ui, "MoreApp");

			// The title: start, sound toggle, the exit hint; about and old-player popups hidden.
			logo.MainInf = main.gameObject;
			logo.CreateRole = create.gameObject;
			logo.Levels = levels.gameObject;
			logo.BossUI = boss.gameObject;
			logo.PKUI = pk.gameObject;
			Bind(logo.gameObject, "Panel/start", logo, "StartButton");
			Add<UILabel>(logo.gameObject, "Panel/start/Label").text = "开始游戏";
			Add<TweenAlpha>(logo.gameObject, "Panel/close");
			Add<UISprite>(logo.gameObject, "Panel/sound").spriteName = "btn_sound1";
			Add<UIButton>(logo.gameObject, "Panel/sound").normalSprite = "btn_sound1";
			Add<SoundManger>(logo.gameObject, "Panel/sound");
			Obj(logo.gameObject, "about").SetActive(false);
			Obj(logo.gameObject, "oldPlayer").SetActive(false);
			// The reset dialog's prefab (blank) carries its manager, as the real prefab does.
			GameObject resetPrefab = Resources.Load<GameObject>("ResetTheArchive");
			if (resetPrefab.GetComponents<ResetTheArchiveManger>().Length == 0)
			{
				resetPrefab.AddComponent<ResetTheArchiveManger>();
			}

			top.TS = ts.gameObject;
			top.topUpUI = topUp.gameObject;
			top.txSelect = txSelect.gameObject;
			top.promptUI = prompt;
			top.strengthenUI = strengthen.gameObject;
			top.weaponUI = weapon.gameObject;
			top.mainInf = main.gameObject;
			top.roleInfoUI = roleInfo.gameObject;
			top.vipUI = vip.gameObject;
			top.playerUp = playerUp.gameObject;
			playerUp.topbar = top.gameObject;
			roleInfo.topbar = top.gameObject;
			roleInfo.txSelect = txSelect.gameObject;
			txSelect.roleInfo = roleInfo.gameObject;
			ts.dialogueUI = dialogue.gameObject;
			ts.tx_jb = Obj(ts.gameObject, "tx_jb");
			ts.tx_zs = Obj(ts.gameObject, "tx_zs");
			ts.gameObject.AddComponent<AudioSource>();
			Bind(ts.gameObject, "bg/sure", ts, "BtnSure");

			// The main page opens the others itself (MainButtonClick binds its buttons).
			main.levels = levels.gameObject;
			main.bossUI = boss.gameObject;
			main.pkUI = pk.gameObject;
			main.storeUI = store.gameObject;
			main.taskUI = task.gameObject;
			main.welfareUI = welfare.gameObject;
			main.luckyDrawUI = lucky.gameObject;
			main.signInUI = signIn.gameObject;
			main.dialogueUI = dialogue.gameObject;
			create.mainface = main.gameObject;

			// Level select: Levels (ButtonMain) / GK (GkManger, GkXin) / QY (ButtonClick) / Bg1..Bg5 / level buttons.
			SDManger sweep = Page<SDManger>(levels.gameObject, "SD");
			sweep.sdClip = new AudioClip[3];
			GameObject sd = sweep.gameObject;
			// Sweep: one / ten sweeps, close; the result grid and its reward rows are prefabs.
			sd.AddComponent<AudioSource>();
			sweep.promptUI = prompt;
			sweep.playerUp = playerUp.gameObject;
			sweep.dialogueUI = dialogue.gameObject;
			sweep.gril = Prefab(prefabs, "SDGrid");
			sweep.SDJL = Prefab(prefabs, "SDJL");
			sweep.shu1 = Prefab(prefabs, "SDExp");
			sweep.shu2 = Prefab(prefabs, "SDGold");
			sweep.SDZ = Prefab(prefabs, "SDZ");
			SDZManger sdz = sweep.SDZ.AddComponent<SDZManger>();
			sdz.sao = Add<TweenPosition>(sweep.SDZ, "sao");
			sdz.dang = Add<TweenPosition>(sweep.SDZ, "dang");
			sdz.zhong = Add<TweenPosition>(sweep.SDZ, "zhong");
			sdz.d0 = Add<TweenPosition>(sweep.SDZ, "d0");
			sdz.d1 = Add<TweenPosition>(sweep.SDZ, "d1");
			sdz.d2 = Add<TweenPosition>(sweep.SDZ, "d2");
			sweep.clos = Obj(sd, "close");
			Bind(sd, "close", sweep, "Close");
			Bind(sd, "SDY", sweep, "SDY");
			Bind(sd, "SDQ", sweep, "SDQ");
			Add<UIPlaySound>(sd, "SDY");
			Add<UIPlaySound>(sd, "SDQ");
			Obj(levels.gameObject, "TS").SetActive(false);
			levels.weaponUI = weapon.gameObject;
			levels.SD = sd;
			levels.dialogueUI = dialogue.gameObject;
			levels.storeUI = store.gameObject;
			levels.giftPrompt = giftPrompt.gameObject;
			levels.diamondPopup = diamondPopup.gameObject;
			GkManger gk = Add<GkManger>(levels.gameObject, "GK");
			gk.gameObject.AddComponent<GkXin>();
			ButtonClick map = Add<ButtonClick>(gk.gameObject, "QY");
			gk.quan = Obj(gk.gameObject, "quan");
			gk.TS = ts.gameObject;
			gk.giftPrompt = giftPrompt.gameObject;
			gk.diamondPopup = diamondPopup.gameObject;
			gk.suo = Add<TweenScale>(gk.gameObject, "suo").gameObject;
			Obj(gk.gameObject, "Award").SetActive(false);
			Obj(gk.gameObject, "Shard").SetActive(false);
			Obj(gk.gameObject, "diamond").SetActive(false);
			Obj(gk.gameObject, "TSGK").SetActive(false);
			Obj(gk.gameObject, "QY/Bg0").SetActive(false);
			for (int i = 1; i <= 39; i++)
			{
				int n = i <= 35 ? i : i + 25;
				string path = n <= 30 ? "QY/Bg" + ((n - 1) / 6 + 1) + "/" + n : n <= 35 ? "QY/Bg" + (n - 30) + "/" + n : "TSGK/" + n;
				GameObject b = Obj(gk.gameObject, path);
				b.AddComponent<UISprite>().spriteName = n > 60 ? "btn_gk_ts2" : "btn_gk_pt2";
				GkButton button = b.AddComponent<GkButton>();
				button.gkNum = n;
				button.kai = n > 30 && n <= 35;
				Bind(gk.gameObject, path, button, "OnPress");
				gk.invGkBList.Add(button);
			}
			dialogue.GK1 = gk.invGkBList[0];
			dialogue.TS = ts.gameObject;
			dialogue.SDclose = Obj(sd, "SDclose");
			Bind(dialogue.gameObject, "pointer/weapon/award", dialogue, "OnNext");
			Obj(dialogue.gameObject, "pointer/weapon/award").SetActive(false);
			Bind(dialogue.gameObject, "pointer/GK2", dialogue, "OnNext");
			Bind(dialogue.gameObject, "pointer/GK3", dialogue, "OnNext");
			Add<GuideChapter>(gk.gameObject, "Guide");
			map.le = Obj(map.gameObject, "left");
			map.ri = Obj(map.gameObject, "right");
			map.suo = gk.suo;
			map.diamondPopup = diamondPopup.gameObject;
			map.SD = sd;
			map.dialogueUI = dialogue.gameObject;
			map.sd = Add<UIPlaySound>(gk.gameObject, "SD");
			map.start = Add<UIPlaySound>(gk.gameObject, "Start");
			Bind(map.gameObject, "left", map, "Right");
			Bind(map.gameObject, "right", map, "Left");
			Bind(gk.gameObject, "Start", map, "Starkai");
			Bind(gk.gameObject, "SD", map, "SDkai");
			Bind(map.gameObject, "guo", levels, "GUO");

			// Weapons, arsenal, upgrades.
			weapon.strengthenUI = strengthen.gameObject;
			weapon.star1 = Prefab(prefabs, "Star");
			weapon.star1.AddComponent<UISprite>();
			weapon.storeUI = store.gameObject;
			weapon.dialogueUI = dialogue.gameObject;
			weapon.promptUI = prompt;
			weapon.topUpUI = topUp.gameObject;
			weapon.lens = Obj(weapon.gameObject, "lens");
			EquipShow equipShow = Page<EquipShow>(weapon.gameObject, "EquipShow");
			equipShow.dialogueUI = dialogue.gameObject;
			equipShow.topUpUI = topUp.gameObject;
			store.strengthenUI = strengthen.gameObject;
			store.weaponShow = Obj(store.gameObject, "WeaponShow");
			store.weaponShow.SetActive(false);
			store.weaponCard = Prefab(prefabs, "WeaponCard");
			store.weaponCard.AddComponent<WeaponCard>().star = Prefab(prefabs, "WeaponStar");
			store.roleCard = Prefab(prefabs, "RoleCard");
			store.roleCard.AddComponent<RoleCard>();
			store.roleShowUI = roleShow.gameObject;
			store.promptUI = prompt;
			store.dialogueUI = dialogue.gameObject;
			store.topUpUI = topUp.gameObject;
			store.LuckyDrawUI = lucky.gameObject;
			// A card's icon opens the weapon's details (WeaponShow); its compare button opens CompareUI.
			WeaponShow weaponShow = store.weaponShow.AddComponent<WeaponShow>();
			weaponShow.weaponShow = store.weaponShow;
			Bind(store.weaponShow, "Close", weaponShow, "HideUI");
			Add<WeaponRotate>(store.weaponShow, "Weapon/Weapon");
			CompareUI compare = Page<CompareUI>(store.gameObject, "CompareUI");
			compare.promptUI = prompt;
			compare.topUpUI = topUp.gameObject;
			weaponShow.compare = compare.gameObject;
			roleShow.lens = Obj(roleShow.gameObject, "lens");
			// The item shop's cards: each one's name label picks its item.
			string[] goods = { "grenades", "手雷", "medicalkit", "医疗包", "fire", "火力压制", "chip", "强化芯片", "sweep", "扫荡券" };
			for (int i = 0; i < goods.Length; i += 2)
			{
				GoodsCard card = Add<GoodsCard>(store.gameObject, "KnapsackScroll/Scroll View/Grid/" + goods[i]);
				Add<UILabel>(card.gameObject, "name").text = goods[i + 1];
				card.promptUI = prompt;
				card.promptUI2 = prompt2;
			}
			// The two buy prompts: confirm buys addType (TopBar.OnBuyGoods, TopBar.OnBuyPrompt); both buttons close them.
			prompt.AddComponent<BuyPrompt>();
			Bind(prompt, "sure", top, "OnBuyPrompt");
			Bind(prompt2, "sure", top, "OnBuyGoods");
			foreach (GameObject p in new[] { prompt, prompt2 })
			{
				foreach (string b in new[] { "sure", "close" })
				{
					Add<UIButton>(p, b).onClick.Add(new EventDelegate(() => p.SetActive(false)));
				}
			}
			strengthen.promptUI = prompt;
			strengthen.star1 = Prefab(prefabs, "Star1");
			strengthen.star2 = Prefab(prefabs, "Star2");
			strengthen.bar = Prefab(prefabs, "Bar");
			strengthen.effectsUI = Page<EffectsUI>(ui, "EffectsUI").gameObject;
			strengthen.dialogueUI = dialogue.gameObject;
			strengthen.topUpUI = topUp.gameObject;
			strengthen.resetUI = Obj(strengthen.gameObject, "ResetUI");
			strengthen.resetUI.SetActive(false);
			Bind(strengthen.resetUI, "sure", strengthen, "SureReset");
			foreach (string b in new[] { "sure", "close" })
			{
				Add<UIButton>(strengthen.resetUI, b).onClick.Add(new EventDelegate(() => strengthen.resetUI.SetActive(false)));
			}

			// Sign-in: seven-day gifts, the month's calendar with cumulative gifts, week and month cards.
			SevenDayUI seven = Add<SevenDayUI>(signIn.gameObject, "Panel/BG/7day");
			for (int i = 0; i < seven.signIn7.Length; i++)
			{
				seven.signIn7[i] = Add<SignInSevenDay>(seven.gameObject, "Grid/" + (i + 1));
			}
			Add<SignInManger>(signIn.gameObject, "Panel/BG/addup/SignIn").goods = Prefab(prefabs, "SignInGoods");
			Add<AddUpManger>(signIn.gameObject, "Panel/BG/addup/AddUp");
			Add<VipWeekManger>(signIn.gameObject, "Panel/BG/vipWeek");
			Add<VipMonthManger>(signIn.gameObject, "Panel/BG/vipMonth");

			// Welfare: daily sign-in, streak, VIP daily, top-up rebate.
			MrqdManger mrqd = Add<MrqdManger>(welfare.gameObject, "MR");
			LxManger lx = Add<LxManger>(welfare.gameObject, "LX");
			VipQDManger vipQD = Add<VipQDManger>(welfare.gameObject, "VIP");
			FlManger fl = Add<FlManger>(welfare.gameObject, "FL");
			welfare.mrButton = Add<UIButton>(welfare.gameObject, "Tabs/MR");
			welfare.lxButton = Add<UIButton>(welfare.gameObject, "Tabs/LX");
			welfare.vipButton = Add<UIButton>(welfare.gameObject, "Tabs/VIP");
			welfare.flButton = Add<UIButton>(welfare.gameObject, "Tabs/FL");
			welfare.mrInterface = mrqd.gameObject;
			welfare.lxInterface = lx.gameObject;
			welfare.vipInterface = vipQD.gameObject;
			welfare.flInterface = fl.gameObject;
			welfare.vipUI = vip.gameObject;
			mrqd.wt = Prefab(prefabs, "MrqdGoods");
			mrqd.WP = Prefab(prefabs, "MrqdWP");
			mrqd.gri = Add<UIGrid>(mrqd.gameObject, "Scroll View/Grid");
			mrqd.nowQd = Add<UILabel>(mrqd.gameObject, "BG/NowQd");
			mrqd.nowBq = Add<UILabel>(mrqd.gameObject, "BG/NowBq");
			mrqd.TS = ts.gameObject;
			mrqd.topUpUI = topUp.gameObject;
			Bind(mrqd.gameObject, "BG/QD", mrqd, "OnQdClick");
			Bind(mrqd.gameObject, "BG/QD2", mrqd, "OnDbQdClick");
			Bind(mrqd.gameObject, "BG/BQ", mrqd, "OnBQClick");
			foreach (string b in new[] { "Tabs/MR", "Tabs/LX", "Tabs/VIP", "Tabs/FL", "MR/BG/QD", "MR/BG/QD2", "MR/BG/BQ" })
			{
				Add<UISprite>(welfare.gameObject, b);
			}
			lx.gri = Add<UIGrid>(lx.gameObject, "Scroll View/Grid");
			lx.LXWP = Prefab(prefabs, "LXWP");
			lx.TS = ts.gameObject;
			vipQD.gri = Add<UIGrid>(vipQD.gameObject, "Scroll View/Grid");
			vipQD.VipWP = Prefab(prefabs, "VipWP");
			vipQD.TS = ts.gameObject;
			fl.card = Prefab(prefabs, "FLCard");
			fl.topUpUI = topUp.gameObject;
			fl.TS = ts.gameObject;
			vip.EachInfo = Prefab(prefabs, "EachInfo");
			vip.topUpUI = topUp.gameObject;
			Bind(vip.gameObject, "Right/TopUp", vip, "VipTopUp");

			// Tasks, lucky draw, boss, PvP.
			task.rWK = Prefab(prefabs, "RWK");
			task.rWK.AddComponent<RWKManger>().getW = Add<UIButton>(task.rWK, "getW");
			Add<UISprite>(task.rWK, "getW");
			// A goal's done mark shows only once the goal is met.
			Add<UILabel>(task.rWK, "END1").gameObject.SetActive(false);
			Add<UILabel>(task.rWK, "END2").gameObject.SetActive(false);
			task.levels = levels.gameObject;
			task.storeUI = store.gameObject;
			task.dialogueUI = dialogue.gameObject;
			task.TS = ts.gameObject;
			lucky.awardUI = award.gameObject;
			lucky.dialogueUI = dialogue.gameObject;
			root.AddComponent<AwardDate>();
			award.gameObject.AddComponent<AudioSource>();
			award.boxEffects = Obj(award.gameObject, "BoxEffects");
			award.boxEffects.AddComponent<BoxEffects>().boxMaterial = new Material[8];
			boss.topUpUI = topUp.gameObject;
			boss.txSelect = txSelect.gameObject;
			boss.promptUI = prompt;
			boss.storeUI = store.gameObject;
			boss.giftPrompt = giftPrompt.gameObject;
			boss.weaponUI = weapon.gameObject;
			boss.diamondPopup = diamondPopup.gameObject;
			boss.TS = ts.gameObject;
			pk.boxEffects = Obj(pk.gameObject, "BoxEffects");
			pk.boxEffects.AddComponent<BoxEffects>().boxMaterial = new Material[8];
			// PvP crates: the opening effect shows the prize (AwardUI) under it; the crate popup and the tier popup start hidden.
			AwardUI crateAward = Page<AwardUI>(pk.boxEffects, "award");
			crateAward.gameObject.AddComponent<AudioSource>();
			crateAward.boxEffects = pk.boxEffects;
			pk.boxEffects.SetActive(false);
			Page<BoxPopup>(pk.gameObject, "boxpopup");
			Obj(pk.gameObject, "hierarchy").SetActive(false);
			CharacterManger matching = Add<CharacterManger>(pk.gameObject, "Matching");
			matching.personReand = new PersonManger[CharacterManger.persondata.Length];
			matching.personShow = new PersonManger[CharacterManger.persondata.Length];
			for (int i = 0; i < matching.personShow.Length; i++)
			{
				matching.personReand[i] = Add<PersonManger>(matching.gameObject, "Grid/" + i);
				matching.personShow[i] = Add<PersonManger>(matching.gameObject, "GridSure/" + i);
			}
			// Start shows one of the two grids: the rolling one on a first visit, else the chosen opponents.
			Obj(matching.gameObject, "Grid").SetActive(false);
			Obj(matching.gameObject, "GridSure").SetActive(false);

			// The billing and ads callbacks' receiver: rebuilt with each menu scene (not kept over loads).
			GameObject sms = Scenes.Root("SMSsuccess");
			sms.SetActive(false);
			SMSsuccess smsSuccess = sms.AddComponent<SMSsuccess>();
			smsSuccess.TS = ts.gameObject;
			smsSuccess.topUpUI = topUp.gameObject;
			smsSuccess.weaponUI = weapon.gameObject;
			smsSuccess.weaponScroll = Obj(store.gameObject, "WeaponScroll");
			smsSuccess.KnapsackScroll = Obj(store.gameObject, "KnapsackScroll");
			smsSuccess.diamondPopup = diamondPopup.gameObject;
			smsSuccess.FL = fl.gameObject;
			smsSuccess._MainUI = main.gameObject;
			smsSuccess.Paused = Obj(ui, "Paused");
			smsSuccess.Paused.SetActive(false);
			sms.SetActive(true);
			// At launch the phone sends its carrier id to that receiver, before the title shows.
			if (launch)
			{
				Handset.Launch();
			}

			// Paid offers and ads: the shop's buy buttons (UnitySMS with the product ids), the gift prompt's, the gift-pack
			// icon, the CD-key page's opener, and the scripts of the prefabs these pages add (the reward popup saved hidden).
			string[] offers = { "diamondScroll/Scroll View/Grid/", "6", "1", "12", "2", "30", "3", "50", "4", "99", "5", "199", "6", "288", "7",
				"goldScroll/Scroll View/Grid/", "3", "8", "12", "9", "30", "10", "50", "11", "99", "12",
				"giftScroll/Scroll View/Grid/", "1", "15", "6", "190", "10", "160", "20", "170", "30", "180", "120", "210" };
			string grid = null;
			for (int i = 0; i < offers.Length; i++)
			{
				if (offers[i].EndsWith("/"))
				{
					grid = offers[i];
					continue;
				}
				Add<UnitySMS>(topUp.gameObject, "bg/" + grid + offers[i] + "/buy").SMSid = int.Parse(offers[++i]);
			}
			Add<UnitySMS>(giftPrompt.gameObject, "award/btn1/sure").giftPrompt = giftPrompt.gameObject;
			Add<UnitySMS>(giftPrompt.gameObject, "award/btn2/sure").giftPrompt = giftPrompt.gameObject;
			Obj(main.gameObject, "Tubiao").AddComponent<TubiaoManger>();
			Obj(levels.gameObject, "Tubiao").AddComponent<TubiaoManger2>();
			Obj(ui, "MoreApp/Panel/AppBG").SetActive(false);
			fl.gameObject.SetActive(false);
			Bind(welfare.gameObject, "Tabs/FL", welfare, "OnFlClick");
			// The CD-key page is a prefab, made anew at each opening (its close destroys it).
			GameObject cdKey = Prefab(prefabs, "CDKeyUI");
			cdKey.AddComponent<CDKeyManger>();
			Add<UIButton>(main.gameObject, "Btn/CDKey").onClick.Add(new EventDelegate(() => NGUITools.AddChild(ui, cdKey)));
			PrefabScript<ADTSManger>("ADTS");
			GameObject tsPrefab = Resources.Load("TS") as GameObject;
			if (tsPrefab.GetComponents<GetTS>().Length == 0)
			{
				GetTS prefabTS = tsPrefab.AddComponent<GetTS>();
				prefabTS.tx_jb = tsPrefab.transform.Find("tx_jb").gameObject;
				prefabTS.tx_zs = tsPrefab.transform.Find("tx_zs").gameObject;
				tsPrefab.transform.Find("bg/sure").GetComponent<UIButton>().onClick.Add(new EventDelegate(prefabTS, "BtnSure"));
				tsPrefab.SetActive(false);
			}
			PrefabScript<GiftWeaponShow>("GiftWeaponShow");
			string[] packs = { "60", "19", "198", "20", "328", "21" };
			for (int i = 0; i < packs.Length; i += 2)
			{
				PrefabScript<GiftManger>("Gift/" + packs[i]).BuyNumber = int.Parse(packs[i + 1]);
			}
			root.SetActive(true);
		}

		/// <summary> A prefab the scene refers to: blank, answering GetComponent as loaded prefabs do. </summary>
		static GameObject Prefab(GameObject holder, string name)
		{
			GameObject go = Obj(holder, name);
			go.IsPlaceholder = true;
			return go;
		}

		/// <summary> The script a prefab in Resources carries (the loaded blank prefab gets it once). </summary>
		static T PrefabScript<T>(string name) where T : Component
		{
			GameObject prefab = Resources.Load(name) as GameObject;
			T[] have = prefab.GetComponents<T>();
			return have.Length > 0 ? have[0] : prefab.AddComponent<T>();
		}

		/// <summary> The scene's own binding: a UIButton at path whose onClick calls target.method. </summary>
		static void Bind(GameObject parent, string path, MonoBehaviour target, string method)
		{
			Add<UIButton>(parent, path).onClick.Add(new EventDelegate(target, method));
		}
	}
}
