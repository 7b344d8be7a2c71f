// Starts the game for a test as the host does: a fresh engine and save folder, then the menu scene.
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary> A new save: the title after one second of frames. </summary>
		public static void Start()
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooter-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.DeleteAll();
			SaveLoad.OperatorID = -1;	// no carrier id from the device
			Relaunch();
		}

		/// <summary> The game launched again on the same save, as a new process: the title after one second. </summary>
		public static void Relaunch()
		{
			EngineHost.Reset();
			// Statics that live as long as the process.
			LogoManger.KAI = false;
			LogoManger.isMain = false;
			SaveLoad.isSelectRole = false;
			ButtonClick.Level_Z = 0;
			MrqdManger.qian = false;
			WeaponData.weaponList.Clear();
			WeaponData.haveWeaponList.Clear();
			Host.Scenes.Start();
			Host.Program.Run(1f);
		}
	}
}
