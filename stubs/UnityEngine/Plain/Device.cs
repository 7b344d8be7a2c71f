// Stand-in for Unity's device classes (Screen, SystemInfo, Handheld, WWW): a fixed 1280x720 screen, a fixed device id, no movie and no network;
// and for the phone's native side at launch (Handset): the carrier id set in the environment variable SHOOTER_CARRIER, if any.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput = 2
	}

	public enum FullScreenMovieScalingMode
	{
		Fill = 3
	}

	public static class Handheld
	{
		// No movie is shown: it ends at once.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	// Not Unity: the phone's native side. At the game's launch it sends the carrier id, as the payment SDK does
	// (UnitySendMessage to "SMSsuccess", "GetOperatorID"), from the environment variable SHOOTER_CARRIER;
	// unset, nothing is sent and the game knows no carrier.
	public static class Handset
	{
		public static void Launch()
		{
			string id = System.Environment.GetEnvironmentVariable("SHOOTER_CARRIER");
			GameObject receiver = GameObject.Find("SMSsuccess");
			if (!string.IsNullOrEmpty(id) && receiver != null)
				receiver.SendMessage("GetOperatorID", id, SendMessageOptions.DontRequireReceiver);
		}
	}

	// No network: done at once. The only download src makes is the CD-key server's code list; the stand-in
	// server has no codes, so it answers an empty list and every code is refused.
	public class WWW
	{
		public WWW(string url) { }
		public string text { get { return "{}"; } }
	}
}
