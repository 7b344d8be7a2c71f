// Revive after death (free, for diamonds or an ad, refused without diamonds; PvP: countdown, the revive spot and the fighters' revive boxes), PvP battle and results table, and what it writes to the save (points, wins, losses).
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ReviveAndPvpTests
	{
		const string RES = "UI Root/ResurgenceUI/Panel/";
		const string END = "UI Root/PvPEndUI/Panel/";

		/// <summary> A saved player past the tutorial on the main page; fromUI: back in the menu from a level started there. </summary>
		static void StartSaved(bool fromUI, params (string key, int value)[] prefs)
		{
			Play.Saved(Play.SignedInToday, prefs);
			GameConst.FromUI = fromUI;
			Program.Input("UI Root/UI/Logo/Panel/start");
		}

		static float Hp => PlayerController.instance.properties.hp;

		/// <summary> An enemy's hit takes all the player's hp; the screen a second later. </summary>
		static string Die()
		{
			PlayerController.instance.dealDamage(100000);
			return Program.Input("wait 1");
		}

		[Fact]
		public void LevelReviveIsFreeOnceThenCostsMoreEachTimeInDiamondsOrAnAdAndIsRefusedWithoutThem()
		{
			StartSaved(false, ("Levels_NowGKStart", 3), ("diamond", 12));
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg1/2");
			Program.Input("UI Root/UI/Levels/GK/Start");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 2");

			Assert.Contains(RES + "Label: 首次复活免费,额外赠送战场急救医疗包。", Die());
			// The ad is not watched to the end: no revive.
			Program.Input(RES + "Button/AD");
			Assert.Equal(0, Hp);
			Assert.Contains("BloodLabel: 1100/1100", Program.Input(RES + "Button/FuHuo"));
			Assert.Equal((12, 3, 2), (SaveLoad.diamond, SaveLoad.Medikit, PlayerPrefs.GetInt("ResurgenceOne")));

			Assert.Contains(RES + "Label: 10钻石立即复活再战,额外赠送战场急救医疗包。", Die());
			Program.Input(RES + "Button/FuHuo");
			Assert.Equal(1100, Hp);
			Assert.Equal((2, 2, 4), (SaveLoad.diamond, PlayerPrefs.GetInt("diamond"), SaveLoad.Medikit));

			// The third (15) is paid by an ad watched to the end: no diamonds and no bonus medkit.
			Assert.Contains(RES + "Label: 15钻石立即复活再战,额外赠送战场急救医疗包。", Die());
			AdService.RewardNext = true;
			Program.Input(RES + "Button/AD");
			Assert.Equal(1100, Hp);
			Assert.Equal((2, 4, 1), (SaveLoad.diamond, SaveLoad.Medikit, PlayerPrefs.GetInt("ADResurg")));

			// The fourth costs 20 and 2 are left: the not-enough-diamonds prompt opens and the player stays dead.
			Assert.Contains(RES + "Label: 20钻石立即复活再战,额外赠送战场急救医疗包。", Die());
			Program.Input(RES + "Button/FuHuo");
			Assert.NotNull(Program.Find("UI Root/Diamond/PromptUI"));
			Assert.Equal((0f, 2), (Hp, SaveLoad.diamond));
			// With the prompt closed the panel's countdown runs on, and at its end the panel closes itself: the level is lost.
			Program.Input("UI Root/Diamond/PromptUI/Diamond/Button/close");
			Assert.Contains("UI Root/FailedUI/FailReason/Label: 失败原因:玩家死亡。", Program.Input("wait 11"));
		}

		[Fact]
		public void PvpMatchCountsKillsRevivesTheDeadAndEndsInTheResultsTable()
		{
			// Back in the menu after a level (FromUI): the lobby's matching gives the player row 0. 90 points: tier E.
			// The crate order's last entry came last time: this win's crate is the first entry, and the order starts again.
			StartSaved(true, ("Levels_NowGKStart", 13), ("CompetitivePoints", 90), ("Grenades", 30), ("BoxDrop", 24));
			Program.Input("UI Root/UI/MainInf/Btn/PK");
			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 1");
			FriendController[] f = UnityEngine.Object.FindObjectsOfType<FriendController>().OrderBy(x => x.properties.ID).ToArray();
			Assert.Equal(Enumerable.Range(1, 9), f.Select(x => x.properties.ID));
			Assert.Equal(CharacterManger.persondata.Skip(1).Select(p => p.Name), f.Select(x => x.properties.name));
			Assert.Equal("Friend", f[3].tag);
			Assert.Equal("Enemy", f[4].tag);

			// The fighters' bursts kill on both sides, and the HUD counts each side's kills.
			string hud = Program.Screen();
			for (int i = 0; i < 60 && (PlayerPVPData.PlayerNumber == 0 || PlayerPVPData.EnemyNumber == 0); i++)
			{
				hud = Program.Input("wait 1");
			}
			Assert.Contains("UI Root/MainUI/PvPTime/MyNumber: " + PlayerPVPData.PlayerNumber, hud);
			Assert.Contains("UI Root/MainUI/PvPTime/EnemyNumber: " + PlayerPVPData.EnemyNumber, hud);
			// A dead fighter's revive box brings him back, at full HP; the table, opened mid-round, lists the kills.
			FriendController dead = f.First(x => x.properties.isDead);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<ReviveBox>());
			for (int i = 0; i < 200 && dead.properties.isDead; i++)
			{
				Program.Run(Program.FrameTime);
			}
			Assert.Equal(dead.properties.maxHp, dead.properties.hp);
			// The table is filled as it opens: it is opened between two bursts' hits (the fixed random sequence puts one
			// at the revive), so it holds the kills so far.
			Program.Input("wait 0.5");
			string table = Program.Input("UI Root/MainUI/PvPTime");
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/Name: 李强", table);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#2/KillNumber: " + CharacterManger.persondata[1].KillNumber, table);
			Program.Input(END + "LabelButton");
			Assert.Null(Program.Find("UI Root/PvPEndUI"));
			// The rivals' hits kill the player: after the countdown he comes back at a spot of RevivePos.
			for (int i = 0; i < 3600 && Hp > 0; i++)
			{
				Program.Run(Program.FrameTime);
			}
			Assert.Contains("UI Root/PvPResurgenceUI/number: 4", Program.Input("wait 1"));
			Program.Input("wait 4.5");
			Assert.Contains(WaveManager.instance.PlayerSpawnPointsNear, t => t.position == PlayerController.instance.transform.position);

			// The player's grenade hurts every living rival in its range (or he died meanwhile); more of them win the round.
			FriendController[] rivals = f.Skip(4).Where(x => !x.properties.isDead).ToArray();
			int[] died = rivals.Select(x => CharacterManger.persondata[x.properties.ID].DieNumber).ToArray();
			Program.Input("UI Root/MainUI/BottomLeft/shoulei");
			Program.Input("UI Root/MainUI/BottomRight/Attack");
			Program.Input("wait 1.5");
			Assert.All(rivals, x => Assert.True(x.properties.hp <= x.properties.maxHp - 400f || CharacterManger.persondata[x.properties.ID].DieNumber > died[Array.IndexOf(rivals, x)]));
			string end = "";
			for (int i = 0; i < 60 && !end.Contains(END); i++)
			{
				Program.Input("UI Root/MainUI/BottomLeft/shoulei");
				Program.Input("UI Root/MainUI/BottomRight/Attack");
				end = Program.Input("wait 1");
			}
			end = Program.Input("wait 1");
			// The first side to 20 kills wins: its rows get +30, the rivals' -10.
			Assert.Equal((20, true), (PlayerPVPData.PlayerNumber, PlayerPVPData.EnemyNumber < 20));
			Assert.Contains(END + "PointNumber/Label: 30", end);
			Assert.Contains(END + "PlayerNumber: 20", end);
			Assert.Contains(END + "KillNumber/Label: " + CharacterManger.persondata[0].KillNumber, end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/PointNumber: +30", end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#6/Name: " + f[4].properties.name, end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#6/PointNumber: -10", end);
			// The win in the lobby: 120 points (tier D from 100), a crate in the empty slot; role info counts it.
			string lobby = Program.Input(END + "Sure");
			Assert.Contains("UI Root/UI/PKUI/right/jifen: 积分:120", lobby);
			Assert.Contains("UI Root/UI/PKUI/right/name1: D级战场", lobby);
			Assert.Contains("UI Root/UI/PKUI/box1/box/notopen/time: 15分钟后开启", lobby);
			Assert.Equal((1, 1, 120, 1), (PlayerPrefs.GetInt("PvPNumber"), SaveLoad.PKLevel, PlayerPrefs.GetInt("CompetitivePoints"), PlayerPrefs.GetInt("BoxDrop")));
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Info/PVPSuccess: 1", Program.Input("UI Root/UI/TopBar/TX"));
		}

		[Fact]
		public void PvpLostOnTimeLowersThePointsNotBelowZeroAndCountsTheLoss()
		{
			// One match played before, and won.
			StartSaved(true, ("Levels_NowGKStart", 13), ("CompetitivePoints", 5), ("PvPNumber", 1), ("PvPSuccess", 1));
			Program.Input("UI Root/UI/MainInf/Btn/PK");
			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			// The player stands by: the rivals (more HP than his squad) reach 20 kills first (a close race, decided by the
			// tests' fixed random sequence), the player's row -10.
			// A rival's kill of the player counts for the rivals and in his row.
			for (int i = 0; i < 3600 && Hp > 0; i++)
			{
				Program.Run(Program.FrameTime);
			}
			Assert.True(CharacterManger.persondata[0].DieNumber > 0);
			Assert.Equal(PlayerPVPData.EnemyNumber, CharacterManger.persondata.Take(5).Sum(p => p.DieNumber));
			// The end page, its table never opened during the round, shows the totals.
			string end = Program.Input("wait 182");
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/PointNumber: -10", end);
			Assert.Contains(END + "EnemyNumber: 20", end);
			Assert.Contains("UI Root/UI/PKUI/right/jifen: 积分:0", Program.Input(END + "Sure"));
			Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("CompetitivePoints"), PlayerPrefs.GetInt("PvPFail"), SaveLoad.CarePackage1));
			string info = Program.Input("UI Root/UI/TopBar/TX");
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Info/PVPFail: 1", info);
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Info/PVPWin: 50%", info);
		}
	}
}
