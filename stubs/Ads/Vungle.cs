// Stand-in for the Vungle ads plugin (outside library): init only, nothing is shown.
public class Vungle
{
	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
	}
}

public class AdFinishedEventArgs
{
}
