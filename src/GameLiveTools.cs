using UnityEngine;

public class GameLiveTools : MonoBehaviour {

	private static GameLiveTools _instance;

	public static GameLiveTools getInstance()
	{
		if (!_instance)
		{ 
			GameObject go = new GameObject("GameLiveTools");
			DontDestroyOnLoad (go);
			_instance = go.AddComponent<GameLiveTools> ();
		}
	
		return _instance;
	}

	/// <summary>
	/// Runs inside AddComponent on the first getInstance call, so that call caps frames at 30 and
	/// starts ads, purchases and analytics.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 30;
		
		Vungle.init("Test_Android","VUNGLE_APP_ID","vungleTest");

		TestAdmobAds.getInstance ();//Admob 广告的初始化
		TestIAP.getInstance ();//IAP 初始化
		DCAgent.getInstance().initWithAppIdAndChannelId("DATAEYE_APP_ID", "IOS");
			
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
