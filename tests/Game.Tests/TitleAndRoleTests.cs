// Title, save reset, role creation, top bar, role info, guide dialogue.
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TitleAndRoleTests
	{
		/// <summary> A saved player (role made, guide at the given step), the game launched again. </summary>
		static void StartSaved(int guide)
		{
			Play.Saved(() =>
			{
				PlayerPrefs.SetString("roleName", "李强");
				PlayerPrefs.SetInt("txNum", 5);
				PlayerPrefs.SetInt("LV", 3);
			}, ("guide", guide));
		}

		[Fact]
		public void TitleAboutPerCarrierBackTwiceQuitsStartOpensRoleCreation()
		{
			Play.Start();
			// The first launch dates the save in Unix seconds.
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			Assert.InRange(long.Parse(PlayerPrefs.GetString("createTime")), now - 60, now + 60);
			Assert.Null(Program.Find("UI Root/UI/Logo/Panel/about"));
			// A device of carrier 1: it sends the id at launch, before the title shows.
			Environment.SetEnvironmentVariable("SHOOTER_CARRIER", "1");
			Play.Relaunch();
			Program.Input("UI Root/UI/Logo/Panel/about");
			Assert.Contains("UI Root/UI/Logo/about/Sprite/about1: 游戏名称：", Program.Screen());
			Program.Input("UI Root/UI/Logo/about/Sprite/close");
			Assert.DoesNotContain("about1", Program.Screen());
			Assert.NotNull(Program.Find("UI Root/UI/Logo/Panel/more"));

			bool quit = false;
			Action onQuit = () => quit = true;
			Application.quitting += onQuit;
			Program.Input("back");
			Program.Input("wait 3");
			Assert.False(quit);
			Program.Input("back");
			Program.Input("back");
			Application.quitting -= onQuit;
			Assert.True(quit);

			Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.Null(Program.Find("UI Root/UI/Logo"));
			Assert.Matches("UI Root/UI/CreateRole/BG/Name/Name: .+", Program.Screen());
		}

		[Fact]
		public void ThirtyTapsOpenResetAndConfirmWipesTheSave()
		{
			Play.Start();
			PlayerPrefs.SetInt("gold", 1234);
			PlayerPrefs.SetString("roleName", "李强");
			Play.Relaunch();
			Assert.Contains("UI Root/UI/TopBar/Gold/Label: 1234", Program.Screen());
			for (int i = 0; i < 29; i++)
			{
				Program.Tap("UI Root/UI/Logo/Panel/ResetTheArchive");
			}
			Program.Run(0.5f);
			Assert.Null(Program.Find("UI Root/UI/Logo/ResetTheArchive(Clone)"));
			Program.Input("UI Root/UI/Logo/Panel/ResetTheArchive");
			Program.Input("UI Root/UI/Logo/ResetTheArchive(Clone)/Sure");
			Assert.Null(Program.Find("UI Root/UI/Logo/ResetTheArchive(Clone)"));
			Assert.Contains("UI Root/UI/TopBar/Gold/Label: 5000", Program.Screen());
			Assert.DoesNotContain("李强", Program.Screen());
			Assert.Equal(5000, SaveLoad.gold);
			Assert.False(PlayerPrefs.HasKey("gold"));
			Assert.False(PlayerPrefs.HasKey("roleName"));
		}

		[Fact]
		public void CreateRoleRefusesBannedNameThenSavesBoyAndLoadsFirstLevel()
		{
			Play.Start();
			Program.Input("UI Root/UI/Logo/Panel/start");
			UILabel name = Program.Find("UI Root/UI/CreateRole/BG/Name/Name").GetComponent<UILabel>();
			Program.Input("UI Root/UI/CreateRole/BG/Name/Name = GM小王");
			Program.Input("UI Root/UI/CreateRole/BG/Sure");
			Assert.Contains("UI Root/UI/CreateRole/ts/Label: 存在非法字符！", Program.Screen());
			Assert.False(PlayerPrefs.HasKey("Sex"));

			Program.Input("UI Root/UI/CreateRole/BG/Name/Random");
			Program.Input("UI Root/UI/CreateRole/Boy");
			string chosen = name.text;
			Assert.False(string.IsNullOrEmpty(chosen));
			Program.Input("UI Root/UI/CreateRole/BG/Sure");
			Assert.Equal(1, PlayerPrefs.GetInt("Sex"));
			Assert.Equal(5, PlayerPrefs.GetInt("txNum"));
			Assert.Equal(2, PlayerPrefs.GetInt("role0"));
			Assert.Equal(chosen, PlayerPrefs.GetString("roleName"));
			Assert.Equal("map0", Application.loadedLevelName);
		}

		[Fact]
		public void TopBarShowsSaveAndEnergyRefillsOverTime()
		{
			Play.Start();
			PlayerPrefs.SetInt("energy", 20);
			PlayerPrefs.SetInt("LV", 3);
			PlayerPrefs.SetInt("energyTime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 650);
			Play.Relaunch();
			string screen = Program.Screen();
			Assert.Contains("UI Root/UI/TopBar/Energy/Label: 22/30", screen);
			Assert.Contains("UI Root/UI/TopBar/Energy/Time: 04:", screen);
			Assert.Contains("UI Root/UI/TopBar/LV: LV.3", screen);
			Assert.Contains("UI Root/UI/TopBar/Gold/Label: 5000", screen);
			Program.Input("wait 260");
			Assert.Contains("UI Root/UI/TopBar/Energy/Label: 23/30", Program.Screen());
			Assert.Equal(23, PlayerPrefs.GetInt("energy"));
		}

		[Fact]
		public void RoleInfoShowsRoleAndPortraitChangeIsSaved()
		{
			StartSaved(26);
			Program.Input("UI Root/UI/Logo/Panel/start");
			Program.Input("UI Root/UI/TopBar/TX");
			string screen = Program.Screen();
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Role/Name: 李强", screen);
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Role/LV: 3级", screen);
			Assert.Contains("UI Root/UI/RoleInfoUI/Info/BG/Weapon/WeaponName2: 【 AWM 】", screen);
			Assert.Null(Program.Find("UI Root/UI/TopBar"));

			// Confirm without picking keeps the portrait; picking 3 saves it.
			Program.Input("UI Root/UI/RoleInfoUI/Info/BG/Role/TX");
			Program.Input("UI Root/UI/TXSelect/Panel/Sure");
			Assert.Equal(5, PlayerPrefs.GetInt("txNum"));
			Program.Input("UI Root/UI/RoleInfoUI/Info/BG/Role/TX");
			Program.Input("UI Root/UI/TXSelect/Panel/Bg/TX3");
			Program.Input("UI Root/UI/TXSelect/Panel/Sure");
			Assert.Equal(3, PlayerPrefs.GetInt("txNum"));
			Assert.Equal("img_topbar_tx3", Program.Find("UI Root/UI/RoleInfoUI/Info/BG/Role/TX").GetComponent<UISprite>().spriteName);

			Program.Input("UI Root/UI/RoleInfoUI/Return");
			Assert.Null(Program.Find("UI Root/UI/RoleInfoUI"));
			Assert.NotNull(Program.Find("UI Root/UI/MainInf"));
			Assert.Contains("UI Root/UI/TopBar/Name: 李强", Program.Screen());
		}

		[Fact]
		public void GuideDialogueRunsFromTheGiftToTheFirstGuideLevel()
		{
			StartSaved(-1);
			string d = "UI Root/UI/DialogueUI/dialogue";
			Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.Contains(d + "/txt: 干的不错！", Program.Screen());
			Program.Input(d);
			Assert.Null(Program.Find(d));
			Program.Input("UI Root/UI/DialogueUI/pointer/weapon/award");
			Assert.Null(Program.Find("UI Root/UI/DialogueUI/pointer/weapon/award"));
			Program.Input("wait 3");
			Program.Input("UI Root/UI/DialogueUI/pointer/weapon/award");
			Assert.Contains(d + "/txt: 你就是那个新来的？", Program.Screen());
			Assert.Equal(1, PlayerPrefs.GetInt("guide"));
			Program.Input(d);
			Assert.Contains(d + "/txt: 是的，士兵李强前来报到！", Program.Screen());
			Program.Input(d);
			Program.Input(d);
			Assert.NotNull(Program.Find("UI Root/UI/DialogueUI/pointer/CG"));

			Program.Input("UI Root/UI/MainInf/Btn/CG");
			Assert.Equal(5, PlayerPrefs.GetInt("guide"));
			Assert.Contains(d + "/txt: 接下来是你的实战测试", Program.Screen());
			Assert.NotNull(Program.Find("UI Root/UI/Levels/GK/Guide/GK2/tx"));
			Program.Input(d);
			Program.Input("UI Root/UI/DialogueUI/pointer/GK2");
			Assert.Equal(7, SaveLoad.guide);
			Assert.NotNull(Program.Find("UI Root/UI/DialogueUI/pointer/Start"));
		}
	}
}
