// Role creation's confirm on a new save loads the first level; the battle scene is up with the
// player, the HUD from the save and the first wave, and BackToLogin brings the menu back.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleStartTests
	{
		[Fact]
		public void FirstLevelStartsFromRoleCreation()
		{
			Play.Start();
			Host.Program.Input("UI Root/UI/Logo/Panel/start");
			Host.Program.Input("UI Root/UI/CreateRole/BG/Sure");
			string screen = Host.Program.Input("wait 5");
			Assert.Equal("map0", Application.loadedLevelName);
			Assert.True(GameSystem.instance.IsAllInitOK);
			Assert.Contains("UI Root/MainUI/TopLeft/BloodBarInfo/BloodLabel: 1100/1100", screen);
			Assert.Contains("UI Root/MainUI/TopRight/SwapContainer/BtnChange/BulletLabel: 30/30", screen);
			Assert.Contains("UI Root/MainUI/BottomLeft/shoulei/ShouLeiLabel: " + SaveLoad.Grenades, screen);
			EnemyController[] wave = Object.FindObjectsOfType<EnemyController>();
			Assert.Equal(4, wave.Length);
			Assert.All(wave, e => Assert.True(e.IsInit && e.properties.hp > 0));

			UIControl.instance.BackToLogin();
			Assert.Contains("UI Root/UI/TopBar/LV: LV.1", Host.Program.Input("wait 1"));
			Assert.Null(Host.Program.Find("UI Root/MainUI"));
		}
	}
}
