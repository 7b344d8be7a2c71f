// Stand-in for the Android SMS/SDK payment service behind "OnPayBySDK": answers every purchase unpaid.
using System.Runtime.CompilerServices;
using UnityEngine;

public static class BillingService
{
	// Set only by a test: the next purchase is paid ("OnSuccess"); one purchase consumes it.
	public static bool PayNext;

	[ModuleInitializer]
	internal static void Register()
	{
		AndroidJavaObject.Register("OnPayBySDK", OnPayBySDK);
	}

	static void OnPayBySDK(object[] args)
	{
		string id = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : "0";
		bool paid = PayNext;
		PayNext = false;
		// The native side answers through UnitySendMessage to the object named "SMSsuccess".
		GameObject receiver = GameObject.Find("SMSsuccess");
		if (receiver != null)
			receiver.SendMessage(paid ? "OnSuccess" : "OnFailure", id, SendMessageOptions.DontRequireReceiver);
	}
}
