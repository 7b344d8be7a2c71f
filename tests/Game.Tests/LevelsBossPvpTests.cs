// Level select, chapter star boxes, sweep, boss challenge, PvP arena.
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LevelsBossPvpTests
	{
		const string GK = "UI Root/UI/Levels/GK/";

		/// <summary> A saved player past the tutorial (today signed in, no guide waiting) with these values, on the main page. </summary>
		static void StartSaved(params (string key, int value)[] prefs)
		{
			// Play.Saved writes the given pairs before it runs SignedInToday, so SignedInToday's
			// own keys (isSD, isOpenBoss, the sign-in counters and date) win over a pair of the
			// same name passed here.
			Play.Saved(Play.SignedInToday, prefs);
			Program.Input("UI Root/UI/Logo/Panel/start");
		}

		/// <summary>
		/// Builds the star keys for the first levels, three per level, each set to 1: the level
		/// index is i / 3 and the star slot is i % 3, so Stars(2) yields Xingxing0_0 to Xingxing0_2
		/// and Xingxing1_0 to Xingxing1_2.
		/// </summary>
		static (string, int)[] Stars(int levels)
		{
			// Zero levels gives an empty array, which leaves every star unset.
			var stars = new (string, int)[levels * 3];
			for (int i = 0; i < stars.Length; i++)
				stars[i] = ("Xingxing" + i / 3 + "_" + i % 3, 1);
			return stars;
		}

		[Fact]
		public void LevelSelectShowsProgressStarsLockedPagesHardAndSpecialLevels()
		{
			// Progress 3, three stars on level 1 (Xingxing0_*) and a single star on level 2
			// (Xingxing1_0).
			StartSaved(("Levels_NowGKStart", 3), ("Xingxing0_0", 1), ("Xingxing0_1", 1), ("Xingxing0_2", 1), ("Xingxing1_0", 1));
			Assert.Contains(GK + "right/GkNumber/Label: 第1—3关", Program.Input("UI Root/UI/MainInf/Btn/CG"));
			// Pressing level 2 narrows the range label to 第1—2关.
			Assert.Contains(GK + "right/GkNumber/Label: 第1—2关", Program.Input(GK + "QY/Bg1/2"));
			// With level 2 selected, its one saved star puts Sprite1 in the container but no
			// Sprite2.
			Assert.NotNull(Program.Find(GK + "right/Container/Sprite1"));
			Assert.Null(Program.Find(GK + "right/Container/Sprite2"));
			// Level 1's third star uses sprite 星1 because Xingxing0_2 is set.
			Assert.Equal("星1", Program.Find(GK + "QY/Bg1/1/star/3").GetComponent<UISprite>().spriteName);
			// Level 5 is still locked: pressing it selects nothing; nor does a locked chapter page start.
			Assert.Contains(GK + "right/GkNumber/Label: 第1—2关", Program.Input(GK + "QY/Bg1/5"));
			// The next chapter page shows its box counter at 【0/15】; Start on that page must leave
			// WeaponUI unopened.
			Assert.Contains(GK + "QY/box/txt: 【0/15】", Program.Input(GK + "QY/right"));
			Program.Input(GK + "Start");
			Assert.Null(Program.Find("UI Root/UI/WeaponUI"));
			// Turn back to the first page before the hard-mode checks.
			Program.Input(GK + "QY/left");

			// In hard mode the range is only 第1—1关 with 140 EXP, and level 2's button takes the
			// btn_gk_pt2 sprite.
			string hard = Program.Input(GK + "QY/KN");
			Assert.Contains(GK + "right/GkNumber/Label: 第1—1关", hard);
			Assert.Contains(GK + "right/Scroll View/Grid/EXP/shu: 140", hard);
			Assert.Equal("btn_gk_pt2", Program.Find(GK + "QY/Bg1/2").GetComponent<UISprite>().spriteName);
			Program.Input(GK + "QY/PT");
			// The special panel's label counts 3/3, and entry 62 shows its unlock label instead of
			// starting.
			Assert.Contains(GK + "right/GkNumber/Label: 致命空袭(3/3)", Program.Input(GK + "Panel/TSButton"));
			Assert.Contains(GK + "TSGK/62/label/Label: 5级开启", Program.Input(GK + "TSGK/62"));
			Assert.DoesNotContain("百步穿杨", Program.Screen());

			// Back in normal mode, level 2 starts: WeaponUI opens, ButtonClick.Level_G becomes 2
			// and Level_Z 1.
			Program.Input(GK + "Panel/PTButton");
			Program.Input(GK + "QY/Bg1/2");
			Program.Input(GK + "Start");
			Assert.NotNull(Program.Find("UI Root/UI/WeaponUI"));
			Assert.Equal(2, ButtonClick.Level_G);
			Assert.Equal(1, ButtonClick.Level_Z);

			// Past progress 4 the chapter's special level shows; its panel opens, and Start its weapons page.
			StartSaved(("Levels_NowGKStart", 8));
			// StartSaved begins a fresh save, so nothing from the first half carries over.
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Assert.Contains(GK + "right/GkNumber/Label: 特殊关卡(3/3)", Program.Input(GK + "QY/Bg1/31"));
			Program.Input(GK + "Start");
			Assert.NotNull(Program.Find("UI Root/UI/WeaponUI"));
			// Starting from the special panel sets SaveLoad.TSGK.
			Assert.True(SaveLoad.TSGK);
		}

		[Fact]
		public void ChapterBoxPaysDiamondsOnceWhenEnoughStars()
		{
			// Fifteen stars over levels 0 to 4 plus progress 7; the list is needed because
			// StartSaved takes one params array.
			var prefs = new System.Collections.Generic.List<(string, int)>(Stars(5)) { ("Levels_NowGKStart", 7) };
			StartSaved(prefs.ToArray());
			// The select opens on a page whose box counts 0 of 15.
			Assert.Contains(GK + "QY/box/txt: 【0/15】", Program.Input("UI Root/UI/MainInf/Btn/CG"));
			Assert.Contains("当前还需获得15★", Program.Input(GK + "QY/box"));
			Assert.Contains(GK + "Award/sure/Label: 确定", Program.Screen());
			// Here the box's sure only closes the popup: diamonds stay at the new save's 100.
			Program.Input(GK + "Award/sure");
			Assert.Equal(100, SaveLoad.diamond);

			// Turning to the page with the five starred levels makes its box claimable.
			Assert.Contains(GK + "QY/box/txt: 【可领取】", Program.Input(GK + "QY/left"));
			Assert.Contains(GK + "Award/sure/Label: 立即领取", Program.Input(GK + "QY/box"));
			string claimed = Program.Input(GK + "Award/sure");
			Assert.Contains("UI Root/UI/TS/bg/name: 【钻石】 X30", claimed);
			Assert.Contains(GK + "QY/box/txt: 【已领取】", claimed);
			// 100 + 30 = 130, and ZJaward0 stores the claim for chapter 0.
			Assert.Equal(130, SaveLoad.diamond);
			Assert.Equal(1, PlayerPrefs.GetInt("ZJaward0"));
			Program.Input("UI Root/UI/TS/bg/sure");
			Assert.Contains("钻石奖励已领取", Program.Input(GK + "QY/box"));
			// A second claim pays nothing: diamonds stay 130.
			Program.Input(GK + "Award/sure");
			Assert.Equal(130, SaveLoad.diamond);
		}

		[Fact]
		public void SweepNeedsThreeStarsAndSpendsATicketAndEnergy()
		{
			// The first sweep: the guide's line on sweeping shows until the sweep page is closed, also after a restart.
			Play.Saved(() => { Play.SignedInToday(); PlayerPrefs.SetInt("isSD", 0); }, ("Levels_NowGKStart", 3), ("Xingxing0_0", 1), ("Xingxing0_1", 1), ("Xingxing0_2", 1), ("Xingxing1_0", 1));
			// SignedInToday sets isSD to 1 and the action then sets it back to 0, so the sweep
			// notice is pending on this save.
			Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.Contains("UI Root/UI/DialogueUI/dialogue/txt: 关卡已经三星通关，您可以选择扫荡关卡！", Program.Input("UI Root/UI/MainInf/Btn/CG"));
			// Level 2 has one star, so SD opens the TS prompt instead of the sweep page.
			Program.Input(GK + "QY/Bg1/2");
			Program.Input(GK + "SD");
			Assert.NotNull(Program.Find("UI Root/UI/Levels/TS"));
			Assert.Null(Program.Find("UI Root/UI/Levels/SD"));

			Program.Input(GK + "QY/Bg1/1");
			// Level 1 has three stars: the sweep page opens with 5 tickets.
			Assert.Contains("UI Root/UI/Levels/SD/QU/number: 5", Program.Input(GK + "SD"));
			Program.Input("UI Root/UI/Levels/SD/SDY");
			string swept = Program.Input("wait 2");
			Assert.Contains("/SDJL/Label: 第1次扫荡奖励", swept);
			Assert.Contains("UI Root/UI/Levels/SD/QU/number: 4", swept);
			// One sweep takes a ticket (5 → 4) and raises gold from 5000 to 5350.
			Assert.Equal((4, 24, 5350, 1), (SaveLoad.SDJ, SaveLoad.energy, SaveLoad.gold, SaveLoad.SDGK));
			Assert.Equal(4, PlayerPrefs.GetInt("SDJ"));
			// Ten sweeps need ten tickets: the buy prompt opens for tickets instead.
			Program.Input("UI Root/UI/Levels/SD/SDQ");
			Assert.NotNull(Program.Find("UI Root/UI/PromptUI"));
			// The buy prompt is for sweep tickets, and the 4 tickets stay unspent.
			Assert.Equal("扫荡券", TopBar.addType);
			Assert.Equal(4, SaveLoad.SDJ);
			Program.Input("UI Root/UI/Levels/SD/close");
			// After closing the sweep page, a relaunch must not bring the notice back.
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.DoesNotContain("DialogueUI", Program.Input("UI Root/UI/MainInf/Btn/CG"));
		}

		[Fact]
		public void BossChallengeFreeOrPaidAfterCooldownLoadsTheBossMap()
		{
			// Unix seconds, the unit the boss and crate timers are saved in.
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// 8 diamonds, boss 2 challenged 100 s ago (bossMode1 and BossOpenTime1), and 4Weapon7
			// set.
			StartSaved(("Levels_NowGKStart", 19), ("diamond", 8), ("bossMode1", 1), ("BossOpenTime1", now - 100), ("4Weapon7", 1));
			string first = Program.Input("UI Root/UI/MainInf/Btn/BOSS");
			Assert.Contains("UI Root/UI/BossUI/left/grade/name: 刺客", first);
			Assert.Contains("UI Root/UI/BossUI/left/txt: 免费挑战次数1/1", first);
			// Boss 2, still cooling down, shows 18分 and a price of 10 diamonds instead of a free
			// count.
			string second = Program.Input("UI Root/UI/BossUI/left/right");
			Assert.Contains("UI Root/UI/BossUI/left/txt: 18分", second);
			Assert.Contains("UI Root/UI/BossUI/Panel/right/challenge/Sprite/Label2/Label: 10", second);
			// 8 diamonds do not pay boss 2's 10: the top-up page opens.
			Program.Input("UI Root/UI/BossUI/Panel/right/challenge/Sprite");
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			Assert.Null(Program.Find("UI Root/UI/WeaponUI"));
			// Boss 3 awards weapon 5, not owned (weapon 4 is): the award is the weapon itself.
			Assert.Contains("UI Root/UI/BossUI/Panel/right/award/type: 突击枪", Program.Input("UI Root/UI/BossUI/left/right"));

			// Two presses left go from boss 3 back to boss 1, whose challenge is free.
			Program.Input("UI Root/UI/BossUI/left/left");
			Program.Input("UI Root/UI/BossUI/left/left");
			Program.Input("UI Root/UI/BossUI/Panel/right/challenge/Sprite");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Assert.Equal("map2", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("bossMode0"));
			// The range tolerates the seconds the run takes; diamonds stay 8 because nothing was
			// paid.
			Assert.InRange(PlayerPrefs.GetInt("BossOpenTime0"), now, now + 60);
			Assert.Equal(8, SaveLoad.diamond);
		}

		[Fact]
		public void ArenaCratesTimeOrPayThenOpenAndTheMatchLoadsPvp()
		{
			// Crate 1 (silver, 60 minutes) started its countdown 10 minutes ago; crate 2 (bronze) waits.
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// Crate 1 (value 6) counting down since 600 s ago, crate 2 (value 1) waiting.
			StartSaved(("Levels_NowGKStart", 13), ("CarePackage1", 6), ("BoxOpenTime", now - 600), ("CarePackage2", 1));
			string lobby = Program.Input("UI Root/UI/MainInf/Btn/PK");
			Assert.Contains("UI Root/UI/PKUI/right/name1: E级战场", lobby);
			Assert.Contains("UI Root/UI/PKUI/box1/box/open/Label: X50可立即打开", lobby);
			Assert.Contains("UI Root/UI/PKUI/box2/box/notopen/time: 15分钟后开启", lobby);
			// Row 9 of the match grid has a non-empty label.
			Assert.Matches("PKUI/Matching/GridSure/9/Label: .+", lobby);
			// One crate counts down at a time.
			Assert.Contains("已有补给箱正在开启", Program.Input("UI Root/UI/PKUI/box2/box/Sprite"));
			Program.Input("UI Root/UI/PKUI/boxpopup/Close");
			// The refused crate keeps its value 1.
			Assert.Equal(1, SaveLoad.CarePackage2);

			Assert.Contains("花费50钻石立即打开？", Program.Input("UI Root/UI/PKUI/box1/box/Sprite"));
			Assert.Contains("UI Root/UI/PKUI/box1/box/open/Label: 可立即打开", Program.Input("UI Root/UI/PKUI/boxpopup/Sure"));
			// The instant open costs 50 of the save's 100 diamonds.
			Assert.Equal(50, SaveLoad.diamond);
			Program.Input("UI Root/UI/PKUI/box1/box/Sprite");
			Assert.Matches("PKUI/BoxEffects/award/bg/name: 【.+】", Program.Input("wait 3"));
			// Opening crate 1 clears its saved value to 0.
			Assert.Equal(0, PlayerPrefs.GetInt("CarePackage1"));
			Program.Input("UI Root/UI/PKUI/BoxEffects/award/bg/sure");
			Assert.Contains("开启需要15分钟", Program.Input("UI Root/UI/PKUI/box2/box/Sprite"));
			Assert.Contains("UI Root/UI/PKUI/box2/box/open/Label: X15可立即打开", Program.Input("UI Root/UI/PKUI/boxpopup/Sure"));
			// Starting crate 2's countdown shows the X15 price and saves its value as 5.
			Assert.Equal(5, PlayerPrefs.GetInt("CarePackage2"));

			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Assert.Equal("mapPVP", Application.loadedLevelName);
			// The match loads mapPVP and counts one played match in PvPNumber.
			Assert.Equal(1, PlayerPrefs.GetInt("PvPNumber"));
		}
	}
}
