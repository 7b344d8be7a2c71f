// B3 enemies, B4 damage, B5 vehicles and scene events, B15 scan missions; the daily kill tasks.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class EnemyAndDamageTests
	{
		/// <summary> A saved player past the tutorial, the levels before this one cleared, in its battle with the story dialogue closed. </summary>
		static void StartLevel(int level)
		{
			Play.Saved(() =>
			{
				for (int i = 0; i < (level - 1) * 3; i++)
				{
					PlayerPrefs.SetInt("Xingxing" + i / 3 + "_" + i % 3, 1);
				}
			}, ("Levels_NowGKStart", level));
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg1/" + level);
			Program.Input("UI Root/UI/Levels/GK/Start");
			Program.Tap("UI Root/UI/WeaponUI/Challenge");
			Program.Run(5f);
			for (int i = 0; i < 2; i++)
			{
				EngineHost.PressKey(KeyCode.Mouse0);
				Program.Run(1f);
			}
		}

		static EnemyController[] Enemies(int type)
		{
			return Array.FindAll(UnityEngine.Object.FindObjectsOfType<EnemyController>(), e => e.enemyType == type && !e.properties.isDead);
		}

		/// <summary> The player swipes the sight onto the zone and taps Attack: the shots fired, as the magazine counts them. </summary>
		static int Fire(AS_BulletHiter zone)
		{
			Play.AimAt(zone.GetComponent<Collider>());
			WeaponConfig weapon = PlayerController.instance.properties.CurrentSelectedWeapon;
			int before = weapon.BulletsLeft;
			Program.Input("UI Root/MainUI/BottomRight/Attack");
			return before - weapon.BulletsLeft;
		}

		// B3: the wave's riflemen take a cover spot, aim at the player's head, fire, swap to a grenade and throw it
		// (the warning ring shows until it lands), and a medic restores a wounded one, the tasks run as their tree would.
		[Fact]
		public void EnemiesTakeCoverShootThrowGrenadesAndHeal()
		{
			StartLevel(1);
			EnemyController[] soldiers = Enemies(1);
			Assert.Equal(4, GameUtils.GetEnemiesInScene());
			Assert.All(soldiers, e => Assert.Equal(300f, e.properties.hp));
			EnemyController s = soldiers[0];
			BehaviorTree tree = s.m_tree;
			GameObject cover = ((List<GameObject>)tree.GetVariable("Cubes").GetValue())[0];
			tree.SetVariableValue("CubPos", cover.transform.position);
			tree.AddTask(new CubeCtrlAction { sCube = cover });
			tree.AddTask(new MoveTo());
			Program.Run(2f);
			Assert.Equal(cover.transform.position, s.transform.position);
			Assert.Same(s.gameObject, cover.GetComponent<CubeController>().Owner);

			Aim_Enemy aim = new Aim_Enemy();
			tree.AddTask(aim);
			tree.AddTask(new ShootTarget());
			tree.SetVariableValue("IsAttack", true);
			Program.Run(0.5f);
			Assert.Same(PlayerController.instance.properties.Head.gameObject, aim.sAimTarget.Value);
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<SimpleBullet>());

			tree.SetVariableValue("IsAttack", false);
			tree.AddTask(new SwapWeapon_Enemy { sToId = 3 });
			Program.Run(0.2f);
			Assert.Equal("手雷", s.properties.CurrentSelectedWeapon.Name);
			tree.SetVariableValue("PlayerStaticPos", PlayerController.instance.transform.position);
			tree.SetVariableValue("IsAttack", true);
			EngineHost.Step(Program.FrameTime);
			tree.SetVariableValue("IsAttack", false);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<PhysicsFireObject>());
			Assert.True(GameSystem.instance.WarningHalo.activeSelf);
			Program.Run(2f);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<PhysicsFireObject>());
			Assert.False(GameSystem.instance.WarningHalo.activeSelf);

			soldiers[1].properties.hp -= 100f;
			((List<GameObject>)GlobalVariables.Instance.GetVariable("AllEnemies").GetValue()).AddRange(new[] { s.gameObject, soldiers[1].gameObject });
			soldiers[2].m_tree.AddTask(new RecoverHP_Enemy());
			Program.Run(0.1f);
			Assert.Equal(300f, soldiers[1].properties.hp);
		}

		// B4: the player swipes the sight onto a rifleman and taps Attack: the rifle's 60 on his body, x1.5 on his head,
		// until he dies, and the sight then passes through the corpse; the streak counter shows the kills, the dead leave a ragdoll; an enemy hit lowers the player's
		// HP and lights the hurt direction.
		[Fact]
		public void BodyAndHeadHitsKillCountStreakRagdollAndHurtDirection()
		{
			StartLevel(1);
			EnemyController[] soldiers = Enemies(1);
			EnemyController a = soldiers[0];
			Program.Input("UI Root/MainUI/BottomRight/Attack");	// the first shot takes the aiming stance
			Program.Input("wait 1");
			Assert.Equal(300f, a.properties.hp);
			Assert.Equal(300f - 60f * Fire(a.GetComponentInChildren<Hit_Body>()), a.properties.hp);
			Hit_Head head = a.GetComponentInChildren<Hit_Head>();
			float hp = a.properties.hp;
			Assert.Equal(hp - 90f * Fire(head), a.properties.hp);
			while (!a.properties.isDead)
			{
				Fire(head);
			}
			Assert.False(head.GetComponent<Collider>().enabled);	// the sight passes through a corpse
			Assert.Equal(1, GlobalVariables.Instance.GetVariable("DoubleHitCount").GetValue());
			Assert.Equal(true, GlobalVariables.Instance.GetVariable("IsHeadShotShow").GetValue());
			Assert.Equal(3, GameUtils.GetEnemiesInScene());

			Program.Find("UI Root/MainUI/DoubleHitUI").GetComponent<BehaviorTree>().SendEvent("DoubleHitShow");
			Assert.Contains("UI Root/MainUI/DoubleHitUI/Label: 1", Program.Input("wait 0.5"));
			a.m_tree.DisableBehavior();
			Program.Run(0.1f);
			Assert.False(a.gameObject.activeSelf);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<RagDollController>());
			while (!soldiers[1].properties.isDead)
			{
				Fire(soldiers[1].GetComponentInChildren<Hit_Head>());
			}
			Assert.Contains("UI Root/MainUI/DoubleHitUI/Label: 2", Program.Input("wait 0.5"));
			Assert.Equal(2, SaveLoad.LSSL);

			DamageConfig hit = new DamageConfig(soldiers[2].gameObject, new GameObject("EnemyBullet"), null, -Vector3.forward, PlayerController.instance.transform.position, 50, 1);
			PlayerController.instance.ReceiveDamage(hit);
			string screen = Program.Input("wait 0.2");
			Assert.Contains("UI Root/MainUI/TopLeft/BloodBarInfo/BloodLabel: 1050/1100", screen);
			Assert.Contains(UnityEngine.Object.FindObjectOfType<HurtDirUI>().dirs, d => d.gameObject.activeSelf);
		}

		// Daily kill tasks: a level's kills and head-shot kills are the day's, saved:
		// after a relaunch the task page shows them.
		[Fact]
		public void KillsAndHeadShotKillsCountOnTheDailyKillTask()
		{
			StartLevel(1);
			EnemyController[] soldiers = Enemies(1);
			Program.Input("UI Root/MainUI/BottomRight/Attack");
			while (!soldiers[0].properties.isDead)
			{
				Fire(soldiers[0].GetComponentInChildren<Hit_Body>());
			}
			while (!soldiers[1].properties.isDead)
			{
				Fire(soldiers[1].GetComponentInChildren<Hit_Head>());
			}
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");
			string screen = Program.Input("UI Root/UI/MainInf/Btn/Task");
			Assert.Contains("UI Root/UI/TaskUI/Scroll View/RWK(Clone)/Trsl1: 2/20", screen);
			Assert.Contains("UI Root/UI/TaskUI/Scroll View/RWK(Clone)/Trsl2: 1/10", screen);
		}

		// B5: the troop truck's tree opens its door (StartSpawnEnemies): it holds the waves and drops a soldier
		// once fewer than three enemies are up; a barrel blows up beside the enemy at its cover and kills him; the camera quakes;
		// the truck's weak point is sized for the rifle.
		[Fact]
		public void TruckDropsSoldiersBarrelExplodesCameraQuakes()
		{
			StartLevel(1);
			EnemyController truck = Enemies(16)[0];
			EnemyController[] soldiers = Enemies(1);
			truck.m_tree.SendEvent("StartSpawnEnemies");
			Program.Run(3f);
			Assert.Equal(4, GameUtils.GetEnemiesInScene());
			Assert.Equal(false, GlobalVariables.Instance.GetVariable("IsWaveCanSpawn").GetValue());
			soldiers[0].GetComponent<DamageController>().DeadMe();
			soldiers[1].GetComponent<DamageController>().DeadMe();
			Program.Run(3f);
			EnemyController dropped = Array.Find(Enemies(1), e => (bool)e.m_tree.GetVariable("IsFromSpawn").GetValue());
			Assert.Equal("Soldier(Clone)003", dropped.name);
			Assert.Equal(truck.transform.position, dropped.transform.position);
			Assert.Equal(300f, dropped.properties.hp);
			Assert.Equal(3, GameUtils.GetEnemiesInScene());

			EventBomb barrel = UnityEngine.Object.FindObjectOfType<EventBomb>();
			barrel.IdlePoints[0].Owner = soldiers[2].gameObject;
			object told = null;
			soldiers[2].m_tree.RegisterEvent<object, object>(EventObj.OnCompleteEvent, (type, id) => told = type);
			barrel.GetComponent<BehaviorTree>().SendEvent(EventObj.OnCompleteEvent);
			truck.m_tree.AddTask(new EarthquakeShake());
			Program.Run(0.2f);
			Assert.Equal(EventObj.EventType.Bomb, told);
			Assert.Equal(300f - 1000f, soldiers[2].properties.hp);	// 2 m from the blast, hit once
			Assert.Equal(300f, dropped.properties.hp);
			Assert.Null(UnityEngine.Object.FindObjectOfType<EventBomb>());
			Assert.True(GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>().Player.CameraEarthQuake.Active);
			Assert.Equal(0.4f, truck.GetComponentInChildren<ParticleSystem>().startSize);
		}

		// B5: boss 2 from the boss page (map3 wave 4) meets the destroyer once the HUD is up: its bar and 4:00; its skill
		// shakes the camera, loops its skill sound and draws the weak-point lines until it stops; its death hides the bar.
		[Fact]
		public void BossSkillShakesTheCameraAndLoopsItsSound()
		{
			Play.Start();
			DateTime now = DateTime.Now;
			foreach (var p in new[] { ("Sex", 1), ("guide", 26), ("isSD", 1), ("isOpenBoss", 2), ("SevenDaySign", 7), ("NowSign", 31), ("year", now.Year), ("month", now.Month), ("day", now.Day), ("Levels_NowGKStart", 19) })
				PlayerPrefs.SetInt(p.Item1, p.Item2);
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/MainInf/Btn/BOSS");
			Program.Input("UI Root/UI/BossUI/left/right");
			Program.Input("UI Root/UI/BossUI/Panel/right/challenge/Sprite");
			Program.Tap("UI Root/UI/WeaponUI/Challenge");
			Program.Run(5f);
			Program.Input("UI Root");
			string screen = Program.Input("UI Root");
			Assert.Contains("UI Root/MainUI/BossBar/Sprite/Label: 毁灭者", screen);
			Assert.Contains("UI Root/MainUI/time/TimerLabel: 03:5", screen);
			EnemyController boss = Enemies(301)[0];
			Assert.Equal(20000f, boss.properties.maxHp);

			vp_FPCamera2 cam = GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>();
			boss.m_tree.SendEvent("Boss1SkillStart");
			Program.Run(0.1f);
			Assert.Equal(new Vector3(0f, -0.1f, 0f), typeof(vp_FPCamera2).GetField("m_PositionSpring2Force", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cam));
			Assert.Contains(boss.GetComponentsInChildren<AudioSource>(), a => a.loop);
			Assert.True(Program.Find("UI Root/MainUI/Xian").activeSelf);
			boss.m_tree.SendEvent("Boss1SkillStop");
			Program.Run(0.1f);
			Assert.DoesNotContain(boss.GetComponentsInChildren<AudioSource>(), a => a.loop);
			boss.GetComponent<DamageController>().DeadMe();
			Assert.DoesNotContain("BossBar", Program.Input("wait 0.2"));
		}

		// B15: level 6 hunts a leader among six riflemen: scanning a rifleman reads "not a match", scanning the leader
		// reads "match", and killing him wins the level.
		[Fact]
		public void ScanFindsTheLeaderAndKillingHimWins()
		{
			StartLevel(6);
			Assert.Contains("UI Root/MainUI/Guide/Sprite/Text: 打开狙击镜瞄准敌人， 找出敌人头目击杀他！", Program.Screen());
			EnemyController[] wave = Enemies(1);
			Assert.Equal(6, wave.Length);
			PlayerController player = PlayerController.instance;
			player.GetComponent<Animator>().SetBool("Aim", true);
			player.m_tree.SetVariableValue("AimGo", Array.Find(wave, e => !e.properties.IsKillTarget).gameObject);
			player.playerProperties.cursorRed = true;
			string scan = Program.Input("wait 0.5");
			Assert.Contains("种类：[FFFF00FF]手雷兵", scan);
			Assert.Contains("鉴定结果：[ff0000ff]不相符", scan);
			player.playerProperties.cursorRed = false;
			Assert.DoesNotContain("scanning", Program.Input("wait 0.5"));

			EnemyController leader = Array.Find(wave, e => e.properties.IsKillTarget);
			player.m_tree.SetVariableValue("AimGo", leader.gameObject);
			player.playerProperties.cursorRed = true;
			scan = Program.Input("wait 0.5");
			Assert.Contains("种类：[ff0000ff]头目", scan);
			Assert.Contains("鉴定结果：[27FB00FF]相符", scan);
			leader.GetComponent<DamageController>().DeadMe();
			Program.Run(1f);
			Assert.True(WaveManager.instance.IsGameOver);
			Assert.Equal(true, GlobalVariables.Instance.GetVariable("IsGameResult").GetValue());
		}

		// B5: a camera move (PlayCamAnimation, run as a tree would) turns the camera to the truck and blocks the
		// player's buttons (a grenade tap does nothing) until IsCamActionOver reports it over, 2 s later.
		[Fact]
		public void CameraMoveBlocksThePlayersButtonsUntilOver()
		{
			StartLevel(1);
			EnemyController truck = Enemies(16)[0];
			truck.transform.position = new Vector3(20f, 0f, 25f);
			truck.m_tree.Tick(new PlayCamAnimation { sCameraAniName = new SharedString { Value = "TruckShow" } });
			Assert.Contains("ShouLeiLabel: 2", Program.Input("UI Root/MainUI/BottomLeft/shoulei"));
			Transform cam = GameSystem.instance.CurrentCamera.transform;
			Assert.True(Vector3.Dot(cam.forward, (truck.transform.position - cam.position).normalized) > 0.999f);
			Assert.Equal(TaskStatus.Failure, truck.m_tree.Tick(new IsCamActionOver()));
			Program.Run(2f);
			Assert.Equal(TaskStatus.Success, truck.m_tree.Tick(new IsCamActionOver()));
			Assert.Contains("ShouLeiLabel: 1", Program.Input("UI Root/MainUI/BottomLeft/shoulei"));
		}
	}
}
