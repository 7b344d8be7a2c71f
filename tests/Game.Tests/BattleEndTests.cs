// Pause menu, victory, defeat, story dialogue in battle, analytics.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleEndTests
	{
		const string HUD = "UI Root/MainUI/";

		/// <summary> A saved player past the tutorial starts a level of chapter 1 from the level select (6 energy). </summary>
		static void StartLevel(int level, params (string key, int value)[] prefs)
		{
			Play.Saved(() =>
			{
				PlayerPrefs.SetString("roleName", "李强");
				ButtonClick.Level_G = 1;
				ButtonClick.IsOpen = false;
				SaveLoad.TSGK = false;
				SaveLoad.isBoss = false;
				DCEvent.Recorded.Clear();
				DCLevels.Recorded.Clear();
			}, [("Levels_NowGKStart", level), .. prefs]);
			Play.Level(level);
		}

		/// <summary> Taps the screen (Mouse0) until the story dialogue is gone. </summary>
		static void CloseDialogue()
		{
			for (int i = 0; i < 6 && Program.Find("UI Root/DialguaUI(Clone)") != null; i++)
			{
				EngineHost.PressKey(KeyCode.Mouse0);
				Program.Input("wait 0.5");
			}
		}

		/// <summary> The level ends: won by clearing its waves, or lost when the soldiers have killed the player and the revive is declined. </summary>
		static string EndBattle(bool won)
		{
			if (won)
				Play.ClearWaves();
			for (int i = 0; i < 165 && !won && Program.Find("UI Root/ResurgenceUI") == null; i++)
				Program.Run(1f);
			if (!won)
				Program.Input("UI Root/ResurgenceUI/Panel/Button/ToFailed");
			return Program.Input("wait 1");
		}

		[Fact]
		public void PauseMenuShowsGoalsKeepsOptionsResumesAndQuitsWithARefund()
		{
			StartLevel(1);
			CloseDialogue();
			Assert.Equal(24, SaveLoad.energy);
			string menu = Program.Input(HUD + "TopLeft/Pause");
			Assert.Contains("UI Root/OptionsUI/Grid/Xing2/Label: 剩余时间多余  [00ff00]60秒", menu);
			Assert.Contains("UI Root/OptionsUI/Grid/Xing3/Label: 剩余血量多余  [00ff00]50%", menu);
			// Both goals are met so far (time and HP left): their stars light; the game stands still.
			Assert.NotNull(Program.Find("UI Root/OptionsUI/Grid/Xing2/Xing"));
			Assert.NotNull(Program.Find("UI Root/OptionsUI/Grid/Xing3/Xing"));
			Assert.Equal(0f, Time.timeScale);
			// Sensitivity is at its top already: Add does nothing; Reduce twice saves 0.8. The sight assist turns off.
			Program.Input("UI Root/OptionsUI/Add");
			Assert.Equal(1f, PlayerPrefs.GetFloat("Spl"), 3);
			Program.Input("UI Root/OptionsUI/Reduce");
			Program.Input("UI Root/OptionsUI/Reduce");
			Assert.Equal(0.8f, PlayerPrefs.GetFloat("Spl"), 3);
			Program.Input("UI Root/OptionsUI/Sight/OnButton");
			Assert.Equal(1, PlayerPrefs.GetInt("IsSight"));

			Program.Input("UI Root/OptionsUI/Resume");
			Assert.Null(Program.Find("UI Root/OptionsUI"));
			Assert.Equal(1f, Time.timeScale);
			Program.Input(HUD + "TopLeft/Pause");
			string back = Program.Input("UI Root/OptionsUI/BackToLogin");
			Assert.Contains("UI Root/UI/TopBar/Energy/Label: 29/30", back);
			Assert.Equal(29, PlayerPrefs.GetInt("energy"));
			Assert.Null(Program.Find("UI Root/MainUI"));
		}

		[Fact]
		public void VictoryWritesStarsExpAndGoldAndLevelsUp()
		{
			StartLevel(1, ("Exp", 60));
			CloseDialogue();
			EndBattle(true);
			// The soldiers' fire decides the HP goal's star: half the HP or more left.
			int hpStar = PlayerController.instance.properties.hp >= 550f ? 1 : 0;
			Program.Input("UI Root/TurnoverUI/Panel/ToFali");
			string page = Program.Screen();
			Assert.Contains("UI Root/SuccessUI/Goals/2/Label: 剩余血量多余  [00ff00]50%", page);
			Assert.Contains("UI Root/SuccessUI/Awards/0/Gold: 350", page);
			Assert.Contains("UI Root/SuccessUI/Awards/0/Exp: 70", page);
			Assert.Equal(hpStar == 1, Program.Find("UI Root/SuccessUI/Goals/2/Xing") != null);
			// The way back stays shut until the exp bar has run.
			Program.Input("UI Root/SuccessUI/BackToLogin");
			Assert.NotNull(Program.Find("UI Root/SuccessUI"));
			Assert.Contains("UI Root/SuccessUI/Level: LV.2", Program.Input("wait 5"));
			Assert.NotNull(Program.Find("UI Root/SuccessUI/Level/UP"));

			string menu = Program.Input("UI Root/SuccessUI/BackToLogin");
			Assert.Contains("UI Root/UI/TopBar/Gold/Label: 5350", menu);
			Assert.Equal(new[] { 1, 1, hpStar }, new[] { PlayerPrefs.GetInt("Xingxing0_0"), PlayerPrefs.GetInt("Xingxing0_1"), PlayerPrefs.GetInt("Xingxing0_2") });
			Assert.Equal(2, PlayerPrefs.GetInt("Levels_NowGKStart"));
			Assert.Equal(5350, PlayerPrefs.GetInt("gold"));
			Assert.Equal(10, PlayerPrefs.GetInt("Exp"));
			Assert.Equal(2, PlayerPrefs.GetInt("LV"));
		}

		[Fact]
		public void DefeatRefundsEnergyRetryPaysAgainAndGoesBackToTheMenu()
		{
			StartLevel(1, ("ResurgenceOne", 1));	// the free first revive used before
			CloseDialogue();
			string page = EndBattle(false);
			Assert.Contains("UI Root/FailedUI/ChapterName: 第1—1关", page);
			Assert.Contains("UI Root/FailedUI/FailReason/Label: 失败原因:玩家死亡。", page);
			Assert.Equal(29, PlayerPrefs.GetInt("energy"));
			// A first defeat points to the weapon swap: the plain way back is shut.
			Program.Input("UI Root/FailedUI/BackToLogin");
			Assert.NotNull(Program.Find("UI Root/FailedUI"));

			Program.Input("UI Root/FailedUI/Reset");
			Assert.Equal(23, PlayerPrefs.GetInt("energy"));
			Assert.Equal("map1", Application.loadedLevelName);
			Assert.Null(Program.Find("UI Root/FailedUI"));
			CloseDialogue();
			EndBattle(false);
			Assert.Equal(28, PlayerPrefs.GetInt("energy"));
			Assert.Contains("UI Root/UI/WeaponUI/MainWeapon/Name/Name: 【 猎豹 】", Program.Input("UI Root/FailedUI/NeedSwap"));
			Assert.Contains("UI Root/UI/TopBar/Energy/Label: 28/30", Program.Screen());

			// The guide's step to the upgrade page ends the first defeat: the next one leaves the way back open, and the
			// swap lights the upgrade button until the next tap.
			Program.Input("UI Root/UI/WeaponUI/MainWeapon/Strengthen");
			Program.Input("UI Root/UI/TopBar/Return");
			Program.Input("UI Root/UI/WeaponUI/Challenge");
			Program.Input("wait 3");
			CloseDialogue();
			EndBattle(false);
			Assert.True(Program.Find("UI Root/FailedUI/BackToLogin").GetComponent<UIButton>().enabled);
			Program.Input("UI Root/FailedUI/NeedSwap");
			Assert.NotNull(Program.Find("UI Root/UI/WeaponUI/MainWeapon/Strengthen/Sprite"));
			Program.Input("UI Root/UI/WeaponUI/MainWeapon/Name");
			Assert.Null(Program.Find("UI Root/UI/WeaponUI/MainWeapon/Strengthen/Sprite"));
		}

		[Fact]
		public void StoryDialogueShowsItsLinesWhileTheBattleWaits()
		{
			StartLevel(1);
			string first = Program.Screen();
			Assert.Contains("UI Root/DialguaUI(Clone)/Text: 敌人占领了边境哨所，把他们赶出去！", first);
			Assert.Contains("UI Root/DialguaUI(Clone)/Name: 美女教官", first);
			Assert.Contains(HUD + "time/TimerLabel: 02:44", Program.Input("wait 3"));
			EngineHost.PressKey(KeyCode.Mouse0);
			string second = Program.Input("wait 0.5");
			Assert.Contains("UI Root/DialguaUI(Clone)/Text: 明白，马上行动！", second);
			Assert.Contains("UI Root/DialguaUI(Clone)/Name: 李强", second);
			EngineHost.PressKey(KeyCode.Mouse0);
			Program.Input("wait 0.5");
			Assert.Null(Program.Find("UI Root/DialguaUI(Clone)"));
			Assert.True(DialguaManger.OnDialgua);
			Assert.Contains(HUD + "time/TimerLabel: 02:41", Program.Input("wait 3"));
		}

		[Fact]
		public void AnalyticsRecordTheLevelAndTheItemsUsed()
		{
			StartLevel(1);
			CloseDialogue();
			Assert.Contains(new KeyValuePair<string, string>("begin", "72-1"), DCLevels.Recorded);
			Assert.Contains(new KeyValuePair<string, string>("71-1", "1"), DCEvent.Recorded);
			// A medkit at full HP is refused; after a hit it heals and is counted.
			Program.Input(HUD + "BottomLeft/xuebao");
			Assert.Contains(HUD + "BottomLeft/xuebao/XueBaoLabel: 2", Program.Screen());
			PlayerController.instance.properties.hp = 300;
			Assert.Contains(HUD + "BottomLeft/xuebao/XueBaoLabel: 1", Program.Input(HUD + "BottomLeft/xuebao"));
			EndBattle(true);
			Program.Input("UI Root/TurnoverUI/Panel/ToFali");
			Assert.Contains(new KeyValuePair<string, string>("complete", "72-1"), DCLevels.Recorded);
			foreach (string e in new[] { "6-1", "5-1", "32-1", "31-1", "52-1", "51-1" })
				Assert.Contains(new KeyValuePair<string, string>(e, "1"), DCEvent.Recorded);
			Assert.Contains(new KeyValuePair<string, string>("41-1", PlayerController.instance.properties.hp.ToString()), DCEvent.Recorded);
		}
	}
}
