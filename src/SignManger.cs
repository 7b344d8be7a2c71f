/*
 * Drives a sign-in panel with four tabs, each a UIButton paired with a content panel. Awake caches
 * a "dian" child under every button, OnEnable refreshes those markers from counters kept in
 * SaveLoad, and Start wires the tab clicks. Every click goes through BtnShow, so after a click one
 * tab looks selected and only its panel is visible. ShowVip leaves this panel for the VIP screen.
 */
using UnityEngine;

public class SignManger : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the instance that woke most recently is the one other code reaches.
	/// </summary>
	public static SignManger _intance;
	
	public UIButton mrButton;
	public UIButton lxButton;
	public UIButton vipButton;
	public UIButton flButton;
	
	public GameObject mrInterface;
	public GameObject lxInterface;
	public GameObject vipInterface;
	public GameObject flInterface;
	public GameObject vipUI;
	
	private GameObject mrDian;
	private GameObject lxDian;
	private GameObject vipDian;
	private GameObject flDian;
	//签到兑换价格
	public static int[] ru = new int[]{100,150,200,300,500,800,1000,2000};
	
	void Awake(){
		_intance = this;
		
		// Each tab button needs a child named "dian"; otherwise Find returns null and the
		// .gameObject access throws, which stops the rest of Awake.
		mrDian = mrButton.gameObject.transform.Find("dian").gameObject;
		lxDian = lxButton.gameObject.transform.Find("dian").gameObject;
		vipDian = vipButton.gameObject.transform.Find("dian").gameObject;
		flDian = flButton.gameObject.transform.Find("dian").gameObject;
		
	}
	/// <summary>
	/// Runs every time the panel is shown, so the markers reflect SaveLoad values that changed
	/// while it was hidden.
	/// </summary>
	void OnEnable(){
		OnJC();
	}
	void UpdateShow(){
		//每日签到
		System.DateTime yesterday = System.DateTime.Now.AddDays(-1);
		bool signedYesterday = yesterday.Month == SaveLoad.month && yesterday.Day == SaveLoad.day;
		if(System.DateTime.Now.Month == SaveLoad.month || signedYesterday){
			// Extends the streak when the last sign-in was yesterday, also across a month boundary;
			// any other gap resets the streak.
			if(signedYesterday){
				SaveLoad.lxqd ++;
				if(SaveLoad.lxqd > 5){
					SaveLoad.lxqd = 5;
				}
				if(SaveLoad.NowLX >= 5){
					SaveLoad.NowLX = 4;
				}
			}else if(System.DateTime.Now.Day - SaveLoad.day == 0){
				
			}else{
				SaveLoad.lxqd = 1;
				SaveLoad.NowLX = 0;
			}
		}else{
			SaveLoad.lxqd = 1;
			SaveLoad.NowLX = 0;
		}
		SaveLoad._instance.SaveLxQd();
		SaveLoad._instance.SaveNowLX();
		
		//今日是否签到
		if(System.DateTime.Now.Month == SaveLoad.month){			
			if(System.DateTime.Now.Day - SaveLoad.day == 0){
				if(SaveLoad.YQ ==0){
					MrqdManger.qian = false;
				}else{
					MrqdManger.qian = true;
				}
			}else{
				SaveLoad.YLQVIP = 0;
				MrqdManger.qian = false;
				SaveLoad.YQ = 0;
				SaveLoad._instance.SaveYQ();
			}
		}else{
			SaveLoad.YLQVIP = 0;
			MrqdManger.qian = false;
			SaveLoad.YQ = 0;
			SaveLoad.NowSign = 0;
			SaveLoad._instance.SaveNowSign(0);
			SaveLoad._instance.SaveYQ();
		}
	}
	/// <summary>
	/// Public so other code can refresh the markers. Each marker is on while SaveLoad shows
	/// something left to take: the VIP one when vipNum exceeds YLQVIP, the lx one when lxqd exceeds
	/// NowLX, and the mr one while YQ is 0.
	/// </summary>
	public void OnJC(){
		if(SaveLoad.vipNum > SaveLoad.YLQVIP){
			vipDian.SetActive(true);
		}else{
			vipDian.SetActive(false);
		}
		if(SaveLoad.lxqd > SaveLoad.NowLX) {
			lxDian.SetActive(true);
		}else{
			lxDian.SetActive(false);
		}
		if(SaveLoad.YQ==0){
			mrDian.SetActive(true);
		}else{
			mrDian.SetActive(false);
		}
		// Turned off first, then on if any threshold in ru is reached by AddDiamond while its
		// buyLQ slot is still 0, so buyLQ needs at least ru.Length entries. Example: AddDiamond
		// 250 with buyLQ[0] 1 and buyLQ[1] 0 turns it on through ru[1] = 150.
		flDian.SetActive(false);
		for(int i = 0;i<ru.Length;i++){
			if(SaveLoad.buyLQ[i] == 0 && SaveLoad.AddDiamond >= ru[i]){
				flDian.SetActive(true);
			}
		}
	}
	void Start () {
		// The handlers are found by these method name strings, so renaming OnMrClick or the others
		// means changing the strings too.
		EventDelegate mrClick = new EventDelegate(this,"OnMrClick");
		mrButton.onClick.Add(mrClick);
		
		EventDelegate lxClick = new EventDelegate(this,"OnLxClick");
		lxButton.onClick.Add(lxClick);
		
		EventDelegate vipClick = new EventDelegate(this,"OnVipClick");
		vipButton.onClick.Add(vipClick);
		
		EventDelegate flClick = new EventDelegate(this,"OnFlClick");
		flButton.onClick.Add(flClick);
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OnMrClick(){
		BtnShow(mrButton,mrInterface);
	}
	void OnLxClick(){
		BtnShow(lxButton,lxInterface);
	}
	void OnVipClick(){
		BtnShow(vipButton,vipInterface);
	}
	void OnFlClick() {
		BtnShow(flButton,flInterface);
	}
	/// <summary>
	/// All four tabs are reset to the unselected look and all four panels hidden before btn is
	/// styled and go shown; the reset has to come first, or it would undo the selected look.
	/// </summary>
	void BtnShow(UIButton btn,GameObject go){
		mrButton.gameObject.GetComponent<UISprite>().spriteName = "btn_sign_2";
		mrButton.normalSprite = "btn_sign_2";
		mrButton.transform.Find("Label1").gameObject.SetActive(false);
		mrButton.transform.Find("Label2").gameObject.SetActive(true);
		
		lxButton.gameObject.GetComponent<UISprite>().spriteName = "btn_sign_2";
		lxButton.normalSprite = "btn_sign_2";
		lxButton.transform.Find("Label1").gameObject.SetActive(false);
		lxButton.transform.Find("Label2").gameObject.SetActive(true);
		
		vipButton.gameObject.GetComponent<UISprite>().spriteName = "btn_sign_2";
		vipButton.normalSprite = "btn_sign_2";
		vipButton.transform.Find("Label1").gameObject.SetActive(false);
		vipButton.transform.Find("Label2").gameObject.SetActive(true);
		
		flButton.gameObject.GetComponent<UISprite>().spriteName = "btn_sign_2";
		flButton.normalSprite = "btn_sign_2";
		flButton.transform.Find("Label1").gameObject.SetActive(false);
		flButton.transform.Find("Label2").gameObject.SetActive(true);
		
		mrInterface.SetActive(false);
		lxInterface.SetActive(false);
		vipInterface.SetActive(false);
		flInterface.SetActive(false);
		
		btn.gameObject.GetComponent<UISprite>().spriteName = "btn_sign_1";
		btn.normalSprite = "btn_sign_1";
		btn.transform.Find("Label1").gameObject.SetActive(true);
		btn.transform.Find("Label2").gameObject.SetActive(false);
		
		go.SetActive(true);
	}
	/// <summary>
	/// TopBar.OnConv is given the panel being left and the one being shown.
	/// </summary>
	public void ShowVip(){
		vipUI.SetActive(true);
		this.gameObject.SetActive(false);
		TopBar._instance.OnConv(this.gameObject,vipUI);
	}
}
