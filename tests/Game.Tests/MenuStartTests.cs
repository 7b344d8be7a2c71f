// M1/M3: the title's start opens role creation on a new save.
using Xunit;

namespace Game.Tests
{
	public class MenuStartTests
	{
		[Fact]
		public void StartOnNewSaveOpensRoleCreation()
		{
			Play.Start();
			Assert.Contains("UI Root/UI/Logo/Panel/start/Label: 开始游戏", Host.Program.Screen());
			Host.Program.Input("UI Root/UI/Logo/Panel/start");
			Assert.True(Host.Program.Find("UI Root/UI/CreateRole") != null);
			Assert.Null(Host.Program.Find("UI Root/UI/Logo"));
			Assert.Contains("UI Root/UI/CreateRole/BG/Name/Name: ", Host.Program.Screen());
		}
	}
}
