// B9 revive after death (free, for diamonds or an ad, refused without diamonds; PvP: countdown and revive box), B12 PvP battle and results table, and what it writes to the save (points, wins, losses).
using System;
using System.Linq;
using BehaviorDesigner.Runtime;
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
			Assert.Contains("UI Root/FailedUI/FailReason/Label: 失败原因:玩家死亡。", Program.Input(RES + "Button/ToFailed"));
		}

		[Fact]
		public void PvpMatchCountsKillsRevivesTheDeadAndEndsInTheResultsTable()
		{
			// Back in the menu after a level (FromUI): the lobby's matching gives the player row 0. 90 points: tier E.
			StartSaved(true, ("Levels_NowGKStart", 13), ("CompetitivePoints", 90));
			Program.Input("UI Root/UI/MainInf/Btn/PK");
			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 2");
			FriendController[] f = UnityEngine.Object.FindObjectsOfType<FriendController>().OrderBy(x => x.properties.ID).ToArray();
			Assert.Equal(Enumerable.Range(1, 9), f.Select(x => x.properties.ID));
			Assert.Equal(CharacterManger.persondata.Skip(1).Select(p => p.Name), f.Select(x => x.properties.name));
			Assert.Equal("Friend", f[3].tag);
			Assert.Equal("Enemy", f[4].tag);

			// The player shoots rival 5, friend 1 shoots rival 6, rival 7's grenade kills the player.
			GameObject player = PlayerController.instance.gameObject;
			f[4].GetComponent<DamageController>().ReceiveDamage(new DamageConfig(player, player, null, Vector3.forward, Vector3.zero, 100000, 1));
			f[5].GetComponent<DamageController>().ReceiveDamage(new DamageConfig(f[0].gameObject, f[0].gameObject, null, Vector3.forward, Vector3.zero, 100000, 1));
			PlayerController.instance.DamageFromGrenade(new DamageConfig(f[6].gameObject, f[6].gameObject, null, Vector3.forward, Vector3.zero, 100000, 1));
			string hud = Program.Input("wait 1");
			Assert.Contains("UI Root/MainUI/PvPTime/MyNumber: 2", hud);
			Assert.Contains("UI Root/MainUI/PvPTime/EnemyNumber: 1", hud);
			Assert.Contains("UI Root/PvPResurgenceUI/number: 4", hud);
			// Rival 5's tree on its death: a revive box that calls the wave tree back after 3 s.
			CreateReviveBox box = new CreateReviveBox { sTarget = new SharedGameObject(), sId = new SharedInt { Value = 5 }, sTimer = new SharedFloat { Value = 3f }, sFlag = new SharedInt { Value = 1 } };
			box.Owner = f[4].m_tree;
			box.OnStart();
			box.OnUpdate();
			Program.Input("wait 5");
			Assert.Equal(PlayerController.instance.properties.maxHp, Hp);
			Assert.False(f[4].properties.isDead);
			Assert.Equal(f[4].properties.maxHp, f[4].properties.hp);
			Assert.True(f[5].properties.isDead);

			string table = Program.Input("UI Root/MainUI/PvPTime");
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/Name: 李强", table);
			Assert.Contains(END + "KillNumber/Label: 1", table);
			Assert.Contains(END + "DieNumber/Label: 1", table);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#2/Name: " + f[0].properties.name, table);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#2/KillNumber: 1", table);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#8/KillNumber: 1", table);
			Program.Input(END + "LabelButton");
			Assert.Null(Program.Find("UI Root/PvPEndUI"));

			// The round's time runs out: 2 kills to 1 win it; the winners' rows get +30, the rivals' -10.
			string end = Program.Input("wait 180");
			Assert.Contains(END + "PointNumber/Label: 30", end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/PointNumber: +30", end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#6/Name: " + f[4].properties.name, end);
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)#6/PointNumber: -10", end);
			// The win in the lobby: 120 points (tier D from 100), a crate in the empty slot; role info counts it.
			string lobby = Program.Input(END + "Sure");
			Assert.Contains("UI Root/UI/PKUI/right/jifen: 积分:120", lobby);
			Assert.Contains("UI Root/UI/PKUI/right/name1: D级战场", lobby);
			Assert.Contains("UI Root/UI/PKUI/box1/box/notopen/time: 15分钟后开启", lobby);
			Assert.Equal((1, 1, 120), (PlayerPrefs.GetInt("PvPNumber"), SaveLoad.PKLevel, PlayerPrefs.GetInt("CompetitivePoints")));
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
			// No kills when the time runs out: the round is lost, the player's row -10.
			Assert.Contains(END + "Grid/PVPEndPerson(Clone)/PointNumber: -10", Program.Input("wait 182"));
			Assert.Contains("UI Root/UI/PKUI/right/jifen: 积分:0", Program.Input(END + "Sure"));
			Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("CompetitivePoints"), PlayerPrefs.GetInt("PvPFail"), SaveLoad.CarePackage1));
			string info = Program.Input("UI Root/UI/TopBar/TX");
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Info/PVPFail: 1", info);
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Info/PVPWin: 50%", info);
		}
	}
}
