// The battle's weapon trial offer (UI Root/TyrOut). Nothing in src opens it: the battle's Behavior Designer tree
// (missing asset) would, so the test switches the scene's page on as the tree would, then plays it as a player.
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WeaponTrialTests
	{
		[Fact]
		public void TrialWeaponThenUnpaidPurchase()
		{
			PlayerActionTests.StartLevel();
			GameObject page = GameObject.Find("UI Root").transform.Find("TyrOut").gameObject;
			int diamonds = SaveLoad.diamond;

			// First opening: the trial. BG opens the gift screen; its trial button puts weapon 4 (and sniper 12) in hand.
			page.SetActive(true);
			Assert.Contains("UI Root/TyrOut/Text: 敌人太强，快换上新到的极品武器试试威力吧！", Program.Input("wait 0.5"));
			Program.Input("UI Root/TyrOut/BG");
			string screen = Program.Input("SMSsuccess/GiftWeaponShow(Clone)/Panel/Attempt");
			Assert.Contains("UI Root/MainUI/TopRight/SwapContainer/BtnChange/BulletLabel: 40/40", screen);
			Assert.Equal(4, PlayerController.instance.playerProperties.CurrentSelectedWeapon.WeaponDataId);
			Assert.False(page.activeSelf);
			Assert.Equal(0, SaveLoad.weapon[3, 7]);	// a trial only: not owned

			// Next opening: the purchase page. The pay button asks billing (id 22), which answers unpaid: nothing granted.
			page.SetActive(true);
			Assert.Contains("UI Root/TyrOut/Text: 强力武器威力爆表！限时优惠，赶快抢购吧！", Program.Input("wait 0.5"));
			Program.Input("UI Root/TyrOut/BG");
			Assert.Null(Program.Find("SMSsuccess/GiftWeaponShow(Clone)/Panel/Attempt"));
			Program.Input("SMSsuccess/GiftWeaponShow(Clone)/Panel/ToShow");
			Assert.Equal(diamonds, SaveLoad.diamond);
			Assert.Equal(0, SaveLoad.weapon[3, 7]);
			Assert.Equal(0, SaveLoad.giftInfo[1]);
		}
	}
}
