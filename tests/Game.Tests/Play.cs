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
			EngineHost.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooter-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.DeleteAll();
			// Statics that live as long as the process: each test starts as a fresh launch.
			LogoManger.KAI = false;
			LogoManger.isMain = false;
			SaveLoad.isSelectRole = false;
			SaveLoad.OperatorID = -1;
			ButtonClick.Level_Z = 0;
			Host.Scenes.Start();
			Host.Program.Run(1f);
		}
	}
}
