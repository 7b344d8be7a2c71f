// Level start, arsenal, weapon upgrades, armour, item shop, lucky draw.
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WeaponsAndShopTests
	{
		/// <summary>
		/// Path of the weapon card clone in the arsenal grid; the tests append child names to press
		/// its buy button or show its details.
		/// </summary>
		const string Card = "UI Root/UI/StoreUI/WeaponScroll/Scroll View/Grid/WeaponCard(Clone)";

		[Fact]
		public void ChallengeSpendsEnergyAndLoadsTheLevel()
		{
			// Each test starts from the main menu; tuples passed in other tests give starting save
			// values, as the gold checks show: 20000 less the 12000 price leaves 8000.
			Play.OnMain();
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg1/1");
			Program.Input("UI Root/UI/Levels/GK/Start");
			Assert.Contains("UI Root/UI/WeaponUI/MainWeapon/Name/Name: 【 猎豹 】", Program.Screen());
			Program.Input("UI Root/UI/WeaponUI/ExchangeWeapon");
			Assert.Contains("UI Root/UI/WeaponUI/MainWeapon/Name/Name: 【 AWM 】", Program.Screen());
			Program.Tap("UI Root/UI/WeaponUI/Challenge");
			Assert.Contains("UI Root/UI/Loading/TI: " + Loading.titx, Program.Screen());
			// Running 0.1 seconds lets the loading screen finish its switch to the map1 scene.
			Program.Run(0.1f);
			Assert.Equal("map1", Application.loadedLevelName);
			Assert.Equal(24, PlayerPrefs.GetInt("energy"));
			// The earlier ExchangeWeapon press made AWM the main weapon, which is saved as
			// useWeapon1 = 9.
			Assert.Equal(9, PlayerPrefs.GetInt("useWeapon1"));
		}

		[Fact]
		public void ArsenalBuysEquipsAndShowsAWeapon()
		{
			Play.OnMain(("useWeapon1", 2), ("2Weapon7", 1), ("1Weapon7", 0), ("gold", 20000));
			Program.Input("UI Root/UI/MainInf/Btn/Shop");
			Assert.Contains(Card + "/BtnRight/buy/Gold: 12000", Program.Screen());
			// The first press buys the weapon: 1Weapon7 goes from 0 to 1 and gold drops from 20000
			// to 8000.
			Program.Input(Card + "/BtnRight");
			Assert.Equal(8000, SaveLoad.gold);
			Assert.Equal(1, PlayerPrefs.GetInt("1Weapon7"));
			// Pressing the same button again, now that the weapon is owned, equips it and sets
			// useWeapon1 to 1.
			Program.Input(Card + "/BtnRight");
			Assert.Equal(1, PlayerPrefs.GetInt("useWeapon1"));
			Program.Input(Card + "/Weapon");
			string screen = Program.Screen();
			Assert.Contains("UI Root/UI/StoreUI/WeaponShow/state: 武器当前属性", screen);
			Assert.Contains("UI Root/UI/StoreUI/WeaponShow/HZL/Label: 0.6", screen);
		}

		[Fact]
		public void UpgradePromoteAndResetAWeapon()
		{
			Play.OnMain(("weaponDebris0", 12), ("gold", 2500));
			string s = "UI Root/UI/StrengthenUI/";
			Program.Input("UI Root/UI/MainInf/Btn/Shop");
			// With this save, the card's right button leads to the strengthen page.
			Program.Input(Card + "/BtnRight");
			Program.Input(s + "WeaponShow/Component/Sights");
			// One upgrade costs 1000 gold (2500 to 1500) and lifts the sights' crit rate from 5%
			// to 6%.
			Program.Input(s + "Attribute/Upgrade");
			Assert.Contains(s + "Attribute/Part/Now: 暴击率 6%", Program.Screen());
			Assert.Equal(1500, SaveLoad.gold);
			Assert.Equal(4, SaveLoad.chip);
			// 2000 gold for the next level: not enough, the top-up page opens.
			Program.Input(s + "Attribute/Upgrade");
			Assert.Equal(1500, SaveLoad.gold);
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			// Promotion raises weaponStar0 to 2 and spends 10 debris, from 12 down to 2.
			Program.Input(s + "Attribute/jinjie");
			Assert.Equal(2, PlayerPrefs.GetInt("weaponStar0"));
			Assert.Equal(2, PlayerPrefs.GetInt("weaponDebris0"));
			Program.Input(s + "Attribute/Reset");
			// The reset takes effect only after ResetUI/sure; it returns crit to 5% and the
			// upgrade level label to 1.
			Program.Input(s + "ResetUI/sure");
			Assert.Contains(s + "Attribute/Part/Now: 暴击率 5%", Program.Screen());
			Assert.Contains(s + "Attribute/Upgrade/Sprite/Label: 1", Program.Screen());
		}

		[Fact]
		public void ArmourPiecesAreBoughtWithGold()
		{
			Play.OnMain(("gold", 1200));
			string w = "UI Root/UI/WeaponUI/";
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Program.Input("UI Root/UI/Levels/GK/QY/Bg1/1");
			Program.Input("UI Root/UI/Levels/GK/Start");
			// Pieces 1 and 2 together cost 1000 gold (1200 to 200); piece 3 is then unaffordable,
			// so it stays unequipped and the top-up page opens.
			Program.Input(w + "equip/1");
			Program.Input(w + "EquipShow/1/ZB");
			Program.Input(w + "EquipShow/2/ZB");
			Program.Input(w + "EquipShow/3/ZB");
			Assert.Contains(w + "EquipShow/2/ZB/Label: 已装备", Program.Screen());
			Assert.Contains(w + "EquipShow/3/ZB/Label: 装备", Program.Screen());
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			Assert.Equal(200, PlayerPrefs.GetInt("gold"));
			// SaveLoad.equip holds one owned flag per armour piece, in slot order.
			Assert.Equal(new[] { 1, 1, 0, 0 }, SaveLoad.equip);
		}

		[Fact]
		public void ItemShopBuysGrenadesAndAirstrikes()
		{
			Play.OnMain(("diamond", 70));
			string g = "UI Root/UI/StoreUI/KnapsackScroll/Scroll View/Grid/";
			Program.Input("UI Root/UI/MainInf/Btn/Shop");
			Program.Input("UI Root/UI/StoreUI/Knapsack");
			// Grenades cost 40 diamonds, taking 70 to 30; the 30 left cannot pay for the medical
			// kit, so Medikit stays at 4.
			Program.Input(g + "grenades/btn");
			Program.Input("UI Root/UI/PromptUI2/sure");
			Assert.Contains(g + "grenades/Sprite/num: 6", Program.Screen());
			Assert.Equal(30, SaveLoad.diamond);
			// 40 diamonds again: not enough, the top-up page opens.
			Program.Input(g + "medicalkit/btn");
			Program.Input("UI Root/UI/PromptUI2/sure");
			Assert.Equal(4, SaveLoad.Medikit);
			Assert.NotNull(Program.Find("UI Root/UI/TopUpUI"));
			// The fire item is paid in gold, not diamonds.
			Program.Input(g + "fire/btn");
			Program.Input("UI Root/UI/PromptUI2/sure");
			Assert.Contains(g + "fire/Sprite/num: 5", Program.Screen());
			Assert.Equal(500, PlayerPrefs.GetInt("gold"));
			// These keys hold the saved item counts, checked after the purchases above.
			Assert.Equal(new[] { 4, 2, 4 }, new[] { PlayerPrefs.GetInt("GMSL"), PlayerPrefs.GetInt("GMYL"), PlayerPrefs.GetInt("GMHL") });
			// Chips and sweep tickets open the first buy prompt with their pack: 5 chips for 20 diamonds are bought,
			// then the sweep tickets, short of diamonds, are not.
			Assert.Contains("UI Root/UI/PromptUI/diamond: 20钻石", Program.Input(g + "chip/btn"));
			Assert.Contains("UI Root/UI/PromptUI/name: 强化芯片", Program.Screen());
			Assert.Contains("UI Root/UI/PromptUI/num: X5", Program.Screen());
			Assert.Contains(g + "chip/Sprite/num: 10", Program.Input("UI Root/UI/PromptUI/sure"));
			Assert.Equal(10, SaveLoad.diamond);
			// Only 10 diamonds remain, so sureing the sweep prompt closes it without adding
			// tickets: SDJ stays 5.
			Program.Input(g + "sweep/btn");
			Program.Input("UI Root/UI/PromptUI/sure");
			Assert.Null(Program.Find("UI Root/UI/PromptUI"));
			Assert.Equal(5, SaveLoad.SDJ);
			Assert.Equal(10, SaveLoad.diamond);
		}

		[Fact]
		public void GuideLuckyDrawGivesAnAwardAndAdDrawsGiveNothingAndOpensLevelSix()
		{
			// Guide step 33 makes the first draw the guided one; it shows an award and moves guide
			// on to 34.
			Play.OnMain(("guide", 33), ("Levels_NowGKStart", 6), ("isSD", 1));
			Program.Input("UI Root/UI/MainInf/Btn/LuckyDraw");
			Program.Input("UI Root/UI/LuckyDrawUI/One");
			Program.Input("wait 3");
			Assert.NotNull(Program.Find("UI Root/UI/AwardUI"));
			Assert.Contains("UI Root/UI/AwardUI/bg/name: 【", Program.Screen());
			Assert.Equal(34, PlayerPrefs.GetInt("guide"));
			Program.Input("UI Root/UI/AwardUI/bg/sure");
			// The second draw shows no award, and the remaining count reads 5.
			Program.Input("UI Root/UI/LuckyDrawUI/One");
			Program.Input("wait 3");
			Assert.Null(Program.Find("UI Root/UI/AwardUI"));
			Assert.Contains("UI Root/UI/LuckyDrawUI/Num: 剩余次数：5", Program.Screen());
			// Level 6 waited for this draw: the level select now stays open.
			Program.Input("UI Root/UI/TopBar/Return");
			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Assert.NotNull(Program.Find("UI Root/UI/Levels"));
			// isCJ is 1 after the draws, and with it the level select opens.
			Assert.Equal(1, PlayerPrefs.GetInt("isCJ"));
		}
	}
}
