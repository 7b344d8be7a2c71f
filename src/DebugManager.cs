/// <summary> The game's debug log, written to the standard error stream. </summary>
public static class DebugManager
{
	public static void Log(string message)
	{
		System.Console.Error.WriteLine("[DebugManager] " + message);
	}
}
