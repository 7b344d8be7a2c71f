// Enemies, damage, vehicles and scene events, scan missions; the daily kill tasks.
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
		static void StartLevel(int level, params (string key, int value)[] prefs)
		{
			Play.Saved(() =>
			{
				for (int i = 0; i < (level - 1) * 3; i++)
				{
					PlayerPrefs.SetInt("Xingxing" + i / 3 + "_" + i % 3, 1);
				}
			}, [("Levels_NowGKStart", level), .. prefs]);
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg" + ((level - 1) / 6 + 1) + "/" + ((level - 1) % 6 + 1));
			Battle();
		}

		/// <summary> The chosen level's battle from the level select, with the story dialogue closed. </summary>
		static void Battle()
		{
			Program.Input("UI Root/UI/Levels/GK/Start");
			Program.Tap("UI Root/UI/WeaponUI/Challenge");
			Program.Run(5f);
			while (Program.Find("UI Root/DialguaUI(Clone)") != null)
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
		internal static int Fire(AS_BulletHiter zone)
		{
			Play.AimAt(zone.GetComponent<Collider>());
			WeaponConfig weapon = PlayerController.instance.properties.CurrentSelectedWeapon;
			int before = weapon.BulletsLeft;
			Program.Input("UI Root/MainUI/BottomRight/Attack");
			return before - weapon.BulletsLeft;
		}

		// The wave's soldiers take the cover spots of their spawn points and fire bursts at the player (his HP falls),
		// throw grenades (the warning ring shows until the blast hurts him), and the medic restores a comrade he wounds.
		[Fact]
		public void EnemiesTakeCoverShootThrowGrenadesAndHeal()
		{
			StartLevel(1);
			EnemyController s = Enemies(1)[0];
			GameObject cover = ((List<GameObject>)s.m_tree.GetVariable("Cubes").GetValue())[0];
			Assert.Equal((cover.transform.position, s.gameObject), (s.transform.position, cover.GetComponent<CubeController>().Owner));
			AvatarProperties player = PlayerController.instance.properties;
			GameObject halo = GameSystem.instance.WarningHalo;
			for (int i = 0; i < 900 && !halo.activeSelf; i++)
			{
				Program.Run(Program.FrameTime);
			}
			float hp = player.hp;
			Assert.InRange(hp, 1f, 1099f);
			Program.Run(2f);
			Assert.False(halo.activeSelf);
			Assert.True(hp - player.hp >= 350f);	// 30% of his HP and more

			Program.Input("UI Root/MainUI/BottomRight/Attack");
			Fire(s.GetComponentInChildren<Hit_Body>());
			Assert.InRange(s.properties.hp, 1f, 299f);
			Program.Run(5f);
			Assert.Equal(300f, s.properties.hp);
		}

		// The player swipes the sight onto a rifleman and taps Attack: the rifle's 60 on his body, x1.5 on his head,
		// until he dies: his tree ends and a ragdoll takes his place; the streak counter (its tree) shows the kills; an enemy's hit lowers the player's HP and lights the hurt direction.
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
			Play.AimAt(head.GetComponent<Collider>());
			float hp = a.properties.hp;	// (the medic may have healed him meanwhile)
			Assert.Equal(hp - 90f * Fire(head), a.properties.hp);
			while (!a.properties.isDead)
			{
				Fire(head);
			}
			Assert.False(a.gameObject.activeSelf);	// his tree ended: a ragdoll lies in his place, the sight passes
			Assert.Equal(1, GlobalVariables.Instance.GetVariable("DoubleHitCount").GetValue());
			Assert.Equal(true, GlobalVariables.Instance.GetVariable("IsHeadShotShow").GetValue());
			Assert.Equal(3, GameUtils.GetEnemiesInScene());

			Assert.Contains("UI Root/MainUI/DoubleHitUI/Label: 1", Program.Input("wait 0.5"));
			Assert.Single(UnityEngine.Object.FindObjectsOfType<RagDollController>());
			while (!soldiers[1].properties.isDead)
			{
				Fire(soldiers[1].GetComponentInChildren<Hit_Head>());
			}
			Assert.Contains("UI Root/MainUI/DoubleHitUI/Label: 2", Program.Input("wait 0.5"));
			Assert.Equal(2, SaveLoad.LSSL);

			// The medic's next hit lowers the player's HP and lights the side it came from.
			hp = PlayerController.instance.properties.hp;
			for (int i = 0; i < 150 && PlayerController.instance.properties.hp == hp; i++)
			{
				Program.Run(Program.FrameTime);
			}
			Assert.DoesNotContain("BloodLabel: " + hp + "/1100", Program.Input("wait 0.1"));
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

		// The troop truck's tree opens its door (StartSpawnEnemies) after its camera move: it holds the waves and
		// drops a soldier once fewer than three enemies are up; the barrel's tree, once the rifleman of the near point
		// holds the cover beside it, blows it up 20 s later and quakes the camera; the truck's weak point is sized for the rifle.
		[Fact]
		public void TruckDropsSoldiersBarrelExplodesCameraQuakes()
		{
			StartLevel(1);
			EnemyController truck = Enemies(16)[0];
			EnemyController[] soldiers = Enemies(1);
			Program.Run(3f);
			Assert.Equal(4, GameUtils.GetEnemiesInScene());
			Assert.Equal(false, GlobalVariables.Instance.GetVariable("IsWaveCanSpawn").GetValue());
			foreach (EnemyController e in new[] { soldiers[0], Enemies(3)[0] })
			{
				while (!e.properties.isDead)
				{
					Fire(e.GetComponentInChildren<Hit_Head>());
				}
			}
			Program.Run(3f);
			EnemyController dropped = Array.Find(Enemies(1), e => (bool)e.m_tree.GetVariable("IsFromSpawn").GetValue());
			Assert.NotNull(dropped);
			Assert.Equal(300f, dropped.properties.hp);
			Assert.Equal(3, GameUtils.GetEnemiesInScene());

			Assert.Same(soldiers[1].gameObject, UnityEngine.Object.FindObjectOfType<EventBomb>().IdlePoints[0].Owner);
			object told = null;
			soldiers[1].m_tree.RegisterEvent<object, object>(EventObj.OnCompleteEvent, (type, id) => told = type);
			for (int i = 0; i < 40 && told == null; i++)
				Program.Run(0.5f);
			Assert.Equal(EventObj.EventType.Bomb, told);
			Assert.Equal(300f - 1000f, soldiers[1].properties.hp);	// 3.6 m from the blast, hit once
			Assert.Null(UnityEngine.Object.FindObjectOfType<EventBomb>());
			Assert.True(GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>().Player.CameraEarthQuake.Active);
			Assert.Equal(0.4f, truck.GetComponentInChildren<ParticleSystem>().startSize);
		}

		// Level 5-5 brings the tank behind its riflemen: the player shoots them from the nearest, then the tank, which
		// lights the "destroy the tank" goal in the pause menu, for that battle only.
		[Fact]
		public void TankDestroyedLightsItsGoalForThatBattleOnly()
		{
			StartLevel(29, ("isLimitStar", 1));
			EnemyController[] line = [.. Enemies(1), .. Enemies(101)];
			Array.Sort(line, (a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			foreach (EnemyController e in line)
			{
				while (!e.properties.isDead)
					Fire(e.GetComponentInChildren<Hit_Head>());
			}
			Assert.Contains("UI Root/OptionsUI/Grid/Xing3/Label: 击毁坦克数量  [00ff00]X1", Program.Input("UI Root/MainUI/TopLeft/Pause"));
			Assert.NotNull(Program.Find("UI Root/OptionsUI/Grid/Xing3/Xing"));
			Program.Input("UI Root/OptionsUI/BackToLogin");
			Battle();
			Program.Input("UI Root/MainUI/TopLeft/Pause");
			Assert.Null(Program.Find("UI Root/OptionsUI/Grid/Xing3/Xing"));
		}

		// Boss 2 from the boss page (map3 wave 4) meets the destroyer once the HUD is up: its bar and 4:00; its tree's
		// skill shakes the camera, loops its skill sound and draws the weak-point lines until it stops; its death hides the bar and wins the fight.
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
			for (int i = 0; i < 400 && !Array.Exists(boss.GetComponentsInChildren<AudioSource>(), a => a.loop); i++)
				EngineHost.Step(Program.FrameTime);
			Assert.Equal(new Vector3(0f, -0.1f, 0f), typeof(vp_FPCamera2).GetField("m_PositionSpring2Force", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cam));
			Assert.Contains(boss.GetComponentsInChildren<AudioSource>(), a => a.loop);
			Assert.True(Program.Find("UI Root/MainUI/Xian").activeSelf);
			Program.Run(5f);
			Assert.DoesNotContain(boss.GetComponentsInChildren<AudioSource>(), a => a.loop);
			while (!boss.properties.isDead)
			{
				Fire(boss.GetComponentInChildren<Hit_Head>());
			}
			Assert.DoesNotContain("BossBar", Program.Input("wait 0.2"));
			Assert.Equal(true, GlobalVariables.Instance.GetVariable("IsGameResult").GetValue());	// its wave cleared
		}

		// Level 6 hunts a leader among six riflemen: the sight on a rifleman scans "not a match", off him the scan
		// closes, on the leader it reads "match", and shooting him dead wins the level.
		[Fact]
		public void ScanFindsTheLeaderAndKillingHimWins()
		{
			StartLevel(6);
			Assert.Contains("UI Root/MainUI/Guide/Sprite/Text: 打开狙击镜瞄准敌人， 找出敌人头目击杀他！", Program.Screen());
			EnemyController[] wave = Enemies(1);
			Assert.Equal(6, wave.Length);
			Program.Input("UI Root/MainUI/BottomRight/Attack");	// the aiming stance
			Play.AimAt(Array.Find(wave, e => !e.properties.IsKillTarget).GetComponentInChildren<Hit_Body>().GetComponent<Collider>());
			string scan = Program.Input("wait 0.5");
			Assert.Contains("种类：[FFFF00FF]手雷兵", scan);
			Assert.Contains("鉴定结果：[ff0000ff]不相符", scan);
			Assert.DoesNotContain("scanning", Program.Input("swipe 0 300"));

			EnemyController leader = Array.Find(wave, e => e.properties.IsKillTarget);
			Play.AimAt(leader.GetComponentInChildren<Hit_Body>().GetComponent<Collider>());
			scan = Program.Input("wait 0.5");
			Assert.Contains("种类：[ff0000ff]头目", scan);
			Assert.Contains("鉴定结果：[27FB00FF]相符", scan);
			while (!leader.properties.isDead)
			{
				Fire(leader.GetComponentInChildren<Hit_Body>());
			}
			Program.Run(1f);
			Assert.True(WaveManager.instance.IsGameOver);
			Assert.Equal(true, GlobalVariables.Instance.GetVariable("IsGameResult").GetValue());
		}

		// The truck's entrance, a camera move, turns the camera to it and blocks the player's buttons (a grenade tap
		// does nothing) until it is over, 2 s after the story dialogue closed.
		[Fact]
		public void CameraMoveBlocksThePlayersButtonsUntilOver()
		{
			StartLevel(1);
			EnemyController truck = Enemies(16)[0];
			truck.transform.position = new Vector3(20f, 0f, 25f);
			Assert.Contains("ShouLeiLabel: 2", Program.Input("UI Root/MainUI/BottomLeft/shoulei"));
			Transform cam = GameSystem.instance.CurrentCamera.transform;
			Assert.True(Vector3.Dot(cam.forward, (truck.transform.position - cam.position).normalized) > 0.999f);
			Program.Run(1f);
			// Over, the press takes the grenade from cover: first in cover, the machine-gunner's introduction holds it a while.
			Program.Input("UI Root/MainUI/BottomLeft/shoulei");
			Program.Run(3f);
			Assert.Contains("ShouLeiLabel: 1", Program.Input("UI Root/MainUI/BottomLeft/shoulei"));
		}
	}
}
