// Player actions, battle items, ally soldier.
using System;
using System.Linq;
using BehaviorDesigner.Runtime.Tasks;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayerActionTests
	{
		const string HUD = "UI Root/MainUI/";
		const string Bullets = HUD + "TopRight/SwapContainer/BtnChange/BulletLabel: ";

		/// <summary> A saved player past the tutorial starts level 1 (map1) and clicks the story dialogue away. </summary>
		internal static void StartLevel(params (string key, int value)[] prefs)
		{
			Play.Saved(prefs);
			Play.Level(1);
			for (int i = 0; i < 5 && Program.Find("UI Root/DialguaUI(Clone)") != null; i++)
			{
				EngineHost.PressKey(KeyCode.Mouse0);
				Program.Input("wait 1");
			}
			Program.Input("wait 2");	// the truck's entrance: the camera move holds the player's buttons
		}

		// Fire the rifle with taps on the attack button, reload, swap to the sniper and empty it, take and leave
		// cover, throw both grenades.
		[Fact]
		public void PlayerFiresReloadsSwapsTakesCoverAndThrowsGrenades()
		{
			StartLevel();
			Assert.Contains(Bullets + "30/30", Program.Screen());
			Assert.Contains(Bullets + "28/30", Program.Input(HUD + "BottomRight/Attack"));
			Program.Input(HUD + "BottomRight/Reload");
			Assert.Contains(Bullets + "30/30", Program.Input("wait 3"));

			// The sniper fires its five rounds; a tap with the magazine empty fires nothing while it reloads.
			Assert.Contains(Bullets + "5/5", Program.Input(HUD + "TopRight/SwapContainer"));
			for (int i = 0; i < 10 && !Program.Screen().Contains(Bullets + "0/5"); i++)
			{
				Program.Input(HUD + "BottomRight/Attack");
			}
			Assert.Contains(Bullets + "0/5", Program.Input(HUD + "BottomRight/Attack"));
			Assert.Contains(Bullets + "5/5", Program.Input("wait 3"));

			// In cover a soldier's hit takes 30% of his gun's damage; the next press leaves it. The first time in cover
			// in level 1-1, the machine-gunner is introduced as long as the guide's line lasts.
			UISprite cover = Program.Find(HUD + "BottomRight/BtnCover").GetComponent<UISprite>();
			Assert.Contains("UI Root/Textintroduce: 这是机枪兵", Program.Input(HUD + "BottomRight/BtnCover"));
			Assert.Equal("btn_jump", cover.spriteName);
			Assert.Contains("UI Root/Textintroduce: 这是机枪兵", Program.Input("wait 2"));
			Assert.DoesNotContain("UI Root/Textintroduce", Program.Input("wait 1.5"));
			float hp = PlayerController.instance.properties.hp;
			for (int i = 0; i < 100 && PlayerController.instance.properties.hp == hp; i++)
			{
				EngineHost.Step(Program.FrameTime);
			}
			Assert.Contains(hp - PlayerController.instance.properties.hp, UnityEngine.Object.FindObjectsOfType<EnemyController>().Select(e => (float)(int)(e.properties.CurrentSelectedWeapon.Damage * 0.3f)));
			Program.Input(HUD + "BottomRight/Attack");
			Assert.Equal("btn_jump2", cover.spriteName);
			Assert.False(PlayerController.instance.IsInCover);

			// Each grenade is taken in hand (from cover) and thrown with the next press; its blast hurts the enemies around.
			for (int i = 0; i < 2; i++)
			{
				Program.Input(HUD + "BottomLeft/shoulei");
				Program.Input(HUD + "BottomRight/Attack");
			}
			Assert.Contains(HUD + "BottomLeft/shoulei/ShouLeiLabel: 0", Program.Input("wait 2"));
			AvatarProperties truck = UnityEngine.Object.FindObjectsOfType<EnemyController>().First(e => e.enemyType == 16).properties;
			Assert.Equal(truck.maxHp - 2 * 300f, truck.hp);
			SaveLoad.Load();
			Assert.Equal(0, SaveLoad.Grenades);
			Assert.Equal(2, SaveLoad.SYSL);
		}

		// Medkit, airstrike, buying airstrikes with gold; the grenade pack without the diamonds.
		[Fact]
		public void MedkitAirstrikeAndBuyingMoreInBattle()
		{
			StartLevel(("diamond", 30));
			// A medkit is kept at full health and heals fully when hurt.
			Assert.Contains(HUD + "BottomLeft/xuebao/XueBaoLabel: 2", Program.Input(HUD + "BottomLeft/xuebao"));
			PlayerController.instance.dealDamage(500);
			Assert.Contains(HUD + "TopLeft/BloodBarInfo/BloodLabel: 600/1100", Program.Input("wait 0.5"));
			string healed = Program.Input(HUD + "BottomLeft/xuebao");
			Assert.Contains(HUD + "TopLeft/BloodBarInfo/BloodLabel: 1100/1100", healed);
			Assert.Contains(HUD + "BottomLeft/xuebao/XueBaoLabel: 1", healed);

			// The airstrike gives the heavy weapon for 15 s; with none left its offer sells three for 4500 gold.
			Assert.Contains(HUD + "BottomLeft/kongxi/KongXiLabel: 0", Program.Input(HUD + "BottomLeft/kongxi"));
			Assert.True(PlayerController.instance.IsHeavyWeapon);
			Program.Input("wait 15");
			Assert.False(PlayerController.instance.IsHeavyWeapon);
			Program.Input(HUD + "BottomLeft/kongxi");
			Assert.Contains(HUD + "BottomLeft/kongxi/KongXiLabel: 3", Program.Input(HUD + "Billing/PromptUI/BG/BG/Button/sure"));
			Assert.Null(Program.Find(HUD + "Billing"));

			// With the grenades thrown, the grenade pack wants 40 diamonds: with 30 the shop opens and nothing is paid.
			for (int i = 0; i < 2; i++)
			{
				Program.Input(HUD + "BottomLeft/shoulei");
				Program.Input(HUD + "BottomRight/Attack");
			}
			Assert.Contains(HUD + "Billing/PromptUI/prompt/top: 手雷不足", Program.Input(HUD + "BottomLeft/shoulei"));
			Program.Input(HUD + "Billing/PromptUI/BG/BG/Button/sure");
			Assert.True(UIControl.instance.ShopUI.activeSelf);
			Assert.Contains(HUD + "BottomLeft/shoulei/ShouLeiLabel: 0", Program.Screen());
			SaveLoad.Load();
			Assert.Equal(new[] { 1, 3, 0 }, new[] { SaveLoad.Medikit, SaveLoad.Airstrike, SaveLoad.Grenades });
			Assert.Equal(new[] { 1, 1, 2 }, new[] { SaveLoad.SYYL, SaveLoad.SYHL, SaveLoad.SYSL });
			Assert.Equal(500, SaveLoad.gold);
			Assert.Equal(30, SaveLoad.diamond);
		}

		// A squad ally in the PvP match.
		[Fact]
		public void AllySoldierTargetsARivalAndFiresBesideThePlayer()
		{
			Play.Start();
			foreach (var p in new[] { ("Sex", 1), ("guide", 26), ("Levels_NowGKStart", 13), ("isSD", 1), ("isOpenBoss", 2), ("SevenDaySign", 7), ("NowSign", 31), ("year", DateTime.Now.Year), ("month", DateTime.Now.Month), ("day", DateTime.Now.Day) })
			{
				PlayerPrefs.SetInt(p.Item1, p.Item2);
			}
			CharacterManger.IsPvPload = false;
			PlayerPVPData.PlayerNumber = PlayerPVPData.EnemyNumber = 0;
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/MainInf/Btn/PK");
			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 1");

			// Ally 1 of the player's squad: its row's name and gun, 70-99% of the player's HP, a grenade of 200 + 200 a level.
			FriendController ally = UnityEngine.Object.FindObjectsOfType<FriendController>().First(f => f.properties.ID == 1);
			PlayerPVPData data = CharacterManger.persondata[1];
			Assert.Equal((GameTagMask.Friend, data.Name), (ally.tag, ally.properties.name));
			Assert.InRange(ally.properties.maxHp, 770f, 1089f);
			Assert.Equal(ally.properties.maxHp, ally.properties.hp);
			Assert.Equal(data.EnemyData.WeaponID < 9 ? 2 : 1, ally.properties.weapons[0].WeaponId);
			Assert.Equal(400, ally.properties.weapons[1].Damage);

			// Its tree picks a rival and fires a burst at him: tracers fly, and the burst's hit takes the gun's damage off him.
			GameObject rival = null;
			for (int i = 0; i < 150 && rival == null; i++)
			{
				Program.Run(Program.FrameTime);
				rival = (GameObject)ally.m_tree.GetVariable("LookAtGameObject").GetValue();
			}
			Assert.Equal(GameTagMask.Enemy, rival.tag);
			float hp = rival.GetComponent<AvatarProperties>().hp;
			Program.Run(0.5f);
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<SimpleBullet>());
			Program.Run(0.7f);
			Assert.True(rival.GetComponent<AvatarProperties>().hp <= hp - ally.properties.weapons[0].Damage);

			// The rivals' hits lower its HP.
			for (int i = 0; i < 900 && ally.properties.hp == ally.properties.maxHp; i++)
			{
				Program.Run(Program.FrameTime);
			}
			Assert.True(ally.properties.hp < ally.properties.maxHp);
		}
	}
}
