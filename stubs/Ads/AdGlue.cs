// Stand-in for the game's glue around its AdMob, IAP and ad-panel plugins: callback lists that nothing fires.
using System.Collections.Generic;
using UnityEngine;

public class TestAdmobAds
{
	static TestAdmobAds instance;
	public List<EventDelegate> CallBacks = new List<EventDelegate>();

	// Not the glue's: no callback lists and no ad panel type, as at process start (EngineHost.Reset).
	internal static void ResetStatics()
	{
		instance = null;
		TestIAP.instance = null;
		panelads.type = 0;
	}

	public static TestAdmobAds getInstance()
	{
		if (instance == null)
			instance = new TestAdmobAds();
		return instance;
	}
}

public class TestIAP
{
	internal static TestIAP instance;
	public List<EventDelegate> CallBacks = new List<EventDelegate>();
	public List<EventDelegate> CancelHandler = new List<EventDelegate>();

	public static TestIAP getInstance()
	{
		if (instance == null)
			instance = new TestIAP();
		return instance;
	}
}

// The script of the "Panel-ads" prefab; type is 1 (diamond video) or 2 (gold video).
public class panelads : MonoBehaviour
{
	public static int type;
}
