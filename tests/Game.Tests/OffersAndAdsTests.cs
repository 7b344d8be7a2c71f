// Paid offers, reward ads, more-apps banner, CD key, top-up rebate, card flip: through the
// billing, ads and more-apps stand-ins (unpaid, nothing shown unless a test says so).
using System;
using GSM.MoreAppsPage;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class OffersAndAdsTests : IDisposable
	{
		/// <summary>
		/// xUnit calls Dispose after each test, so a PayNext, RewardNext, listed app or CD key set
		/// by one test does not reach the next.
		/// </summary>
		public void Dispose()
		{
			BillingService.PayNext = false;
			AdService.RewardNext = false;
			MoreAppHandler.currentDesc = new MoreAppHandler.MoreAppsDescriptor();
			MoreAppHandler.updatesChecked = false;
			MoreAppMnager.AppNumber = 0;
			SaveLoad.CDKey = "";
		}

		[Fact]
		public void ShopPacksAnswerUnpaidAndAPaidPackIsGranted()
		{
			// A new save: 100 diamonds and 5000 gold, the baseline for the asserts below.
			Play.OnMain();
			Program.Input("UI Root/UI/TopBar/Diamond/Add");
			Assert.Contains("UI Root/UI/TopUpUI/ADTS(Clone)/Label: 观看视频即可免费获得钻石！", Program.Screen());
			// With PayNext false, billing is unpaid: neither pack closes the shop or opens the TS
			// award popup.
			Program.Input("UI Root/UI/TopUpUI/bg/diamondScroll/Scroll View/Grid/30/buy");
			Program.Input("UI Root/UI/TopUpUI/bg/gold");
			Program.Input("UI Root/UI/TopUpUI/bg/goldScroll/Scroll View/Grid/50/buy");
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			Assert.Null(Program.Find("UI Root/UI/TS"));
			// The gift icon's first top-up pack: its buy closes it, unpaid.
			Program.Input("UI Root/UI/MainInf/Tubiao/TuBiao");
			Program.Input("SMSsuccess/60(Clone)/Buy");
			Assert.Null(Program.Find("SMSsuccess/60(Clone)"));
			// The unpaid gift pack leaves diamonds, gold and weapon[16, 7] untouched.
			Assert.Equal(100, SaveLoad.diamond);
			Assert.Equal(5000, SaveLoad.gold);
			Assert.Equal(0, SaveLoad.weapon[16, 7]);

			// The next purchase is paid: the 30 pack grants 540, 100 + 540 = 640, AddDiamond
			// records 540 of top-up and the shop closes.
			BillingService.PayNext = true;
			Program.Input("UI Root/UI/TopUpUI/bg/diamond");
			Program.Input("UI Root/UI/TopUpUI/bg/diamondScroll/Scroll View/Grid/30/buy");
			Assert.Contains("UI Root/UI/TS/bg/name: 【钻石】 X540", Program.Screen());
			Assert.Null(Program.Find("UI Root/UI/TopUpUI"));
			Assert.Equal(640, SaveLoad.diamond);
			Assert.Equal(540, PlayerPrefs.GetInt("AddDiamond"));
		}

		[Fact]
		public void BattleNotEnoughDiamondsPromptBuysNothing()
		{
			// Zero grenades and 30 diamonds, so the grenade pack's 40 cannot be paid.
			Play.OnMain(() => { PlayerPrefs.SetInt("Grenades", 0); PlayerPrefs.SetInt("diamond", 30); });
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg1/1");
			Program.Input("UI Root/UI/Levels/GK/Start");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 2");
			// The grenade pack wants 40 diamonds: with 30 its sure opens the prompt's 15-yuan offer of 170 diamonds.
			Program.Input("UI Root/MainUI/BottomLeft/shoulei");
			// Path prefix of the diamond prompt that replaces the billing prompt.
			string d = "UI Root/Diamond/PromptUI/Diamond/";
			Assert.Contains(d + "Label: 钻石不足，是否花费15元立即购买170钻石。", Program.Input("UI Root/MainUI/Billing/PromptUI/BG/BG/Button/sure"));
			// Its confirm grants nothing (the prompt stays); close hides it.
			Assert.Contains(d + "Diamond/Label: 170", Program.Input(d + "Button/sure"));
			Program.Input(d + "Button/close");
			Assert.Null(Program.Find("UI Root/Diamond"));
			// Reloading from PlayerPrefs checks the saved values, not only memory: 30 diamonds, 0
			// grenades, AddDiamond 0.
			SaveLoad.Load();
			Assert.Equal((30, 0, 0), (SaveLoad.diamond, SaveLoad.Grenades, SaveLoad.AddDiamond));
		}

		[Fact]
		public void GiftIconHidesWhenAllThreePackWeaponsAreDone()
		{
			Play.OnMain(() =>
			{
				// Star level 9 on weapons 7, 15 and 16; with all three, Tubiao is absent from the
				// main page.
				foreach (int i in new[] { 7, 15, 16 })
					PlayerPrefs.SetInt("weaponStar" + i, 9);
			});
			Assert.Null(Program.Find("UI Root/UI/MainInf/Tubiao"));
		}

		[Fact]
		public void CardFlipAfterAWonLevel()
		{
			// Level 1 is played until WaveManager reports game over.
			PlayerActionTests.StartLevel();
			Play.ClearWaves();
			string card = "UI Root/TurnoverUI/Panel/Grid/TurnoverSprite(Clone)";
			// Card #5 shows 220 gold, and flipping card #2 awards 220: 5000 + 220 = 5220.
			Assert.Contains(card + "#5/Label: 金币X220", Program.Input("wait 1"));
			Program.Input(card + "#2");
			Program.Input("wait 2");
			Assert.Contains("UI Root/TurnoverUI/Panel/TS(Clone)/bg/name: 【金币】 X220", Program.Screen());
			Program.Input("UI Root/TurnoverUI/Panel/TS(Clone)/bg/sure");
			// The other cards turn to the free pattern's fixed rewards; a turned card is not flipped again.
			Assert.Contains("UI Root/TurnoverUI/Panel/Title: 点击【全部获取】，即可获得全部金币,本次免费。", Program.Input("wait 1"));
			// Pressing the turned card again opens no popup; card #3 shows 370.
			Assert.Contains(card + "#3/Label: 金币X370", Program.Input(card + "#2"));
			Assert.Null(Program.Find("UI Root/TurnoverUI/Panel/TS(Clone)"));
			Assert.Equal(5220, SaveLoad.gold);
			// Get all: the row's 1780 gold, then the page gives way to the success page.
			Assert.Contains("UI Root/TurnoverUI/Panel/TS(Clone)/bg/name: 【金币】 X1780", Program.Input("UI Root/TurnoverUI/Panel/Get"));
			// Get all adds 1780: 5220 + 1780 = 7000.
			Assert.Equal(7000, SaveLoad.gold);
			Program.Input("UI Root/TurnoverUI/Panel/TS(Clone)/bg/sure");
			Assert.Null(Program.Find("UI Root/TurnoverUI"));
			Assert.NotNull(Program.Find("UI Root/SuccessUI"));
		}

		[Fact]
		public void ShopAdButtonsGrantOnlyAWatchedVideo()
		{
			Play.OnMain();
			Program.Input("UI Root/UI/TopBar/Gold/Add");
			// With RewardNext false the ad grants nothing: no popup, gold stays 5000.
			Program.Input("UI Root/UI/TopUpUI/bg/AD/Grid/AD1");
			Assert.Null(Program.Find("UI Root/UI/TS"));
			Assert.Equal(5000, SaveLoad.gold);

			// A watched ad: AD2 awards 2 diamonds, saved as 100 + 2 = 102.
			AdService.RewardNext = true;
			Program.Input("UI Root/UI/TopUpUI/bg/AD/Grid/AD2");
			Assert.Contains("UI Root/UI/TS/bg/name: 【钻石】 X2", Program.Screen());
			Assert.Equal(102, PlayerPrefs.GetInt("diamond"));
		}

		[Fact]
		public void MoreAppsBannerOnlyWhenAnAppIsListed()
		{
			Play.Start();
			Assert.Null(Program.Find("UI Root/UI/MoreApp/MoerButton0"));

			bool opened = false;
			// The listing is added before the relaunch, and the banner button is then found on the
			// relaunched title.
			MoreAppHandler.AddApp("com.example.game", () => opened = true);
			Play.Relaunch();
			Program.Input("UI Root/UI/MoreApp/MoerButton0");
			Assert.NotNull(Program.Find("UI Root/UI/MoreApp/Panel/AppBG"));
			Program.Input("UI Root/UI/MoreApp/Panel/AppBG/AppContent");
			Assert.True(opened);
			Assert.Null(Program.Find("UI Root/UI/MoreApp/Panel/AppBG"));
			// Opening the listed app runs its callback, closes the panel and records the pair
			// ShareGame_<id> = "1".
			Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("ShareGame_com.example.game", "1"), DCEvent.Recorded);
		}

		[Fact]
		public void CDKeyEmptyReusedAndUnknownCodesAreRefused()
		{
			// OLD123 is saved as the last redeemed code; the first GetAward sends an empty label
			// and is refused.
			Play.OnMain(() => PlayerPrefs.SetString("CDKey", "OLD123"));
			Program.Input("UI Root/UI/MainInf/Btn/CDKey");
			Program.Input("UI Root/UI/CDKeyUI(Clone)/GetAward");
			Assert.Contains("UI Root/ADTS(Clone)/Label: 兑换码无效！", Program.Screen());
			// The page closes and opens anew; the code redeemed last time is refused before any download.
			Program.Input("wait 2");
			Program.Input("UI Root/UI/CDKeyUI(Clone)/Close");
			Program.Input("UI Root/UI/MainInf/Btn/CDKey");
			// An input of the form "path = text" sets that label's text.
			Program.Input("UI Root/UI/CDKeyUI(Clone)/Show/Label = OLD123");
			Program.Input("UI Root/UI/CDKeyUI(Clone)/GetAward");
			Assert.Contains("UI Root/ADTS(Clone)/Label: 兑换码无效！", Program.Screen());
			// A new code goes to the server, which has no codes: refused, no reward.
			Program.Input("wait 2");
			Program.Input("UI Root/UI/CDKeyUI(Clone)/Show/Label = NEW456");
			Program.Input("UI Root/UI/CDKeyUI(Clone)/GetAward");
			Assert.Contains("UI Root/ADTS(Clone)/Label: 兑换码无效！", Program.Screen());
			Assert.Null(Program.Find("UI Root/UI/TS"));
			Assert.Equal(100, SaveLoad.diamond);
			// A refused code pays nothing and leaves the saved code OLD123.
			Assert.Equal("OLD123", PlayerPrefs.GetString("CDKey"));
		}

		[Fact]
		public void RebateClaimsOnceWhenReachedElseOpensTheShop()
		{
			// 150 diamonds of top-up saved.
			Play.OnMain(() => PlayerPrefs.SetInt("AddDiamond", 150));
			Program.Input("UI Root/UI/MainInf/Btn/Welfare");
			Program.Input("UI Root/UI/Welfare/Tabs/FL");
			string card = "UI Root/UI/Welfare/FL/Scroll View/Grid/FLCard(Clone)";
			Program.Input(card + "/BtnTopUp");
			Assert.Contains("UI Root/UI/TS/bg/name: 【钻石】 X10", Program.Screen());
			Program.Input("UI Root/UI/TS/bg/sure");
			// The first card pays once; card #2 then pays 15: 100 + 10 + 15 = 125, with buyLQ0 and
			// buyLQ1 set.
			Program.Input(card + "/BtnTopUp");
			Program.Input(card + "#2/BtnTopUp");
			Assert.Equal(125, SaveLoad.diamond);
			Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefs.GetInt("buyLQ0"), PlayerPrefs.GetInt("buyLQ1"), PlayerPrefs.GetInt("buyLQ2") });
			// Card #3 needs 200 and shows 150 / 200; pressing it opens the shop instead of paying.
			Assert.Contains(card + "#3/TopUpNum: 150 / 200", Program.Screen());
			Assert.Null(Program.Find("UI Root/UI/TopUpUI"));
			Program.Input(card + "#3/BtnTopUp");
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
		}
	}
}
