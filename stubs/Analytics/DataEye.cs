// Stand-in for the DataEye analytics SDK (outside library): records events and levels in memory.
using System.Collections.Generic;

public class DCAgent
{
	static DCAgent instance;

	// Not DataEye: nothing initialised or recorded, as at process start (EngineHost.Reset).
	internal static void ResetStatics()
	{
		instance = null;
		DCEvent.Recorded.Clear();
		DCLevels.Recorded.Clear();
	}

	public static DCAgent getInstance()
	{
		if (instance == null)
			instance = new DCAgent();
		return instance;
	}

	public void initWithAppIdAndChannelId(string appId, string channelId)
	{
	}
}

public class DCEvent
{
	// (event id, value) in the order sent.
	public static readonly List<KeyValuePair<string, string>> Recorded = new List<KeyValuePair<string, string>>();

	public static void onEvent(string eventId, string value)
	{
		Recorded.Add(new KeyValuePair<string, string>(eventId, value));
	}
}

public class DCLevels
{
	// ("begin"|"complete"|"fail", level id) in the order sent.
	public static readonly List<KeyValuePair<string, string>> Recorded = new List<KeyValuePair<string, string>>();

	public static void begin(string levelId) { Recorded.Add(new KeyValuePair<string, string>("begin", levelId)); }
	public static void complete(string levelId) { Recorded.Add(new KeyValuePair<string, string>("complete", levelId)); }
	public static void fail(string levelId) { Recorded.Add(new KeyValuePair<string, string>("fail", levelId)); }
}
