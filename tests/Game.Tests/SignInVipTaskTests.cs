// Daily sign-in, streak and cumulative gifts, seven-day gifts, VIP, week/month cards, daily tasks.
using System;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SignInVipTaskTests
	{
		const string Welfare = "UI Root/UI/Welfare/";
		const string SignIn = "UI Root/UI/SignInUI/Panel/BG/";
		const string Sure = "UI Root/UI/TS/bg/sure";

		/// <summary> The game closed and started again on the same save, the same day. </summary>
		static void Relaunch()
		{
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.NotNull(Program.Find("UI Root/UI/MainInf"));
		}

		[Fact]
		public void DailySignInPaysTheNextDayOnceEvenOverARestart()
		{
			// Signed in once this month; a catch-up would need 20 diamonds.
			Play.OnMain(("NowSign", 1), ("diamond", 10));
			int sweep = SaveLoad.SDJ;
			Program.Input("UI Root/UI/MainInf/Btn/Welfare");
			Program.Input(Welfare + "Tabs/MR");
			string screen = Program.Input(Welfare + "MR/BG/QD");
			Assert.Contains("UI Root/UI/TS/bg/name: 【扫荡卷】 X2", screen);
			Assert.Contains(Welfare + "MR/BG/NowQd: 2次", screen);
			Assert.Equal(sweep + 2, SaveLoad.SDJ);
			Assert.Equal(2, PlayerPrefs.GetInt("NowSign"));
			Program.Input(Sure);
			Program.Input(Welfare + "MR/BG/QD");
			Program.Input(Welfare + "MR/BG/BQ");
			Relaunch();
			Program.Input("UI Root/UI/MainInf/Btn/Welfare");
			Program.Input(Welfare + "MR/BG/QD");
			Assert.Equal(sweep + 2, SaveLoad.SDJ);
			Assert.Equal(2, SaveLoad.NowSign);
			Assert.Equal(10, SaveLoad.diamond);
		}

		[Fact]
		public void StreakRewardAndCumulativeGiftAreClaimedOnce()
		{
			Play.OnMain(("lxqd", 2), ("AddUpSign", 2), ("SevenDaySign", 7));
			Program.Input("UI Root/UI/MainInf/Btn/Welfare");
			Program.Input(Welfare + "Tabs/LX");
			// Day 2 waits for day 1: the saved streak is a count of days claimed in order.
			Program.Input(Welfare + "LX/Scroll View/Grid/LXWP(Clone)#2/LQ");
			Assert.Equal(0, SaveLoad.NowLX);
			string screen = Program.Input(Welfare + "LX/Scroll View/Grid/LXWP(Clone)/LQ");
			Assert.Contains("UI Root/UI/TS/bg/name: 【金币】 X1000", screen);
			Assert.Contains(Welfare + "LX/Scroll View/Grid/LXWP(Clone)/LQ/Label1: 已领取", screen);
			Program.Input(Sure);
			Program.Input(Welfare + "LX/Scroll View/Grid/LXWP(Clone)/LQ");
			Assert.Equal(6000, SaveLoad.gold);
			Assert.Equal(1, PlayerPrefs.GetInt("NowLX"));

			// The month calendar: today's sign-in makes three days, enough for the first gift but not the second.
			Program.Input("UI Root/UI/TopBar/Return");
			Program.Input("UI Root/UI/MainInf/Btn/Sign");
			Program.Input(SignIn + "addup/SignIn/btnSign");
			Program.Input(Sure);
			Program.Input(SignIn + "addup/AddUp/btn2");
			Assert.Contains(SignIn + "addup/AddUp/btnLabel: 目标奖励未达成", Program.Screen());
			Program.Input(SignIn + "addup/AddUp/btn1");
			screen = Program.Input(SignIn + "addup/AddUp/btnGet");
			Assert.Contains(SignIn + "addup/AddUp/dayNum: 当前累计签到3天", screen);
			Assert.Contains(SignIn + "addup/AddUp/btnLabel: 目标奖励已领取", screen);
			Assert.Equal(1, SaveLoad.weapon[1, 7]);
			Assert.Equal(new[] { 1, 0, 0 }, SaveLoad.SignInGiftGet);

			// Last signed in on 30 November, started again on 1 December: the streak goes on across the month.
			SaveLoad.month = 11;
			SaveLoad.day = 30;
			SaveLoad.lxqd = 2;
			typeof(SaveLoad).GetMethod("NewDay", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new DateTime(2026, 12, 1) });
			Assert.Equal(3, PlayerPrefs.GetInt("lxqd"));
		}

		[Fact]
		public void SevenDayGiftOncePerDay()
		{
			Play.OnMain();
			Program.Input(SignIn + "7day/get");
			Assert.Contains("UI Root/UI/TS/bg/name: 【金币】 X2000", Program.Screen());
			Program.Input(Sure);
			Program.Input(SignIn + "7day/get");
			Assert.Equal(7000, SaveLoad.gold);
			Assert.Equal(1, PlayerPrefs.GetInt("SevenDaySign"));
			// The next day: the second gift is the sniper rifle 11.
			PlayerPrefs.SetString("LastGetTime", "");
			Relaunch();
			Assert.Contains("UI Root/UI/TS/bg/name: 【幽灵】X1", Program.Input(SignIn + "7day/get"));
			Assert.Equal(1, SaveLoad.weapon[10, 7]);
			Assert.Equal(2, SaveLoad.SevenDaySign);
		}

		[Fact]
		public void VipPageGiftAndDailyTierReward()
		{
			Play.OnMain(("vipNum", 2), ("AddDiamond", 500), ("SevenDaySign", 7));
			string screen = Program.Input("UI Root/UI/TopBar/VIP");
			Assert.Contains("UI Root/UI/VipUI/Left/TopUpBG/TopUpNum: 400", screen);
			Assert.Contains("UI Root/UI/TS/bg/name: 【夜鹰】X1", screen);
			Assert.Equal(1, SaveLoad.weapon[9, 7]);
			Program.Input(Sure);
			Program.Input("UI Root/UI/VipUI/Right/Buy");
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			Assert.Equal(100, SaveLoad.diamond);
			// A top-up of 540 on the page reaches tier 3 (900 in all): its level-up gives 20 energy.
			BillingService.PayNext = true;
			Program.Input("UI Root/UI/TopUpUI/bg/diamond");
			Program.Input("UI Root/UI/TopUpUI/bg/diamondScroll/Scroll View/Grid/30/buy");
			Assert.Contains("UI Root/UI/TopBar/Energy/Label: 50/36", Program.Input("wait 1"));
			Assert.Equal(3, PlayerPrefs.GetInt("vipNum"));
			Program.Input(Sure);

			Program.Input("UI Root/UI/TopBar/Return");
			Program.Input("UI Root/UI/MainInf/Btn/Welfare");
			Program.Input(Welfare + "Tabs/VIP");
			// Tier 2 waits for tier 1: the day's claims are saved as a count.
			Program.Input(Welfare + "VIP/Scroll View/Grid/VipWP(Clone)#2/LQ");
			Assert.Equal(0, SaveLoad.YLQVIP);
			Program.Input(Welfare + "VIP/Scroll View/Grid/VipWP(Clone)/LQ");
			Program.Input(Sure);
			Program.Input(Welfare + "VIP/Scroll View/Grid/VipWP(Clone)/LQ");
			Assert.Equal(5500, SaveLoad.gold);
			Assert.Equal(1, PlayerPrefs.GetInt("YLQVIP"));
		}

		[Fact]
		public void WeekCardAnswersUnpaidMonthCardPaysTodayOnce()
		{
			Play.OnMain(("GetMonthCardNum", 0));
			Program.Input(SignIn + "btnVipWeek");
			Program.Input(SignIn + "vipWeek/get");
			Assert.Contains(SignIn + "vipWeek/get/Label: 立即抢购", Program.Screen());
			Assert.Equal(-1, SaveLoad.GetWeekCardNum);
			Program.Input(SignIn + "btnVipMonth");
			string screen = Program.Input(SignIn + "vipMonth/get");
			Assert.Contains("UI Root/UI/TS/bg/name: 【钻石】 X100", screen);
			Program.Input(Sure);
			Program.Input(SignIn + "vipMonth/get");
			Assert.Equal(200, SaveLoad.diamond);
			Assert.Equal(1, PlayerPrefs.GetInt("GetMonthCardNum"));
			Assert.Equal(1, PlayerPrefs.GetInt("IsGetTodayMonthCard"));
		}

		[Fact]
		public void DailyTaskPaysOnlyWhenBothGoalsAreMet()
		{
			// In a PvP round the allies' kills are not the player's; his grenades' kills count, and are saved.
			Play.Saved(Play.SignedInToday, ("SevenDaySign", 7), ("Levels_NowGKStart", 13), ("Grenades", 30));
			GameConst.FromUI = true;
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/MainInf/Btn/PK");
			Program.Input("UI Root/UI/PKUI/right/btnGO");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			for (int i = 0; i < 60 && PlayerPVPData.PlayerNumber == 0; i++)
			{
				Program.Input("wait 1");
			}
			Assert.Equal((0, 0), (CharacterManger.persondata[0].KillNumber, SaveLoad.JSSL));
			for (int i = 0; i < 30 && CharacterManger.persondata[0].KillNumber == 0; i++)
			{
				Program.Input("UI Root/MainUI/BottomLeft/shoulei");
				Program.Input("UI Root/MainUI/BottomRight/Attack");
				Program.Input("wait 1");
			}
			int kills = CharacterManger.persondata[0].KillNumber;
			Assert.True(kills > 0 && kills < PlayerPVPData.PlayerNumber);
			Assert.Equal(kills, SaveLoad.JSSL);
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/start");

			const string task = "UI Root/UI/TaskUI/Scroll View/RWK(Clone)/";
			Program.Input("UI Root/UI/MainInf/Btn/Task");
			Assert.Contains(task + "Trsl1: " + kills + "/20", Program.Screen());
			Program.Input(task + "getW");
			Assert.Equal(5000, SaveLoad.gold);
			// A battle's kills and head shots count towards the first task; with a grenade bought (the round's were
			// thrown), the fourth is met too, and both are claimed in one visit.
			Program.Input("UI Root/UI/TopBar/Return");
			SaveLoad.JSSL = 20;
			SaveLoad.BTSL = 10;
			SaveLoad.GMSL = 1;
			Program.Input("UI Root/UI/MainInf/Btn/Task");
			int chip = SaveLoad.chip;
			string screen = Program.Input(task + "getW");
			Assert.Contains("UI Root/UI/TS/bg/name: 【金币】 X1000", screen);
			Assert.Contains(task + "getW/Label1: 已领取", screen);
			Assert.Equal(6000, SaveLoad.gold);
			Assert.Equal(chip + 5, SaveLoad.chip);
			Assert.Equal(1, PlayerPrefs.GetInt("dayTask0"));
			while (Program.Find(Sure) != null)
				Program.Input(Sure);
			Assert.Contains("UI Root/UI/TS/bg/name: 【金币】 X500", Program.Input("UI Root/UI/TaskUI/Scroll View/RWK(Clone)#4/getW"));
			Assert.Equal(6500, SaveLoad.gold);
		}
	}
}
