/*
 * Routes the results of purchases, rewarded videos and interstitial ads back into game state.
 * Native callbacks arrive as integer ids, mostly as strings, and a switch per entry point credits
 * gold, diamonds, items or weapons through TopBar and SaveLoad, then fills the static GetTS slots
 * and shows a reward popup. Requests go the other way through AndroidJavaClass calls on the
 * current Unity activity, tagged with kanShiPinId, ChaPingId or a parsed purchase id. Most
 * branches split on whether the TS popup is assigned: with it, rewards are credited and TS is
 * shown here; without it, OnGetGoodsShow hands off to MainUI or to a popup made on demand.
 * OnGetWeapon and OnRoleWeapon share the weapon rules: mark ownership or add 10 shards, then pick
 * the equipped slots and refresh whichever weapon view is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Awake publishes the instance in _instance, so code that goes through that static reaches the
/// most recently awakened copy.
/// </summary>
public class SMSsuccess : MonoBehaviour
{
	public static SMSsuccess _instance;
	/// <summary>
	/// TS is the reward popup, and whether it is assigned chooses the branch throughout. topUpUI is
	/// opened with TopUpUI.type 2 when diamonds run short. weaponScroll, KnapsackScroll, _MainUI,
	/// weaponUI and FL are checked with activeSelf to decide which view to refresh.
	/// </summary>
	public GameObject TS, topUpUI , _MainUI, weaponUI, weaponScroll, KnapsackScroll, diamondPopup, FL;
	/// <summary>
	/// Popup created by GetGoodsShow the first time it is needed and only reactivated afterwards.
	/// </summary>
	private GameObject go;
	/// <summary>
	/// Id of the last purchase handled by OnSuccess; OnGetGoodsShow forwards it to
	/// MainUI.OnSmsSuccess.
	/// </summary>
	private int num;
	public GameObject Paused;
	/// <summary>
	/// Set by OnToShow before a payment starts, and cleared by OnIOSEnd, OnGetWeapon and OnFailure.
	/// </summary>
	public static bool IsWeaponGiftBuy = false;

	private string[] shardstr = new string[] {"http://203.0.113.10/download/img/chaoshentj_1.jpg",
		"http://203.0.113.10/download/img/chaoshentj_2.jpg", 
		"http://203.0.113.10/download/img/chaoshentj_3.jpg"};
	/// <summary>
	/// Sent with OnADCall's OnShowAd request and set back to 0 at the end of VideoHandleAds.
	/// </summary>
	public int kanShiPinId = 0;//目前看广告的Id
	/// <summary>
	/// Stored by ShowChaPing, then passed in the OnShowAdChaPing call.
	/// </summary>
	public int ChaPingId = 0;//目前看插屏的Id

	EventDelegate Tablesucc;

	EventDelegate IosCall;
	EventDelegate IosCallEnd;

	private string logTag = "VungleSample-UNITY-";
	private Action OnStart;
	private Action<AdFinishedEventArgs> OnFinished;
	private Action<bool> OnPlayable;
	private Action<string> OnLog;

	private double[] successIos = new double[]{0, 6,  12,  30,  50,  98, 198, 288,	3, 12, 30, 50, 98 , 0, 0, 0, 0, 8, 18, 6, 60, 98};

	void Awake ()
	{
		// Clears both ad cooldown flags, then registers OnStartADNUmber with
		// TimeManager.EventsNewData so the daily counters reset when that event fires; the handler
		// is added before the TimeManager instance is fetched.
		_instance = this;
		SaveLoad.VUCool = false;
		SaveLoad.ADSCool = false;
		
		TimeManager.EventsNewData.Add (new Action (OnStartADNUmber));

		TimeManager.getInstance();
	}
	/// <summary>
	/// Adds the "Panel-ads" prefab under _gb for one of two shop offers. Type 1 needs shopSeeNum of
	/// at least 1 and seeBnState[10] not equal to 2; type 2 needs shopSeeNumJinBi of at least 1 and
	/// seeBnState[11] not equal to 2. These indices match the VideoHandleAds ids that decrement the
	/// counters, and SetSeeBnState writes the 2. panelads.type is set before the child is added.
	/// </summary>
	public void ShopSeeAds(GameObject _gb, int _type){
		if(_gb!=null&&SaveLoad.shopSeeNum>=1&&_type==1&&SaveLoad.seeBnState[10]!=2){
			panelads.type=_type;
			NGUITools.AddChild(_gb, Resources.Load ("Panel-ads") as GameObject);		
		}
		if(_gb!=null&&SaveLoad.shopSeeNumJinBi>=1&&_type==2&&SaveLoad.seeBnState[11]!=2){
			panelads.type=_type;
			NGUITools.AddChild(_gb, Resources.Load ("Panel-ads") as GameObject);		
		}
	}

	/// <summary>
	/// Puts each per-day counter back to its start value and saves it: ADResurg to 0, every
	/// TSGKNumber and TSXDNumber entry to 3, luckyCS to 5, and ADSNumber and VUNumber to 10. Each
	/// array entry is stored under its own key with the index appended, e.g. "TSGKNumber2".
	/// </summary>
	void OnStartADNUmber(){//假如过零点
		SaveLoad.ADResurg = 0;
		SaveLoad.SaveADResurg ();
		for (int i = 0; i < SaveLoad.TSGKNumber.Length; i++) {
			SaveLoad.TSGKNumber[i] = 3;
			PlayerPrefs.SetInt ("TSGKNumber"+i,3);
		}
		for (int i = 0; i < SaveLoad.TSXDNumber.Length; i++) {
			SaveLoad.TSXDNumber[i] = 3;
			PlayerPrefs.SetInt ("TSXDNumber"+i,3);
		}
		SaveLoad.luckyCS = 5;
		SaveLoad._instance.SaveLuckyCS ();
		SaveLoad.ADSNumber = 10;
		SaveLoad.SaveADSNumber();
		SaveLoad.VUNumber = 10;
		SaveLoad.SaveVUNumber ();
	}

	public  void OnShareInIt(string text = "", string titl = "", int its = 0){
	}
	
	public static void OnDetectionButton(GameObject go){
	}

	/// <summary>
	/// Asks the current Android activity to show an interstitial by calling its OnShowAdChaPing
	/// method with the id; it goes through AndroidJavaClass, so it needs an Android player.
	/// </summary>
	public void ShowChaPing(int _id){//显示MOB插屏广告
			ChaPingId = _id;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("OnShowAdChaPing", new object[]{ChaPingId});
	}


	/// <summary>
	/// Callers set kanShiPinId before this call, and VideoHandleAds clears it back to 0.
	/// </summary>
	public void OnADCall(){//点击调用
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("OnShowAd", new object[]{kanShiPinId});
	}

	
	/// <summary>
	/// Marks that seeBnState entry as 2; ShopSeeAds treats entries 10 and 11 at 2 as closed. A
	/// non-numeric string makes int.Parse throw.
	/// </summary>
	public void SetSeeBnState(string _id){
		int id = int.Parse(_id);
        SaveLoad.seeBnState[id] = 2;
	}

	/// <summary>
	/// Grants a finished video's reward by id. Id 6 gives 2 diamonds, 7 ends the turnover ad, 8
	/// runs SevenDayUI's reward, and 9 records the ad revive and reports 230 to MainUI. Id 10 gives
	/// 170 diamonds and id 11 gives 17000 gold, and each of these two also spends one view of its
	/// shop counter. Any other id grants nothing, but kanShiPinId is still reset to 0.
	/// </summary>
	public void VideoHandleAds(string _id){
		int id = int.Parse(_id);
		switch (id) {
			case 6:
				TopBar._instance.OnDiamond (2);
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 2;
				TS.SetActive (true);
                break;
			case 7:
			TurnoverManger._instance.OnAdvertisementEnd ();
				break;
			case 8:
				SevenDayUI._instance.FaFangShangBei ();
				break;
			case 9:
				SaveLoad.ADResurg = 1;
				SaveLoad.SaveADResurg ();
				MainUI._instance.OnSmsSuccess (230);
				break;
			case 10:
				if(TS != null){
					TopBar._instance.OnDiamond (170);
					GetTS.type[0] = "钻石";
					GetTS.num[0] = 170;
					TS.SetActive (true);
				}else {
					OnGetGoodsShow (2,170);
				}
				// The counter drops only while it is at least 1, so it stops at 0, and ShopSeeAds
				// then stops offering that slot.
				if(SaveLoad.shopSeeNum >=1){
					SaveLoad.shopSeeNum--;
					PlayerPrefs.SetInt ("shopSeeNum", SaveLoad.shopSeeNum);
				}
				break;
			case 11:
				if(TS != null){
					TopBar._instance.OnGold (17000);
					GetTS.type[0] = "金币";
					GetTS.num[0] = 17000;
					TS.SetActive (true);
				}else {
					OnGetGoodsShow (1, 17000);
				}
				if(SaveLoad.shopSeeNumJinBi >=1){
					SaveLoad.shopSeeNumJinBi--;
					PlayerPrefs.SetInt ("shopSeeNumJinBi", SaveLoad.shopSeeNumJinBi);
				}
				break;
		}
		kanShiPinId = 0;
	}

	void OnADSCoolFinsh(){
		SaveLoad.ADSCool = false;
	}
	void OnVUCoolFinsh(){
		SaveLoad.VUCool = false;
	}

	/// <summary>
	/// Parses the product id and passes it as an int to the activity's OnPayBySDK method.
	/// </summary>
	public void OnIOSCall(string id){
        int _id = int.Parse(id);
        
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("OnPayBySDK", new object[]{_id});
	}
	/// <summary>
	/// Ends a payment attempt: clears IsWeaponGiftBuy, closes an open TryOutManger panel, hides
	/// Paused and removes both IAP delegates from TestIAP's lists.
	/// </summary>
	public void OnIOSEnd(string _id){
		IsWeaponGiftBuy = false;
		if(TryOutManger._instance != null && TryOutManger._instance.gameObject.activeSelf)
			TryOutManger._instance.OnClose ();
		Paused.SetActive (false);
		TestIAP.getInstance ().CallBacks.Remove (IosCall);
		TestIAP.getInstance ().CancelHandler.Remove (IosCallEnd);
	}
	
	public void OnTableCall(int a = 1){
	}

	public void TableSuccess(){
		TestAdmobAds.getInstance ().CallBacks.Remove (Tablesucc);
	}

	//---------------------VDO-----------------------
	public void OnVUButton (UIButton go = null)
	{
	}

	public void VUCall ()
	{
	}

	void initializeEventHandlers() {
		
	}
	
	void DebugLog(string message) {
		// DateTime.Today carries only the current date at 00:00, so every message logged on the
		// same day gets the same stamp after logTag.
		Debug.Log(logTag + DateTime.Today + ": " + message);
	}
	
	public void VUSuccess()
	{
	}

	//---------------------admob-----------------------
	public void OnADSButton (UIButton go = null)
	{
	}

	public void ADSCall ()
	{
	}
	//播放成功
	public void ADSuccess(){
		// Pays the ad reward to whichever screen is showing, testing screens in order and stopping
		// at the first match. The top-up panel pays by SaveLoad.ADTypeShop: 1 gives 200 gold, 2
		// gives 2 diamonds and 3 gives 1 grenade. After that come EquipShow, then the main UI with
		// 2 diamonds, then the lucky draw, which spends one luckyCS.
		if(TS != null){
			if(topUpUI != null && topUpUI.activeSelf){
				if(SaveLoad.ADTypeShop == 1){//金币

					TopBar._instance.OnGold (200);
					GetTS.type [0] = "金币";
					GetTS.num [0] = 200;
					TS.SetActive (true);
				}
				if(SaveLoad.ADTypeShop == 2){
					
					TopBar._instance.OnDiamond(2);
					GetTS.type[0] = "钻石";
					GetTS.num[0] = 2;
					TS.SetActive (true);
				}
				if(SaveLoad.ADTypeShop == 3){
					TopBar._instance.OnGrenades(1);
					GetTS.type[0] = "手雷";
					GetTS.num[0] =1;
					TS.SetActive (true);
				}
			}else if(EquipShow._instance != null && EquipShow._instance.gameObject.activeSelf){
				EquipShow._instance.OnEquip3();
			}else if(_MainUI != null && _MainUI.activeSelf){
				TopBar._instance.OnDiamond(2);
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 2;
				TS.SetActive(true);
            }else if(LuckyDrawUI._instance != null && LuckyDrawUI._instance.gameObject.activeSelf){
				SaveLoad.luckyCS--;
				SaveLoad._instance.SaveLuckyCS ();
				LuckyDrawUI._instance.Ontimefalse();
			} 
			
		}else {//魔女
			// Without TS, the top-up case adds a fresh TS prefab under TopUpUI for each reward.
			// The revive and turnover screens get the same handling as VideoHandleAds ids 9 and 7.
			if(TopUpUI._instance != null && TopUpUI._instance.gameObject.activeSelf){
				if(SaveLoad.ADTypeShop == 1){
					GetTS.type[0] = "金币";
					GetTS.num[0] = 200;
					NGUITools.AddChild (TopUpUI._instance.gameObject, Resources.Load ("TS") as GameObject).SetActive (true);
				}
				if(SaveLoad.ADTypeShop == 2){
					GetTS.type[0] = "钻石";
					GetTS.num[0] = 2;
					NGUITools.AddChild (TopUpUI._instance.gameObject, Resources.Load ("TS") as GameObject).SetActive (true);
				}
				if(SaveLoad.ADTypeShop == 3){
					GetTS.type[0] = "手雷";
					GetTS.num[0] = 1;
					NGUITools.AddChild (TopUpUI._instance.gameObject, Resources.Load ("TS") as GameObject).SetActive (true);
				}
			}else if(ResurgenceManger._instance != null && ResurgenceManger._instance.gameObject.activeSelf){
				SaveLoad.ADResurg = 1;
				SaveLoad.SaveADResurg ();
				MainUI._instance.OnSmsSuccess (230);
			}else if(TurnoverManger._instance != null && TurnoverManger._instance.gameObject.activeSelf){
				TurnoverManger._instance.OnAdvertisementEnd ();
			}
			
		}
	}
	
	//SMS成功
	public void OnSuccess(object _id)
	{
		// _id must be a string holding an integer, since it is parsed here through ToString and
		// again below through a string cast. IosCall leaves TestIAP.CallBacks only for ids under
		// 100, while IosCallEnd is removed from CancelHandler and Paused is hidden for every id.
		if(int.Parse(_id.ToString()) < 100)
			TestIAP.getInstance ().CallBacks.Remove (IosCall);
		TestIAP.getInstance ().CancelHandler.Remove (IosCallEnd);
		Paused.SetActive(false);
		num = int.Parse((string)_id);
		// Zeroes the five count slots so the weapon helpers, which fill the first slot still at 0,
		// start at slot 0; GetTS.type is left as it was.
		if(TS != null){
			for(int i=0; i<5; i++){
				GetTS.num[i] = 0;
			}
		}
		// Ids 22–24 and 1–7 are diamond packs and ids 8–12 are gold packs, credited through TopBar
		// and shown in slot 0; without TS, OnGetGoodsShow(2 or 1, amount) takes over. The
		// 540-diamond ids 24 and 3 also close diamondPopup, and FlManger refreshes when FL is
		// visible.
		switch (num){
		case 22://钻石
			if(TS != null){
				TopBar._instance.OnBuyDiamond (60);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 60;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 60);
			}
			break;
		case 23:
			if(TS != null){
				TopBar._instance.OnBuyDiamond (170);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 170;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 170);
			}
			break;
		case 24:
			if(TS != null){
				TopBar._instance.OnBuyDiamond (540);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 540;
				TS.SetActive (true);
				diamondPopup.SetActive (false);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 540);
			}
			break;
		case 1://3月，regex（5.8 重新定价和排序）
			if(TS != null){
				TopBar._instance.OnBuyDiamond (60);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 60;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 60);
			}
			break;
		case 2://3月，regex
			if(TS != null){
				TopBar._instance.OnBuyDiamond (170);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 170;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 170);
			}
			break;
		case 3://3月，regex
			if(TS != null){
				TopBar._instance.OnBuyDiamond (540);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 540;
				TS.SetActive (true);
				diamondPopup.SetActive (false);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 540);
			}
			break;
		case 4://3月，regex
			if(TS != null){
				TopBar._instance.OnBuyDiamond (975);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 975;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 975);
			}
			break;
		case 5://3月，regex
			if(TS != null){
				TopBar._instance.OnBuyDiamond (2100);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 2100;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 2100);
			}
			break;
		case 6://3月
			if(TS != null){
				TopBar._instance.OnBuyDiamond (6000);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 6000;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 6000);
			}
			break;
		case 7://3月
			if(TS != null){
				TopBar._instance.OnBuyDiamond (9600);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				GetTS.type[0] = "钻石";
				GetTS.num[0] = 9600;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (2, 9600);
			}
			break;
		case 8://3月
			if(TS != null){
				TopBar._instance.OnGold (2000);
				GetTS.type[0] = "金币";
				GetTS.num[0] = 2000;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1, 2000);
			}
			break;
		case 9://3月
			if(TS != null){
				TopBar._instance.OnGold (17000);
				GetTS.type[0] = "金币";
				GetTS.num[0] = 17000;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1, 17000);
			}
			break;
		case 10://3月
			if(TS != null){
				TopBar._instance.OnGold (54000);
				GetTS.type[0] = "金币";
				GetTS.num[0] = 54000;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1, 54000);
			}
			break;
		case 11://3月
			if(TS != null){
				TopBar._instance.OnGold (97500);
				GetTS.type[0] = "金币";
				GetTS.num[0] = 97500;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1, 97500);
			}
			break;
		case 12://3月
			if(TS != null){
				TopBar._instance.OnGold (280000);
				GetTS.type[0] = "金币";
				GetTS.num[0] = 280000;
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1, 280000);
			}
			break;
		// With TS, ids 17 and 18 hand off to the week-card and month-card managers; without it,
		// both show 9600 diamonds through OnGetGoodsShow.
		case 17://3月
			if(TS != null){
				VipWeekManger._instance.GetSMS ();//周卡
				SignInUI._instance.PointShow ();
			}else {
				OnGetGoodsShow (2, 9600);
			}
			break;
		case 18://3月
			if(TS != null){
				VipMonthManger._instance.GetSMS ();//月卡
				SignInUI._instance.PointShow ();
			}else {
				OnGetGoodsShow (2, 9600);
			}
			break;
		// Sets giftInfo[0] and grants one medikit, one airstrike and one grenade; the store's
		// goods list refreshes only while KnapsackScroll is open. Without TS this id does nothing.
		case 15://3月  新手礼包go
			if(TS != null){
				SaveLoad.giftInfo [0] = 1;
				SaveLoad.SaveGiftInfo (0);				
				TopBar._instance.OnMedikit (1);
				TopBar._instance.OnAirstrike (1);
				TopBar._instance.OnGrenades (1);

				GetTS.type[0] = "医疗包";
				GetTS.type[1] = "手雷";
				GetTS.type[2] = "火力压制";
				GetTS.num[0] = 1;
				GetTS.num[1] = 1;
				GetTS.num[2] = 1;
				if(KnapsackScroll.activeSelf)
					StoreUI._instance.GoodsUpdateShow ();
				TS.SetActive (true);
				topUpUI.SetActive (false);
                
			}		
			break;
		// OnGetWeapon(17, 0) puts the weapon count in num[0], because the slots were just zeroed:
		// 1 if the weapon is new, or 10 shards if it is owned. Slots 1 and 2 then carry the chips
		// and gold. Ids 20 and 21 do the same with weapons 8 and 16 and larger amounts.
		case 19://3月 强化芯片gp礼包
			if(TS != null){
				OnGetWeapon (17, 0);
				
				TopBar._instance.OnChip (6);	
				
				GetTS.type[1] = "强化芯片";
				GetTS.num[1] = 6;
				TopBar._instance.OnGold (6666);
				GetTS.type[2] = "金币";
				GetTS.num[2] = 6666;
					TS.SetActive (true);
			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		case 20://3月 强化芯片gs礼包
			if(TS != null){
				OnGetWeapon (8, 0);
				
				TopBar._instance.OnChip (20);
				
				GetTS.type[1] = "强化芯片";
				GetTS.num[1] = 20;
				TopBar._instance.OnGold (36666);
				GetTS.type[2] = "金币";
				GetTS.num[2] = 36666;
					TS.SetActive (true);
			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		case 21://3月 强化芯片gr礼包
			if(TS != null){
				
				OnGetWeapon (16, 0);
				
				TopBar._instance.OnChip (60);
				
				GetTS.type[1] = "强化芯片";
				GetTS.num[1] = 60;
				TopBar._instance.OnGold (88888);
				GetTS.type[2] = "金币";
				GetTS.num[2] = 88888;
					TS.SetActive (true);
			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		// Costs 200 diamonds: sets giftInfo[1], deducts the diamonds, then grants weapon 4, or 10
		// shards if it is already owned. SaveLoad.weapon is indexed from 0, so weapon 4 is row 3,
		// while SaveWeapon, haveWeaponList and GetTS.type use the 1-based id. If diamonds are
		// short, the top-up panel opens with type 2.
		case 160://3月  武器礼包1
			if(TS != null){
				if(SaveLoad.diamond >= 200){
					SaveLoad.giftInfo [1] = 1;
					SaveLoad.SaveGiftInfo (1);
					GiftShow();
					
					TopBar._instance.OnDiamond (-200);
					
					if(SaveLoad.weapon[3,7] == 0)  {
						SaveLoad.weapon[3,7] = 1;
						SaveLoad.SaveWeapon (4,7,1);
						WeaponData.haveWeaponList.Add (4);
						GetTS.num[0] = 1;
					}else {
						SaveLoad.weaponDebris[3] += 10;
						SaveLoad.SaveWeaponDebris (3);
						GetTS.num[0] = 10;
					}
					GetTS.type[0] = "4";
					if(weaponScroll.activeSelf)
						StoreUI._instance.WeaponUpdateShow ();
					OnRoleWeapon (4);
					TS.SetActive (true);
					topUpUI.SetActive (false);
				}else {
					TopUpUI.type = 2;
					topUpUI.SetActive (true);
				}
			}else {
				OnGetGoodsShow (1,1);
			}
			
			break;
		// Same flow as id 160, with a cost of 300, giftInfo[2] and weapon 5 (row 4).
		case 170://3月  武器礼包2
			if(TS != null){
				if(SaveLoad.diamond >= 300){
					
					SaveLoad.giftInfo [2] = 1;
					SaveLoad.SaveGiftInfo (2);
					GiftShow();
					
					TopBar._instance.OnDiamond (-300);
					if(FL.activeSelf)
						FlManger._instance.UpdateShow ();
					if(SaveLoad.weapon[4,7] == 0)  {
						SaveLoad.weapon[4,7] = 1;
						SaveLoad.SaveWeapon (5,7,1);
						WeaponData.haveWeaponList.Add (5);
						GetTS.num[0] = 1;
					}else {
						SaveLoad.weaponDebris[4] += 10;
						SaveLoad.SaveWeaponDebris (4);
						GetTS.num[0] = 10;
					}
					GetTS.type[0] = "5";
					if(weaponScroll.activeSelf)
						StoreUI._instance.WeaponUpdateShow ();
					OnRoleWeapon (5);
					TS.SetActive (true);
					topUpUI.SetActive (false);
				}else {
					TopUpUI.type = 2;
					topUpUI.SetActive (true);
				}
			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		// The 400-diamond check only gates the call. OnGetWeapon receives a cost of 0, so it
		// deducts nothing and, since (6, 0) matches its chain rule, also grants weapon 14. Without
		// TS the grant runs with no diamond check.
		case 180://3月  武器礼包3
			if(TS != null){
				if(SaveLoad.diamond >= 400){
					OnGetWeapon (6, 0);
				}else {
					TopUpUI.type = 2;
					topUpUI.SetActive (true);
				}
			}else {
				OnGetWeapon (6, 0);
			}
			break;
		case 190://3月  5.9 新手礼包go
			if(TS != null){
				TopBar._instance.OnMedikit (2);
				TopBar._instance.OnAirstrike (1);
				TopBar._instance.OnGrenades (4);
				GetTS.type[0] = "医疗包";
				GetTS.type[1] = "手雷";
				GetTS.type[2] = "火力压制";
				GetTS.num[0] = 2;
				GetTS.num[1] = 4;
				GetTS.num[2] = 1;
				if(KnapsackScroll.activeSelf)
					StoreUI._instance.GoodsUpdateShow ();
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		case 200://3月  复活
			ResurgenceManger._instance.OnOneResur ();
			break;
		// Grants 400 diamonds plus weapons 7 and 15 (rows 6 and 14), each as ownership or 10
		// shards, shown in slots 0–2. OnRoleWeapon runs for both weapons even without TS.
		case 210://5.9 武器礼包9   暗影李
			if(TS != null){

				SaveLoad.giftInfo [4] = 1;
				SaveLoad.SaveGiftInfo (4);
				GiftShow();
				
				TopBar._instance.OnBuyDiamond (400);
				if(FL.activeSelf)
					FlManger._instance.UpdateShow ();
				if(SaveLoad.weapon[6,7] == 0)  {
					SaveLoad.weapon[6,7] = 1;
					SaveLoad.SaveWeapon (7,7,1);
					WeaponData.haveWeaponList.Add (7);
					GetTS.num[0] = 1;
				}else {
					SaveLoad.weaponDebris[6] += 10;
					SaveLoad.SaveWeaponDebris (6);
					GetTS.num[0] = 10;
				}
				if(SaveLoad.weapon[14,7] == 0)  {
					SaveLoad.weapon[14,7] = 1;
					SaveLoad.SaveWeapon (15,7,1);
					WeaponData.haveWeaponList.Add (15);
					GetTS.num[1] = 1;
				}else {
					SaveLoad.weaponDebris[14] += 10;
					SaveLoad.SaveWeaponDebris (14);
					GetTS.num[1] = 10;
				}
				GetTS.type[0] = "7";
				GetTS.type[1] = "15";
				GetTS.type[2] = "钻石";
				GetTS.num[2] = 400;
				if(weaponScroll.activeSelf)
					StoreUI._instance.WeaponUpdateShow ();
				TS.SetActive (true);
				topUpUI.SetActive (false);
			}else {
				OnGetGoodsShow (1,1);
			}
			OnRoleWeapon (7);
			OnRoleWeapon (15);
			break;
		// Ids 220 and 230 do nothing while TS is assigned.
		case 220://5.9礼包终极版1
			if(TS != null){

			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		case 230://5.9礼包终极版2
			if(TS != null){

			}else {
				OnGetGoodsShow (1,1);
			}
			break;
		}
	}
	public void OnGiftWeaponInstance(int type = 0, bool IsAttempt = false){
		// Spawns GiftWeaponShow under this object at z -500; its static type and IsAttempt are set
		// only after the prefab is added.
		NGUITools.AddChild (this.gameObject,Resources.Load ("GiftWeaponShow") as GameObject).transform.localPosition = new Vector3(0,0,-500);;
		GiftWeaponShow.type = type;
		GiftWeaponShow.IsAttempt = IsAttempt;
	}
	public void OnToShow(string id){
		// Flags the purchase as a weapon gift before starting payment through the shared instance.
		IsWeaponGiftBuy = true;
		_instance.OnIOSCall(id);
	}
	/// <summary>
	/// Grants weapon it for the given diamond cost when affordable; otherwise opens the top-up
	/// panel when TS is assigned, or the shop through UIControl. Example: with 250 diamonds and a
	/// cost of 300, the top-up panel opens with type 2.
	/// </summary>
	public void OnGiftWeaponBuy(int it = 1, int diamond = 0){
		if(SaveLoad.diamond >= diamond){
			OnGetWeapon (it,diamond);
		}else if(TS != null) {
			TopUpUI.type = 2;
			topUpUI.SetActive(true);
		}else {
			UIControl.instance.OnShopShow (0);
		}
	}
	/// <summary>
	/// Grants 1-based weapon it and charges diamond. For it below 7, giftInfo[it - 3] is set, e.g.
	/// 4 sets giftInfo[1] and 6 sets giftInfo[3]. The id goes into the first null GetTS.type slot
	/// and the count into the first GetTS.num slot still at 0, so callers clear slots first, and
	/// repeated grants stack into later slots.
	/// </summary>
	public void OnGetWeapon(int it = 1, int diamond = 0){//得到武器
		IsWeaponGiftBuy = false;
		
		if(it < 7){
			SaveLoad.giftInfo [it - 3] = 1;
			SaveLoad.SaveGiftInfo (it - 3);
		}
		
		for(int i=0; i<GetTS.type.Length; i++){
			if(GetTS.type[i] == null){
				GetTS.type[i] = it.ToString();
				break;
			}
		}
		OnRoleWeapon (it);
		if(TS != null){//代码去黑
			if(GiftWeaponShow._instance != null && GiftWeaponShow._instance.gameObject.activeSelf){
				GiftWeaponShow._instance.OnClose (false);
			}
			// Column 7 of the weapon row stays 0 until the weapon is granted. A new weapon is
			// saved, added to haveWeaponList and shown with count 1; an owned one instead adds 10
			// to weaponDebris for its row and shows 10.
			if(SaveLoad.weapon[it -1,7] == 0)  {
				
				SaveLoad.weapon[it -1,7] = 1;
				SaveLoad.SaveWeapon (it,7,1);
				WeaponData.haveWeaponList.Add (it);
				for(int i=0; i<GetTS.num.Length; i++){
					if(GetTS.num[i] == 0){
						GetTS.num[i] = 1;
						break;
					}
				}
			}else {
				
				SaveLoad.weaponDebris[it - 1] += 10;
				SaveLoad.SaveWeaponDebris (it - 1);
				
				for(int i=0; i<GetTS.num.Length; i++){
					if(GetTS.num[i] == 0){
						GetTS.num[i] = 10;
						break;
					}
				}
				
			}
			if(weaponScroll.activeSelf)
				StoreUI._instance.WeaponUpdateShow ();
			
			GiftShow();
			// Deducts by passing the negated cost to OnDiamond; a cost of 0 changes nothing.
			TopBar._instance.OnDiamond(-diamond);
			TS.SetActive (true);
			// Free grants of weapon 4, 5 or 6 chain into 12, 13 or 14, which take the next free
			// type and count slots, so one gift shows two weapons. The chained ids are 7 or above,
			// so they set no giftInfo entry and chain no further.
			if(it == 4 && diamond == 0){
				OnGetWeapon(12, 0);
			}
			if(it == 5 && diamond == 0){
				OnGetWeapon(13, 0);
			}
			if(it == 6 && diamond == 0){
				OnGetWeapon(14, 0);
			}
		}else {//魔女
			
			// Without TS nothing is saved: 10 goes into the first zero count slot and, unless
			// TryOutManger is open, into the next zero slot as well.
			for(int i=0; i<GetTS.num.Length; i++){
				if(GetTS.num[i] == 0){
					GetTS.num[i] = 10;
					break;
				}
			}

			if(TryOutManger._instance != null && TryOutManger._instance.gameObject.activeSelf){
				TryOutManger._instance.OnBuyWeapon ();
			}else{
				for(int i=0; i<GetTS.num.Length; i++){
					if(GetTS.num[i] == 0){
						GetTS.num[i] = 10;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks the equipped weapons from the range of useWeapon1. At 8 or below, weapon 17 takes slot
	/// 1, a weapon up to 8 that is higher than slot 1 replaces it, and one above 8 that is higher
	/// than useWeapon2 replaces slot 2; from 9 to 16 the two ranges swap roles. Example: with slots
	/// at 5 and 10, it = 7 makes slot 1 equal 7, and it = 12 makes slot 2 equal 12.
	/// </summary>
	public void OnRoleWeapon(int it = 1){//解锁武器
		if(SaveLoad.useWeapon1 <= 8){
			if(it == 17){
				SaveLoad.useWeapon1 = it;//切換武器 暗影战甲
				
				SaveLoad.SaveUseWeapon1 ();
			}else if(it <= 8 && it > SaveLoad.useWeapon1){
				SaveLoad.useWeapon1 = it;//切換武器
				
				SaveLoad.SaveUseWeapon1 ();
			}else if(it > 8 && it > SaveLoad.useWeapon2){
				SaveLoad.useWeapon2 = it;//切換武器
				
				SaveLoad.SaveUseWeapon2 ();
			}
		}else if(SaveLoad.useWeapon1 <= 16){
			if(it == 17){
				SaveLoad.useWeapon1 = it;//切換武器 暗影战甲
				
				SaveLoad.SaveUseWeapon1 ();
			}else if(it > 8 && it > SaveLoad.useWeapon1){
				SaveLoad.useWeapon1 = it;//切換武器
				
				SaveLoad.SaveUseWeapon1 ();
			}
			else if(it <= 8 && it > SaveLoad.useWeapon2){
				SaveLoad.useWeapon2 = it;//切換武器
				
				SaveLoad.SaveUseWeapon2 ();
					}
		}else if(SaveLoad.useWeapon1 == 17){
			if(it == 17){
				SaveLoad.useWeapon1 = it;//切換武器 暗影战甲
				
				SaveLoad.SaveUseWeapon1 ();
			}else if(it <= 8 && it > SaveLoad.useWeapon1){
				SaveLoad.useWeapon1 = it;//切換武器
				
				SaveLoad.SaveUseWeapon1 ();
			}else if(it > 8 && it > SaveLoad.useWeapon2){
				SaveLoad.useWeapon2 = it;//切換武器
				
				SaveLoad.SaveUseWeapon2 ();
			}
		}
		// Refreshes only the first active view, in this order.
		if(TS != null){//代码去黑
			if(MainButtonClick._instance != null && MainButtonClick._instance.gameObject.activeSelf){
				MainButtonClick._instance.OnRoleWeaponShowManger ();
			}else if(WeaponUI._instance != null && WeaponUI._instance.gameObject.activeSelf){
				WeaponUI._instance.init ();
				WeaponUI._instance.OnRoleWeaponShow ();
			}else if(RoleShowUI._instance != null && RoleShowUI._instance.gameObject.activeSelf){
				RoleShowUI._instance.OnRoleWeaponShowManger ();
			}else if(RoleInfoManager._instance != null && RoleInfoManager._instance.gameObject.activeSelf){
				RoleInfoManager._instance.OnRoleWeaponShowManger ();
			}else if(PKManager._instance != null && PKManager._instance.gameObject.activeSelf){
				PKManager._instance.OnRoleWeaponShowManger ();
			}else if(WeaponCard._instance != null && WeaponCard._instance.gameObject.activeSelf){
				WeaponCard._instance.OnRightClick ();
			}
		}
	}
	
	/// <summary>
	/// With VersionMark.IS_SNIPER, the pair (1, 1) means there is no amount to show, and
	/// MainUI.OnSmsSuccess receives the last purchase id held in num; any other pair fills and
	/// shows the popup. Without that flag, MainUI receives num every time.
	/// </summary>
	private void OnGetGoodsShow(int type = 1, int _num = 1){
		if(VersionMark.IS_SNIPER){
			if(type == 1 && _num == 1){
				MainUI._instance.OnSmsSuccess (num);
			}else {
				GetGoodsShow (type , _num).SetActive (true);
			}
		}else {
			MainUI._instance.OnSmsSuccess (num);
		}
	}
	/// <summary>
	/// Type 1 writes gold and type 2 writes diamonds into slot 0; any other type leaves GetTS
	/// untouched. The TS prefab is loaded from Resources on the first call and only reactivated
	/// after that.
	/// </summary>
	private GameObject GetGoodsShow(int type, int _num){
		if(type == 1){
			GetTS.type[0] = "金币";
			GetTS.num[0] = _num;
		}else if(type == 2){
			GetTS.type[0] = "钻石";
			GetTS.num[0] = _num;
		}
		if(go == null){
			go = NGUITools.AddChild (this.gameObject, Resources.Load ("TS") as GameObject);
		}else {
			go.SetActive (true);
		}
		return go;
	}
	
	private void GiftShow(){
		// Each check stands alone, so the main UI and the weapon UI can both refresh.
		if(_MainUI.activeSelf){
			MainButtonClick._instance.GiftShow ();
		}
		if(weaponUI.activeSelf){
			WeaponUI._instance.GiftShow ();
		}
	}
	
	private void OnFailure(string _id)
	{
		// Every failure clears the weapon-gift flag; only id 12 has handling, which stops the
		// revive countdown.
		IsWeaponGiftBuy = false;
		int id = int.Parse(_id);
		switch(id)
		{
		case 12:
			ResurgenceManger._instance.countdown = false;
			break;
		}
	}
	private void IsSMS(string _id){
		
		// The argument is ignored; isSMS becomes 2 on every call.
		SaveLoad.isSMS = 2; 
	}
	private void GetOperatorID(string _id){
		// Logs the raw value first, so a non-numeric id is still logged before int.Parse throws.
		DebugManager.Log (_id);
		SaveLoad.OperatorID = int.Parse(_id); 
	}
	private void CDkeyGold(string _num){
		// Redeems a gold code: zeroes the five count slots, credits the parsed amount, shows it in
		// slot 0 and hides topUpUI, so TS and topUpUI must be assigned. CDkeyDiamond does the same
		// for diamonds.
		for(int i=0; i<5; i++){
			GetTS.num[i] = 0;
		}
		TopBar._instance.OnGold (int.Parse(_num));
		GetTS.type[0] = "金币";
		GetTS.num[0] = int.Parse(_num);
		TS.SetActive (true);
		topUpUI.SetActive (false);
	}
	private void CDkeyDiamond(string _num){
		for(int i=0; i<5; i++){
			GetTS.num[i] = 0;
		}
		TopBar._instance.OnDiamond (int.Parse(_num));
		GetTS.type[0] = "钻石";
		GetTS.num[0] = int.Parse(_num);
		TS.SetActive (true);
		topUpUI.SetActive (false);
	}
	private int saveTime;
	private int EveryplayingTime;
	void Update(){
		// Counts whole seconds of play into EveryTimeOnline until it passes 4000, comparing
		// (int)Time.time with the last second seen, and saves once per five-second bucket.
		// Example: at Time.time 12.3, second 12 differs from 11, so the count rises, and 12.3/5
		// gives bucket 2, so a save happens when that bucket first appears. A frame spanning
		// several seconds counts only one.
		if(SaveLoad.EveryTimeOnline <= 4000){
			if(EveryplayingTime != (int)Time.time){
				EveryplayingTime = (int)Time.time;
				SaveLoad.EveryTimeOnline++;
			}
			if(saveTime != (int)(Time.time/5)){
				saveTime = (int)(Time.time/5);
				SaveLoad.SaveEveryTimeOnline ();
			}
		}
	}
	/// <summary>
	/// 是否可以弹出30点消费框
	/// </summary>
	/// <param name="_id"></param>
	void IsShowBig(string _id){
		// Only the exact string "0" sets isShow30 to false; any other value sets it to true.
		if(_id == "0")
			SaveLoad.isShow30 = false;
		else 
			SaveLoad.isShow30 = true;
	}

	private void SetTelecomVersions(string str){
		SaveLoad.TelecomVersions=str;
	}
}
