// The battle scenes "map0".."map7" and "mapPVP": their root objects from the game's classes, with the
// inspector links that the unwritten scenes would hold. The roots are built inactive and shown at the
// end, so every link is set before any Awake runs. The tree assets are missing: WaveTrees builds them as
// they would hold them.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PathologicalGames;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
	public static class BattleScene
	{
		public static void Build(string scene)
		{
			foreach (string pool in new string[] { "Objects", "Avatars", "Particles" })
			{
				if (PoolManager.Pools.ContainsKey(pool))
				{
					PoolManager.Pools.Remove(PoolManager.Pools[pool]);
				}
				PoolManager.Pools.Create(pool);
			}
			WaveTrees.Globals();
			GameObject prefabs = Scenes.Root("Prefabs");
			prefabs.SetActive(false);

			// The battle singleton: cameras, the music source, the player's spawn point; it makes the player.
			GameObject system = Scenes.Root("System");
			system.SetActive(false);
			GameSystem game = system.AddComponent<GameSystem>();
			system.AddComponent<EasyTouchManager>();
			Add<AudioSource>(system, "AudioEnv");
			game.TPCamera = Add<GameCamera>(system, "TPCamera");
			GameObject camBase = Obj(game.TPCamera.gameObject, "Main Camera");
			camBase.tag = "MainCamera";
			game.TPCamera.CameraBase = camBase.AddComponent<Camera>();
			camBase.AddComponent<vp_FPCamera2>();
			camBase.AddComponent<AudioListener>();
			game.TPCamera.Target = Obj(game.TPCamera.gameObject, "Target");
			game.PlayerSpawnPoint = Obj(system, "PlayerSpawnPoint").transform;
			game.WarningHalo = Obj(system, "WarningHalo");
			game.WarningHalo.SetActive(false);
			BuffParticles buff = system.AddComponent<BuffParticles>();
			buff.RecoverHPParticle = Obj(prefabs, "RecoverHP");
			buff.WarningHaloPaticle = Add<AudioSource>(prefabs, "WarningHaloParticle").gameObject;

			// The wave director with its spawn points (each with idle cover spots) and the player's covers.
			GameObject waves = Scenes.Root("WaveManager");
			waves.SetActive(false);
			WaveManager wave = waves.AddComponent<WaveManager>();
			BehaviorTree tree = waves.AddComponent<BehaviorTree>();
			game.currentWave = wave;
			wave.MaxCubPos = Obj(waves, "MaxCubPos");
			wave.MinCubPos = Obj(waves, "MinCubPos");
			for (int i = 0; i < 3; i++)
			{
				GameObject cub = Obj(waves, "Team1Cubs/" + i);
				cub.transform.position = new Vector3(i * 2f - 2f, 0f, 0f);
				cub.AddComponent<CubeController>().cubeType = CubeController.CUBE_TYPE.Cover;
				wave.Team1Cubs.Add(cub);
				wave.PlayerSpawnPointsNear.Add(cub.transform);
			}
			wave.EnemySpawnPointsCloser = SpawnPoints(waves, "Closer", 3, 10f);
			wave.EnemySpawnPointsNear = SpawnPoints(waves, "Near", 3, 20f);
			wave.EnemySpawnPointsFar = SpawnPoints(waves, "Far", 3, 35f);
			wave.EnemySpawnPointsOther = SpawnPoints(waves, "Other", 2, 25f);
			wave.EnemySpawnPointsPlane = SpawnPoints(waves, "Plane", 1, 40f);

			// The enemies of the first wave: a troop truck, then riflemen at the close and near points and a medic.
			GameObject soldier = Enemy(prefabs, "Soldier", 1, AvatarController.PositionType.Closed);
			GameObject soldierNear = Enemy(prefabs, "SoldierNear", 1, AvatarController.PositionType.Near);
			GameObject medic = Enemy(prefabs, "Medic", 3, AvatarController.PositionType.Closed);
			GameObject truck = Enemy(prefabs, "Truck", 16, AvatarController.PositionType.Other);
			TruckController2 truckCtrl = truck.AddComponent<TruckController2>();
			truckCtrl.Truck = Obj(truck, "Truck");
			truckCtrl.SpawnEnemie = soldier;
			truckCtrl.SpawnPoint = Obj(truck, "SpawnPoint").transform;
			truckCtrl.SpawnPoint.gameObject.SetActive(false);
			Declare(truck.GetComponent<BehaviorTree>(), new SharedGameObject(), "Truck");
			WaveTrees.Truck(truck.GetComponent<BehaviorTree>());
			// The truck's weak point (its fuel tank), a particle sized by the player's weapon.
			Add<ParticleSystem>(truck, "Truck/Weakness").gameObject.AddComponent<WeaknessManger>();
			// The scan missions' result panel (MainUI loads the prefab "scanning") carries its manager.
			GameObject scan = Resources.Load<GameObject>("scanning");
			if (scan.GetComponents<ScanningManger>().Length == 0)
			{
				scan.AddComponent<ScanningManger>();
			}

			// The wave tree's variables, as its asset declares them, and its spawn task.
			tree.SetVariable("SpawnPointsFar", new SharedTransformList());
			tree.SetVariable("SpawnPointsNear", new SharedTransformList());
			tree.SetVariable("SpawnPointsClose", new SharedTransformList());
			tree.SetVariable("SpawnPointsOther", new SharedTransformList());
			tree.SetVariable("SpawnPointsPlane", new SharedTransformList());
			tree.SetVariable("SpawnPointsBoss", new SharedTransformList { Value = new List<Transform>() });
			// The PvP match's wave: four fighters on the player's side and five rivals (PvPWave below).
			List<GameObject> first = scene == "mapPVP" ? PvPFighters(prefabs, tree) : new List<GameObject> { truck, soldier, soldierNear, medic };
			// The hunt waves (scan missions) hide their leader among six riflemen.
			bool hunt = scene != "mapPVP" && GameConst.showWaveIndex == 6 && (GameConst.showMapIndex == 1 || GameConst.showMapIndex == 3);
			if (hunt)
			{
				first = new List<GameObject> { soldier, soldierNear, soldier, soldierNear, soldier, soldierNear };
			}
			// The boss fights (BossUI sets SaveLoad.isBoss) meet the boss MainUI tracks: map2 wave 3 the shield king (302),
			// map3 wave 4 the destroyer (301), map5 wave 6 the flame demon (304), map2 wave 7 two shield kings.
			Task bossWave = null;
			if (scene != "mapPVP" && SaveLoad.isBoss)
			{
				int w = GameConst.showWaveIndex;
				GameObject boss = Boss(prefabs, w == 4 ? 301 : w == 6 ? 304 : 302);
				// The tree spawns them once the HUD is up (MainUI's CreatEnemy names the boss bar).
				bossWave = new BossWave { Bosses = w == 7 ? new List<GameObject> { boss, boss } : new List<GameObject> { boss } };
				first = new List<GameObject>();
			}
			// The demolition waves (map2 wave 6, map4 wave 3, MainUI's bomb countdown) bring an engineer with his drone;
			// the tank level (map5 wave 5, goal "destroy the tank") brings the tank (101) whose cannon turns to the player.
			int map = GameConst.showMapIndex, waveNo = GameConst.showWaveIndex;
			if (scene != "mapPVP" && !SaveLoad.isBoss && ((map == 2 && waveNo == 6) || (map == 4 && waveNo == 3)))
			{
				first = new List<GameObject> { Engineer(prefabs), soldier, soldierNear, soldier };
			}
			if (scene != "mapPVP" && !SaveLoad.isBoss && map == 5 && waveNo == 5)
			{
				first = new List<GameObject> { Tank(prefabs, game), soldier, soldierNear, soldier };
			}
			tree.SetVariable("EnemiesPrefab", new SharedGameObjectList { Value = first });
			tree.SetVariable("EnemyPrefab", new SharedGameObject());
			tree.SetVariable("StoreCurrentEnemy", new SharedGameObject());
			tree.SetVariable("SpawnPoolName", new SharedString { Value = "Avatars" });
			tree.SetVariable("WaveGM", new SharedGameObject { Value = waves });
			if (scene == "mapPVP")
			{
				tree.AddTask(new SpawnEnemyAction());
			}
			else
			{
				WaveTrees.Waves(tree, bossWave, soldier, soldierNear);
			}
			// The scene's event object: an explosive barrel with a cover spot beside it, spawned by the wave tree (not in the
			// hunts, whose leader is the player's to find and kill).
			GameObject barrel = Obj(prefabs, "Barrel");
			Declare(barrel.AddComponent<BehaviorTree>(), new SharedBool { Value = true }, "IsBombIdle");
			WaveTrees.Barrel(barrel.GetComponent<BehaviorTree>());
			barrel.AddComponent<AvatarProperties>();
			ExplosionObj blast = barrel.AddComponent<ExplosionObj>();
			blast.DamageRange = 5f;
			blast.AffectRangeLayer = new LayerMask { value = ~0 };
			blast.DamageInformation = new DamageConfig { Damage = 1000, Power = 1 };
			// It stands beside the cover spot of the first near spawn point's rifleman.
			barrel.AddComponent<EventBomb>().IdlePoints = new List<CubeController> { wave.EnemySpawnPointsNear[0].GetComponent<SpawnPointCtrl>().IdlePoints[0].GetComponent<CubeController>() };
			Transform barrelPoint = Obj(waves, "SpawnPoints/EventObj/0").transform;
			barrelPoint.position = new Vector3(-2f, 0f, 20f);
			tree.SetVariable("SpawnPointsEventObj", new SharedTransformList { Value = new List<Transform> { barrelPoint } });
			tree.SetVariable("EventObjs", new SharedGameObjectList { Value = scene == "mapPVP" || hunt ? new List<GameObject>() : new List<GameObject> { barrel } });
			tree.AddTask(new SpawnEventObjAction());

			// The battle UI: UIControl on the root, the HUD (MainUI) and the pages, hidden until opened.
			GameObject root = Scenes.Root("UI Root");
			root.SetActive(false);
			root.AddComponent<UIRoot>();
			// The UI stands apart from the battlefield, so the sight's ray meets no widget's collider.
			root.transform.position = new Vector3(0f, -1000f, 0f);
			Add<UICamera>(root, "Camera").gameObject.AddComponent<Camera>();
			UIControl control = root.AddComponent<UIControl>();
			MainUI main = Add<MainUI>(root, "MainUI");
			control.mainUI = main;
			main.gameObject.AddComponent<AudioSource>();
			Hud(main, prefabs);
			Add<UILabel>(root, "Textintroduce");
			Page<TryOutManger>(root, "TyrOut");
			control.OptionsUI = Page<OptionsUI>(root, "OptionsUI").gameObject;
			GameObject topUp = Page<TopUpUI>(root, "TopUpUI").gameObject;
			control.ResurgenceUI = Page<ResurgenceManger>(root, "ResurgenceUI").gameObject;
			// The not-enough-diamonds prompt that OnShopShow opens; the revive countdown waits on it (ResurgenceManger.ShowUP).
			control.ShopUI = Page<DiamondManger>(root, "Diamond").gameObject;
			control.PvPResurgenceUI = Page<PvPResurgenManger>(root, "PvPResurgenceUI").gameObject;
			control.TurnoverUI = Page<TurnoverManger>(root, "TurnoverUI").gameObject;
			control.SuccessUI = SuccessPage(Page<SuccessUI>(root, "SuccessUI"));
			control.FailedUI = Page<FailedUI>(root, "FailedUI").gameObject;
			control.PvPEndUI = Page<PvPEndUiManger>(root, "PvPEndUI").gameObject;
			Page<GetTS>(root, "TS"); // not SMSsuccess.TS: its purchase and ad callbacks take their battle branches when TS is unset
			GameObject dialogue = Obj(prefabs, "DialguaUI");
			dialogue.AddComponent<DialguaManger>();
			dialogue.AddComponent<BoxCollider>();
			control.DialguaUI = dialogue;

			// The enemy introduction camera (ITDCManger), shown by MainUI over the battle camera.
			GameObject itdc = Obj(system, "ITDCCamera");
			itdc.SetActive(false);
			main.itdc = itdc.AddComponent<Camera>();
			ITDCManger intro = itdc.AddComponent<ITDCManger>();
			intro.maincam = game.TPCamera.transform;
			intro.maincam2 = game.TPCamera.transform;

			// The billing and ads callbacks' receiver of this scene.
			GameObject sms = Scenes.Root("SMSsuccess");
			sms.SetActive(false);
			SMSsuccess smsSuccess = sms.AddComponent<SMSsuccess>();
			smsSuccess.topUpUI = topUp;
			smsSuccess.diamondPopup = control.ShopUI;
			smsSuccess._MainUI = main.gameObject;
			smsSuccess.Paused = control.OptionsUI;

			sms.SetActive(true);
			system.SetActive(true);
			waves.SetActive(true);
			root.SetActive(true);
		}

		/// <summary> The HUD's pieces that MainUI finds, shown or hidden as the scene holds them, and its sound arrays. </summary>
		static void Hud(MainUI main, GameObject prefabs)
		{
			GameObject hud = main.gameObject;
			main.GuideSound = new AudioClip[54];
			// The guide's voice lines are art: blank placeholders of three seconds, as long as a line would last.
			for (int i = 0; i < main.GuideSound.Length; i++)
				main.GuideSound[i] = AudioClip.Create("Guide" + i, 3 * 44100, 1, 44100, false);
			main.SuccessSound = new AudioClip[4];
			main.CountDownSound = new AudioClip[10];
			main.moveAudio = new AudioClip[2];
			main.pointAt = Obj(prefabs, "PointAt");
			Add<UIPanel>(hud, "TopLeft/Scroll View").gameObject.AddComponent<UIScrollView>();
			Add<UILabel>(hud, "TopLeft/BloodBarInfo/BloodLabel");
			Add<UILabel>(hud, "TopLeft/BloodBarInfo/LevelLabel");
			Add<UIButton>(hud, "TopLeft/Pause");
			Add<UIButton>(hud, "TopRight/SwapContainer");
			Add<UISprite>(hud, "TopRight/SwapContainer/BtnChange");
			Add<UISprite>(hud, "TopRight/SwapContainer/BtnChange/WeaponIcon");
			Add<UILabel>(hud, "TopRight/SwapContainer/BtnChange/BulletLabel");
			Add<UISprite>(hud, "TopRight/SwapContainer/BtnChange2");
			Add<UISprite>(hud, "TopRight/SwapContainer/BtnChange2/WeaponIcon");
			Add<UIButton>(hud, "MoveLeft");
			Add<UIButton>(hud, "MoveRight");
			Add<UIButton>(hud, "BottomRight/BtnCover");
			Add<UISprite>(hud, "BottomRight/BtnCover");
			Add<UIButton>(hud, "BottomRight/Reload");
			Add<UIEventTrigger>(hud, "BottomRight/Attack");
			foreach (string item in new string[] { "shoulei/ShouLeiLabel", "xuebao/XueBaoLabel", "kongxi/KongXiLabel" })
			{
				Add<UIButton>(hud, "BottomLeft/" + item.Split('/')[0]);
				Add<UILabel>(hud, "BottomLeft/" + item);
			}
			Add<UILabel>(hud, "time/TimerLabel").gameObject.AddComponent<TweenScale>().enabled = false;
			Add<UIButton>(hud, "PvPTime");
			Add<UILabel>(hud, "PvPTime/TimeLabel").gameObject.AddComponent<TweenScale>().enabled = false;
			Add<UILabel>(hud, "PvPTime/MyNumber");
			Add<UILabel>(hud, "PvPTime/EnemyNumber");
			HurtDirUI hurt = Add<HurtDirUI>(hud, "HurtDirUI");
			hurt.dirs = new List<Transform>();
			for (int i = 0; i < 8; i++)
			{
				GameObject dir = Obj(hurt.gameObject, "Dir" + i);
				dir.AddComponent<UISprite>();
				dir.SetActive(false);
				hurt.dirs.Add(dir.transform);
			}
			// The kill streak counter; its tree sends DoubleHitShow / DoubleHitHide.
			Add<UILabel>(hud, "DoubleHitUI/Label");
			WaveTrees.DoubleHit(Add<BehaviorTree>(hud, "DoubleHitUI"));
			Add<DoubleHitUI>(hud, "DoubleHitUI").HitCountSound = new AudioClip[6];
			Add<CrossHairUI>(hud, "CrossHairUI");
			foreach (string part in new string[] { "up", "down", "left", "right", "leftUp", "rightUp", "leftDown", "rightDown" })
			{
				Add<UISprite>(hud, "CrossHairUI/" + part);
			}
			ScopeCrossUI scope = Add<ScopeCrossUI>(hud, "ScopeCrossUI");
			scope.ScopeCross1 = Add<UISprite>(scope.gameObject, "ScopeCross1");
			scope.ScopeCross2 = Add<UISprite>(scope.gameObject, "ScopeCross2");
			scope.gameObject.SetActive(false);
			Add<WarningUI>(hud, "WarningUI").gameObject.AddComponent<UISprite>().alpha = 0f;
			Add<UISprite>(hud, "Guide/Sprite");
			Add<UILabel>(hud, "Guide/Sprite/Text");
			Add<UILabel>(hud, "Guide/Text2");
			Add<UIButton>(hud, "Guide/Container/Panel/Bg");
			Add<UISprite>(hud, "Guide/Click");
			Add<UISprite>(hud, "Guide/Finger");
			Add<UISlider>(hud, "BossBar/Sprite");
			Add<UILabel>(hud, "BossBar/Sprite/Label");
			Add<UISlider>(hud, "CountDown");
			Add<UISlider>(hud, "ExplosiveT");
			Add<UISlider>(hud, "SpringTime");
			Add<UILabel>(hud, "SpringTime/Sprite/Label");
			foreach (string hidden in new string[] { "time", "PvPTime", "Guide/Sprite", "Guide/Text2", "Guide/Container", "Guide/Click", "Guide/Finger", "BossBar/Sprite", "CountDown", "ExplosiveT", "SpringTime", "Human/Left", "Human/Right", "Billing", "Toolmark", "Toolmark/LR", "Tool", "Tool2", "WeakUI", "Xian/Right", "Xian/Left", "Xian/Up", "Xian/Down" })
			{
				Obj(hud, hidden).SetActive(false);
			}
			// The in-battle item offer that MainUI.OnBilling opens: its labels and buttons are the page's own children.
			Obj(hud, "Billing").AddComponent<BillingManger>();
		}

		/// <summary> Spawn points of a kind, in a row at a distance, each with an idle cover spot. </summary>
		static List<Transform> SpawnPoints(GameObject waves, string kind, int count, float distance)
		{
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < count; i++)
			{
				GameObject point = Obj(waves, "SpawnPoints/" + kind + "/" + i);
				point.transform.position = new Vector3(i * 4f - 4f, 0f, distance);
				GameObject idle = Obj(point, "IdlePoints/0");
				idle.transform.position = point.transform.position + new Vector3(0f, 0f, -3f);
				idle.AddComponent<CubeController>().cubeType = CubeController.CUBE_TYPE.Cover;
				point.AddComponent<SpawnPointCtrl>().IdlePoints.Add(idle);
				list.Add(point.transform);
			}
			return list;
		}

		/// <summary>
		/// An enemy prefab: its controller, properties with two weapon slots (models of WeaponObj), damage,
		/// and its tree with the variables its code sets and the weapon task; a soldier's tree fights (SoldierTrees).
		/// </summary>
		static GameObject Enemy(GameObject prefabs, string name, int type, AvatarController.PositionType position)
		{
			GameObject go = Obj(prefabs, name);
			go.tag = "Enemy";
			go.AddComponent<Animator>();
			go.AddComponent<NavMeshAgent>();
			AvatarProperties props = go.AddComponent<AvatarProperties>();
			props.IsEnemy = true;
			props.weapons = new WeaponConfig[2];
			AvatarWeapons weapons = go.AddComponent<AvatarWeapons>();
			for (int i = 0; i < 2; i++)
			{
				WeaponObj model = Add<WeaponObj>(go, "Weapon" + i);
				model.BulletType = i == 0 ? BulletType.Type.M4A1 : BulletType.Type.Grenade;
				model.FireType = i == 0 ? FireType.Type.Raycast : FireType.Type.Trajectory;
				model.BulletPrefab = Add<SimpleBullet>(prefabs, "EnemyBullet").gameObject;
				model.MuzzleFlashPosition = Obj(go, "Weapon" + i + "/Muzzle").transform;
				// The thrown grenade: it lands (explodes) after the 1.5 s lob the throwers aim for.
				PhysicsFireObject shell = Add<PhysicsFireObject>(prefabs, "EnemyGrenade");
				shell.AutoExplode = true;
				shell.LifeCycle = 1.5f;
				shell.AffectRangeLayer = new LayerMask { value = 1 << GameLayerMask.LocalPlayer };
				Add<Rigidbody>(prefabs, "EnemyGrenade");
				Add<BoxCollider>(prefabs, "EnemyGrenade");
				model.PhysicsFireObject = shell.gameObject;
				model.PhysicsFireObjectPosition = Obj(go, "Weapon" + i + "/ShellPos").transform;
				props.weapons[i] = new WeaponConfig { weaponObj = model, HasWeapon = true };
			}
			Obj(go, AvatarProperties.AVATAR_HEAD_PATH);
			BehaviorTree tree = go.AddComponent<BehaviorTree>();
			foreach (string v in new string[] { "IsPause", "IsFirst", "AIStart", "IsDead", "IsFromSpawn", "IsBombIdle" })
			{
				Declare(tree, new SharedBool(), v);
			}
			foreach (string v in new string[] { "WeaponId", "Damage", "Damage2", "ThrowOdds" })
			{
				Declare(tree, new SharedInt(), v);
			}
			Declare(tree, new SharedFloat(), "Coefficient");
			foreach (string v in new string[] { "CubPosGM", "OldCubPosGM", "SelfGameObject", "LookAtGameObject", "GrenadeGM", "WaveGM", "UAVGameObject" })
			{
				Declare(tree, new SharedGameObject(), v);
			}
			Declare(tree, new SharedVector3(), "CubPos");
			Declare(tree, new SharedGameObjectList(), "Cubes");
			WaveTrees.Listed(tree);
			tree.AddTask(new WeaponCtrl_Enemy());
			if (type < 10)
			{
				SoldierTrees.Soldier(tree, type == 3);
			}
			EnemyController ctrl = go.AddComponent<EnemyController>();
			ctrl.enemyType = type;
			ctrl.positionType = position;
			ctrl.Weapons = weapons;
			// Damage: body and head hit zones, no drops, a ragdoll left where it dies.
			DamageController damage = go.AddComponent<DamageController>();
			damage.DeathSpawnObjects = new GameObject[0];
			damage.DeadWithItems = new List<DamageController>();
			damage.UseRagdoll = true;
			damage.RagDoll = Add<RagDollController>(prefabs, "RagDoll").gameObject;
			Add<Rigidbody>(prefabs, "RagDoll/Bip001 Spine1");
			Add<Rigidbody>(prefabs, "RagDoll/Body");
			HitZones(go, damage);
			return go;
		}

		/// <summary> The hit zones where the model's body and head are: the trunk to 1.6 m, the head above it. </summary>
		static void HitZones(GameObject go, DamageController damage)
		{
			BoxCollider body = Add<BoxCollider>(go, "Body");
			body.center = new Vector3(0f, 0.9f, 0f);
			body.size = new Vector3(0.6f, 1.4f, 0.4f);
			body.gameObject.AddComponent<Hit_Body>().damageCtrl = damage;
			BoxCollider head = Add<BoxCollider>(go, AvatarProperties.AVATAR_HEAD_PATH);
			head.transform.position = new Vector3(0f, 1.75f, 0f);
			head.size = new Vector3(0.3f, 0.3f, 0.3f);
			head.gameObject.AddComponent<Hit_Head>().damageCtrl = damage;
		}

		/// <summary>
		/// The PvP fighters (FriendController): Friend-tagged ones at the close points, Enemy-tagged rivals at the far
		/// ones, with weapon models for every PKAIData weapon, hit zones, and a tree that fights the other side (SoldierTrees).
		/// The wave spawns 4 + 5 of them, and its PvPWave task joins each to its persondata slot.
		/// </summary>
		static List<GameObject> PvPFighters(GameObject prefabs, BehaviorTree wave)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (string side in new string[] { GameTagMask.Friend, GameTagMask.Enemy })
			{
				bool friend = side == GameTagMask.Friend;
				GameObject go = Obj(prefabs, "PvP" + side);
				go.tag = side;
				go.AddComponent<Animator>();
				go.AddComponent<NavMeshAgent>();
				go.AddComponent<AvatarProperties>().IsEnemy = !friend;
				AvatarWeapons weapons = go.AddComponent<AvatarWeapons>();
				weapons.RiflePrefab = new List<GameObject>();
				weapons.SniperPrefab = new List<GameObject>();
				for (int i = 0; i < 8; i++)
				{
					weapons.RiflePrefab.Add(Add<WeaponObj>(prefabs, "PvPWeapons/Rifle" + i).gameObject);
					weapons.SniperPrefab.Add(Add<WeaponObj>(prefabs, "PvPWeapons/Sniper" + i).gameObject);
					// The guns shoot the enemies' tracer.
					foreach (string kind in new string[] { "Rifle", "Sniper" })
					{
						WeaponObj gun = Add<WeaponObj>(prefabs, "PvPWeapons/" + kind + i);
						gun.FireType = FireType.Type.Raycast;
						gun.BulletPrefab = Add<SimpleBullet>(prefabs, "EnemyBullet").gameObject;
					}
				}
				weapons.GrenadePrefab = new List<GameObject> { Add<WeaponObj>(prefabs, "PvPWeapons/Grenade").gameObject };
				Obj(go, AvatarProperties.AVATAR_HEAD_PATH);
				BehaviorTree tree = go.AddComponent<BehaviorTree>();
				foreach (string v in new string[] { "IsFirst", "AIStart", "IsDead", "IsNoTarget" })
				{
					Declare(tree, new SharedBool(), v);
				}
				foreach (string v in new string[] { "CubPosGM", "OldCubPosGM", "SelfGameObject", "GrenadeGM", "LookAtGameObject" })
				{
					Declare(tree, new SharedGameObject(), v);
				}
				Declare(tree, new SharedInt(), "WeaponId");
				Declare(tree, new SharedGameObjectList(), "Cubes");
				tree.AddTask(new WeaponCtrl_Enemy());
				SoldierTrees.Fighter(tree, friend);
				FriendController ctrl = go.AddComponent<FriendController>();
				ctrl.Weapons = weapons;
				ctrl.positionType = friend ? AvatarController.PositionType.Closed : AvatarController.PositionType.Far;
				DamageController damage = go.AddComponent<DamageController>();
				damage.DeathSpawnObjects = new GameObject[0];
				damage.DeadWithItems = new List<DamageController>();
				HitZones(go, damage);
				for (int i = friend ? 1 : 5; i <= (friend ? 4 : 9); i++)
				{
					list.Add(go);
				}
			}
			Declare(wave, new SharedBool(), "CannotSpawnNew");
			wave.AddTask(new PvPWave());
			return list;
		}

		/// <summary>
		/// The PvP wave tree's steps around its spawn task (the asset is missing): each fighter it spawns takes the next
		/// slot of CharacterManger.persondata (ResetByID: 1-4 the player's side, 5-9 the rivals) and joins its side's
		/// global list; the fighters whose revive boxes call back ("ReviveMe") are given to the spawn task one by one, to
		/// move to a spawn point and revive (CannotSpawnNew).
		/// </summary>
		class PvPWave : BehaviorDesigner.Runtime.Tasks.Action
		{
			public SharedGameObject sStoreCurrentEnemy;
			public SharedGameObject sEnemyPrefab;
			public SharedBool sCannotSpawnNew;
			int id;
			readonly List<GameObject> dead = new List<GameObject>();

			public override void OnAwake()
			{
				Owner.RegisterEvent<object, object, object>("ReviveMe", (target, flag, index) => dead.Add((GameObject)target));
			}

			public override TaskStatus OnUpdate()
			{
				GameObject fighter = sStoreCurrentEnemy.Value;
				sStoreCurrentEnemy.Value = null;
				if (fighter != null && sCannotSpawnNew.Value)
				{
					sCannotSpawnNew.Value = false;
					sEnemyPrefab.Value = null;
				}
				else if (fighter != null)
				{
					fighter.GetComponent<FriendController>().ResetByID(++id);
					((List<GameObject>)GlobalVariables.Instance.GetVariable(id <= 4 ? "AllFriends" : "AllEnemies").GetValue()).Add(fighter);
				}
				if (sEnemyPrefab.Value == null && dead.Count > 0)
				{
					sEnemyPrefab.Value = dead[0];
					sCannotSpawnNew.Value = true;
					dead.RemoveAt(0);
				}
				return fighter != null ? TaskStatus.Success : TaskStatus.Failure;
			}
		}

		/// <summary>
		/// The victory page's inspector links: the big stars, the goal rows (star and label), the level label with its
		/// exp bar and level-up mark, the award panels (gold and exp labels; the drop's icon and name), the chest (weap).
		/// </summary>
		static GameObject SuccessPage(SuccessUI page)
		{
			GameObject go = page.gameObject;
			page.StartsBig = new GameObject[3];
			page.StarsTarget = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				page.StartsBig[i] = Obj(go, "Stars/" + i);
				page.StarsTarget[i] = Obj(go, "Goals/" + i + "/Xing");
				Add<UILabel>(go, "Goals/" + i + "/Label");
			}
			page.LBLevel = Add<UILabel>(go, "Level");
			Add<UISlider>(go, "Level/BarBg");
			page.UP = Obj(go, "Level/UP");
			page.UP.SetActive(false);
			page.AdvAwards = new GameObject[] { Obj(go, "Awards/0"), Obj(go, "Awards/1") };
			page.LabelsAdvAward2 = new UILabel[] { Add<UILabel>(go, "Awards/0/Gold"), Add<UILabel>(go, "Awards/0/Exp") };
			page.AdvAward1 = new UISprite[] { Add<UISprite>(go, "Awards/1/Item/Icon") };
			Add<UILabel>(go, "Awards/1/Item/Name");
			page.AdvAward2 = new UISprite[0];
			page.LabelsTarget = new UILabel[0];
			foreach (string button in new string[] { "Reset", "BackToLogin", "FenXiang" })
			{
				Add<UIButton>(go, button).gameObject.AddComponent<UISprite>();
			}
			Add<UILabel>(go, "FenXiang/Label");
			Add<WeapTXManger>(go, "weap").gameObject.SetActive(false);
			go.AddComponent<SuccessAnimation>();
			return go;
		}

		/// <summary> The victory page's animation (the clip is missing): its events light the stars earned, then start the exp bar. </summary>
		class SuccessAnimation : MonoBehaviour
		{
			void Start()
			{
				Invoke("Play", 1f);
			}

			void Play()
			{
				SuccessUI page = GetComponent<SuccessUI>();
				foreach (GameObject star in page.StartsBig)
				{
					if (star.activeSelf)
					{
						page.OnXingSound();
					}
				}
				page.ExpShow();
			}
		}

		/// <summary> A boss: its sounds (BossSoundManger: shout, start, death, skills) and its tree's skill branch. </summary>
		static GameObject Boss(GameObject prefabs, int type)
		{
			GameObject go = Enemy(prefabs, "Boss" + type, type, AvatarController.PositionType.Far);
			go.AddComponent<BossSoundManger>().bossSound = new AudioClip[8];
			Declare(go.GetComponent<BehaviorTree>(), new SharedBool(), "CanEscape");
			WaveTrees.Boss(go.GetComponent<BehaviorTree>());
			return go;
		}

		/// <summary> The boss wave's first step: the bosses join the spawn list once the HUD is up. </summary>
		class BossWave : BehaviorDesigner.Runtime.Tasks.Action
		{
			public List<GameObject> Bosses;
			public SharedGameObjectList sEnemiesPrefab;

			public override TaskStatus OnUpdate()
			{
				if (Bosses == null || !MainUI._instance || !MainUI._instance.isInit)
				{
					return TaskStatus.Running;
				}
				sEnemiesPrefab.Value.AddRange(Bosses);
				Bosses = null;
				return TaskStatus.Success;
			}
		}

		/// <summary>
		/// The engineer (type 6): he beeps while he plants (EngineerSoundManger) and carries his drone (UAV, EnemyInfo row 7),
		/// which his tree launches once (LaunchUAV). The drone's tree (enabled by UAVController) fires its gun at the player's head.
		/// </summary>
		static GameObject Engineer(GameObject prefabs)
		{
			GameObject go = Enemy(prefabs, "Engineer", 6, AvatarController.PositionType.Near);
			go.AddComponent<EngineerSoundManger>();
			GameObject uav = Obj(prefabs, "UAV");
			uav.tag = "Enemy";
			BehaviorTree tree = uav.AddComponent<BehaviorTree>();
			tree.enabled = false;
			foreach (string v in new string[] { "UAV", "UAV_WING", "vpShooter", "LookAtTarget" })
			{
				Declare(tree, new SharedGameObject(), v);
			}
			Declare(tree, new SharedInt(), "Damage");
			Declare(tree, new SharedBool(), "IsDead");
			tree.AddTask(new UAVAttack());
			tree.AddTask(new vp_ShooterAction { sTargetGameObject = new SharedGameObject { Name = "vpShooter" }, sShootPoint = new SharedVector3 { Name = "ShootPoint" } });
			uav.AddComponent<AvatarProperties>().IsEnemy = true;
			UAVController ctrl = uav.AddComponent<UAVController>();
			ctrl.UAV = Obj(uav, "UAV");
			ctrl.UAV_WING = Obj(uav, "UAV/Wing");
			Add<vp_Shooter>(uav, "UAV/Shooter");
			DamageController damage = uav.AddComponent<DamageController>();
			damage.DeathSpawnObjects = new GameObject[0];
			damage.DeadWithItems = new List<DamageController>();
			damage.DeadImmediately = true;
			Add<BoxCollider>(uav, "UAV/Body").gameObject.AddComponent<Hit_Body>().damageCtrl = damage;
			go.GetComponent<EnemyController>().UAV = uav;
			go.GetComponent<BehaviorTree>().AddTask(new LaunchUAV());
			return go;
		}

		/// <summary> The engineer's tree launches his drone once, above him, and sets its strength by the level (SetData). </summary>
		class LaunchUAV : BehaviorDesigner.Runtime.Tasks.Action
		{
			public SharedGameObject sUAVGameObject;
			public SharedFloat sCoefficient;
			bool launched;

			public override TaskStatus OnUpdate()
			{
				if (launched || sUAVGameObject.Value == null)
				{
					return TaskStatus.Failure;
				}
				launched = true;
				GameObject uav = (GameObject)Object.Instantiate(sUAVGameObject.Value, Owner.transform.position + Vector3.up * 3f, Owner.transform.rotation);
				uav.SendMessage("CreateFrom", Owner.gameObject);
				uav.SendMessage("SetData", sCoefficient.Value);
				return TaskStatus.Success;
			}
		}

		/// <summary> The drone's tree aims at its target (the player's head) while it flies. </summary>
		class UAVAttack : BehaviorDesigner.Runtime.Tasks.Action
		{
			public SharedGameObject sLookAtTarget;
			public SharedVector3 sShootPoint = new SharedVector3 { Name = "ShootPoint" };

			public override TaskStatus OnUpdate()
			{
				sShootPoint.Value = sLookAtTarget.Value.transform.position;
				return TaskStatus.Success;
			}
		}

		/// <summary> The tank (101, the "destroy the tank" goal) with its cannon, which turns to the player and rides its mount (CannonUpdate). </summary>
		static GameObject Tank(GameObject prefabs, GameSystem game)
		{
			GameObject go = Enemy(prefabs, "Tank", 101, AvatarController.PositionType.Other);
			CannonUpdate cannon = Add<CannonUpdate>(go, "Cannon");
			cannon.Cannon = Obj(go, "Cannon/Barrel").transform;
			cannon.Target = Obj(go, "Cannon/Target").transform;
			cannon.WhereCannonPut = Obj(go, "CannonMount").transform;
			cannon.WhereCannonPut.localPosition = new Vector3(0f, 2f, 0f);
			cannon.Pa = Obj(go, "Cannon/Barrel/Pa").transform;
			cannon.Player = game.PlayerSpawnPoint;
			return go;
		}

		static void Declare(BehaviorTree tree, SharedVariable v, string name)
		{
			tree.SetVariable(name, v);
		}
	}
}
