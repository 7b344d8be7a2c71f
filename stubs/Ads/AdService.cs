// Stand-in for the Android ad services behind "OnShowAd" (rewarded video) and "OnShowAdChaPing" (interstitial): show nothing, grant nothing.
using System.Runtime.CompilerServices;
using UnityEngine;

public static class AdService
{
	// Set only by a test: the next rewarded video is watched to the end, answered with "VideoHandleAds" and its id.
	public static bool RewardNext;

	[ModuleInitializer]
	internal static void Register()
	{
		AndroidJavaObject.Register("OnShowAd", OnShowAd);
		AndroidJavaObject.Register("OnShowAdChaPing", args => { });
	}

	static string Id(object[] args)
	{
		return args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : "0";
	}

	static void OnShowAd(object[] args)
	{
		string id = Id(args);
		if (!RewardNext)
			return;
		RewardNext = false;
		GameObject receiver = GameObject.Find("SMSsuccess");
		// A video without an id (the shop's ad buttons) is answered by the generic "ADSuccess".
		if (receiver != null && id == "0")
			receiver.SendMessage("ADSuccess", SendMessageOptions.DontRequireReceiver);
		else if (receiver != null)
			receiver.SendMessage("VideoHandleAds", id, SendMessageOptions.DontRequireReceiver);
	}
}
