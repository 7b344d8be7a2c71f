using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour {

	private static TimeManager _instance;

	public static TimeManager getInstance()
	{
		if (!_instance)
		{ 
			GameObject go = new GameObject("TimeManager");
			DontDestroyOnLoad (go);
			_instance = go.AddComponent<TimeManager> ();
		}
		return _instance;
	}   

	/// <summary>
	/// 游戏创建的绝对时间 秒单位
	/// </summary>
	/// <value>The create time.</value>
	public long CreateTime{ 
		get{
			return _CreateTime ;
		}
	}

	private long _CreateTime;

	/// <summary>
	/// 开始游戏时的绝对时间，秒单位
	/// </summary>
	/// <value>The start time.</value>
	public long StartTime{ 
		get{ 
			return _StartTime ;
		}
	}

	public long NowTime{ 
		get{
			return StartTime + (long)Time.realtimeSinceStartup;
		}
	}
		
	private long _StartTime;


	private void Awake()
	{

		// NowTime adds the seconds since startup back, giving Unix seconds without re-reading the
		// clock: now 1000100 at 100 s in gives 1000000, and 30 s later NowTime is 1000130.
		_StartTime = long.Parse( now ) - (long)Time.realtimeSinceStartup;
		// Reading createTime writes the first-play records when none is stored, so the first
		// launch sets up all date keys.
		_CreateTime = createTime;

		// Starts the 5-second self-rescheduling save; false adds the whole time since startup to
		// today's play time instead of 5 s.
		SaveLastSaveTime (false);
		PlayerPrefs.SetFloat ("loginTime", NowTime);
	}


	/// <summary>
	/// 保存最后自动保存的绝对时间
	/// </summary>
	public void SaveLastSaveTime( bool IsFromAutoCall = true){

		/// 每5秒自动保存
		TimerUtil.In (5f, this.SaveLastSaveTime);

		//自动保存
		if (IsFromAutoCall) {
			PlayerPrefs.SetFloat ("onlineTime", onlineTime + 5f);
		} else {
			PlayerPrefs.SetFloat ("onlineTime", onlineTime + Time.realtimeSinceStartup);
		}

		//第一次启动,并且 日期已经变化
		if (lastSaveData != today) {

			//今天游戏时间重置
			PlayerPrefs.SetFloat ("onlineTime", 5f);

			//记录最后的游戏日期
			PlayerPrefs.SetString ("lastSaveData", today);

			//记录最后的保存的绝对时间
			PlayerPrefs.SetString ("lastSaveDataTime", NowTime.ToString ());

			// Count is read once, so listeners added during a callback wait for the next day
			// change; null entries are skipped.
			for (int i = 0, imax = EventsNewData.Count; i < imax; i++) 
			{
				if(null != EventsNewData[i])
				{
					EventsNewData[i]();
				}
			}
		}

		//记录最后的绝对时间
		PlayerPrefs.SetFloat ("lastSaveTime", NowTime);
	}

	public void SaveUserFirstPlayTime(){
		PlayerPrefs.SetFloat ("onlineTime", 0);
		PlayerPrefs.SetString ("lastSaveData", today);
		string nowtime = NowTime.ToString ();
		PlayerPrefs.SetString ("lastSaveDataTime", nowtime);
		PlayerPrefs.SetString ("lastSaveTime", nowtime);
		PlayerPrefs.SetString ("createTime", nowtime);
	}

	/// <summary>
	/// 第一次启动游戏时的时间
	/// </summary>
	/// <value>The create time.</value>
	public long createTime{
		get {

			if( PlayerPrefs.GetString("createTime") == null || PlayerPrefs.GetString("createTime") == string.Empty){
				SaveUserFirstPlayTime ();
			}

			return long.Parse(PlayerPrefs.GetString ("createTime"));
		}
	}

	//从创建以来的总游戏时间
	public float playingTime{
		get {
			float createTime = this.createTime;
			float nowTime = this.NowTime;

			float ptime = nowTime - createTime;

			return ptime;
		}
	}

	//需要保存的上次的保存游戏的日期的绝对时间
	public long lastSaveDataTime{
		get {

			if( PlayerPrefs.GetString("lastSaveDataTime") == null || PlayerPrefs.GetString("lastSaveDataTime") == string.Empty){
				PlayerPrefs.SetString("lastSaveDataTime", NowTime.ToString());
			}
		
			return long.Parse( PlayerPrefs.GetString ("lastSaveDataTime"));
				
		}
	}

	//需要保存的最后的游戏日期
	public string lastSaveData{
		get { 
			if( PlayerPrefs.GetString("lastSaveData") == null || PlayerPrefs.GetString("lastSaveData") == string.Empty){
				PlayerPrefs.SetString ("lastSaveData", today);
			}
		
			return PlayerPrefs.GetString ("lastSaveData");
		}
	}

	//今天已经游戏了的时间，秒单位
	public float onlineTime{
		get{
			return PlayerPrefs.GetFloat ("onlineTime");
		}
	}

	//今天游戏时间,秒单位
	public  float playingTimeToday{
		get {
			long lastSaveDataTime = this.lastSaveDataTime;
			long nowTime = this.NowTime;

			float ptime = nowTime - lastSaveDataTime ;

			return ptime;
		}
	}
	//今天的时间
	public string today{
		get { 
			return System.DateTime.Now.ToShortDateString ().ToString();
		}
	}

	/// <summary>
	/// Static, so listeners stay registered across instances until removed.
	/// </summary>
	public static List<Action> EventsNewData = new List<Action>();
	void Start () {
	
	}

	/// <summary>
	/// 静态 获取当前绝对时间
	/// </summary>
	/// <value>The now.</value>
	private string now {
		get { 
			TimeSpan ts = DateTime.UtcNow - new DateTime(1970,1,1,0,0,0,0);
			string timestamp = Convert.ToInt64(ts.TotalSeconds).ToString ();
			return timestamp;
		}
	}
}
