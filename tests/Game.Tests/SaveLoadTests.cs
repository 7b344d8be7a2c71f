// The save that every job rests on: values saved through the Save methods come back after a fresh load,
// and the reset wipes them.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SaveLoadTests
	{
		[Fact]
		public void SavedValuesComeBackAfterAFreshLoad()
		{
			Play.Start();
			SaveLoad.gold = 4321;
			SaveLoad.SaveGold();
			SaveLoad.SaveWeapon(3, 7, 1);
			// Level 11's star and hard level 1's (none) are kept apart.
			SaveLoad.Xingxing[10, 0] = 1;
			SaveLoad._instance.SaveXingxing(10);
			SaveLoad._instance.SaveXingxing1(0);
			SaveLoad.LV = 7;
			SaveLoad._instance.SaveLV();
			SaveLoad.gold = 0;
			SaveLoad.weapon[2, 7] = 0;
			SaveLoad.Xingxing[10, 0] = 0;
			SaveLoad.LV = 1;

			SaveLoad.Load();

			Assert.Equal(4321, SaveLoad.gold);
			Assert.Equal(1, SaveLoad.weapon[2, 7]);
			Assert.Equal(1, PlayerPrefs.GetInt("3Weapon7"));
			Assert.Equal(1, SaveLoad.Xingxing[10, 0]);
			Assert.Equal(7, SaveLoad.LV);
		}

		[Fact]
		public void TheResetWipesTheSave()
		{
			Play.Start();
			SaveLoad.gold = 4321;
			SaveLoad.SaveGold();
			SaveLoad.SaveWeapon(3, 7, 1);

			SaveLoad._instance.OnResetTheArchive();

			Assert.Equal(5000, SaveLoad.gold);
			Assert.Equal(0, SaveLoad.weapon[2, 7]);
			Assert.False(PlayerPrefs.HasKey("3Weapon7"));
		}
	}
}
