/*
 * Builds and orders a daily task list. Awake creates one rWK row per entry of the DayTask JSON
 * resource and keys its RWKManger by ID minus one. Each time the panel opens, TaskOrder refreshes
 * every row and moves claimed rows to the end. After a yield it moves claimable rows to the front,
 * and ShowTask then lays the rows out along x in taskOrder. OnTo and OnTo2 leave this panel for
 * the levels or store screen, chosen by task Id.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
public class TaskManger : MonoBehaviour {
	//挂载的对象
	public static TaskManger _instance = null;
	public GameObject rWK;
	public GameObject levels;
	public GameObject storeUI;
	public GameObject dialogueUI;
	public GameObject TS;
	private UIGrid gri;
	private GameObject scrol;
	private GameObject guideK;
	private Dictionary<int, RWKManger> inventoryRWDict = new Dictionary<int, RWKManger>();//保存背包对象数组
	private ArrayList TaskList = new ArrayList();//保存任务对象数组

	public bool griRP;

	public static int taskNum;
	public static int getNum;
	/// <summary>
	/// Entry i holds the dictionary key shown in slot i, so this assumes ten tasks with keys 0 to
	/// 9.
	/// </summary>
	private int[] taskOrder = new int[]{0,1,2,3,4,5,6,7,8,9};
	
	private JSONNode por;
	private JSONNode por1;
	void Awake(){
		_instance = this;
		gri = transform.Find ("Scroll View/Grid").GetComponent<UIGrid> ();
		scrol = transform.Find("Scroll View").gameObject;
		guideK = transform.Find("Scroll View/guide").gameObject;
		ReandJson();
	}
	void OnEnable(){
		// At guide step 22 the dialogue and the guide frame are shown; otherwise the frame stays
		// hidden.
		if(SaveLoad.guide == 22){
			dialogueUI.SetActive(true);
			guideK.SetActive(true);
		}else{
			guideK.SetActive(false);
		}
		//排序
		TaskOrder();
		// Clears the first five reward counters each time the panel opens.
		for(int i = 0;i<5;i++){
			GetTS.num[i] = 0;
		}
	}
	void Start () {
	
	}
	void Update () {
	
	}
	public void TaskOrder(){
		// StartCoroutine runs only up to the yield, so the claimed-to-end pass in the loop below
		// happens before the claimable-to-front pass in WaitAndPrint.
		StartCoroutine(WaitAndPrint(0));
		foreach (GameObject TL in TaskList) {
			// UpdateLQ runs first so that the LQ sprite and label checked next are current.
			TL.GetComponent<RWKManger>().UpdateLQ();
			if(TL.transform.Find("LQ").GetComponent<UIButton>().normalSprite == "btn_buy2" && TL.transform.Find("LQ/Label1").GetComponent<UILabel>().text == "已领取"){
				OnYC();
			}
		}
		
	}
	private IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		for (int i = 0;i <inventoryRWDict.Count;i++) {
			RWKManger RM = new RWKManger();
			inventoryRWDict.TryGetValue(i, out RM);
			// A row whose button shows btn_buy1 moves to the front, and the slots before it shift
			// right. Example: with order 0,1,2,3,… and key 3 at slot 3, the result is 3,0,1,2,4,….
			// A higher key moved in the same pass ends up ahead of lower ones.
			if(RM.getW.GetComponent<UIButton>().normalSprite == "btn_buy1"){
				for(int k = 0;k<taskOrder.Length;k++){
					if(i == taskOrder[k]){
						int a = taskOrder[k];
						for(int l = 9;l>0;l--){
							if(l <= k){
								taskOrder[l] = taskOrder[l-1];
							}
						}
						taskOrder[0] = a;
					}
				}
			}
		}
		ShowTask();
	}
	void ShowTask(){
		//排列
		for(int i =0;i<taskOrder.Length;i++){
			RWKManger RM = new RWKManger();
			inventoryRWDict.TryGetValue(taskOrder[i], out RM);
			// Slot i sits at x = -123 + 328i, so slot 0 is at -123 and slot 1 at 205, the same
			// spacing ReandJson uses.
			RM.gameObject.transform.localPosition = new Vector3(-123+328*i, 6.4f, 0f);
		}
	}
	//已领取排列到末尾
	public void OnYC(){
		for (int i = 0;i <inventoryRWDict.Count;i++) {
			RWKManger RM = new RWKManger();
			inventoryRWDict.TryGetValue(i, out RM);
			// A claimed row moves to the end, and the later slots shift left. Example: key 2 at
			// slot 2 in 0,1,2,…,9 gives 0,1,3,…,9,2.
			if(RM.getW.GetComponent<UIButton>().normalSprite == "btn_buy2" && RM.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text == "已领取"){
				for(int k = 0;k<taskOrder.Length;k++){
					if(i == taskOrder[k]){
						int a = taskOrder[k];
						for(int l = 0;l<9;l++){
							if(l >= k){
								taskOrder[l] = taskOrder[l+1];
							}
						}
						taskOrder[9] = a;
					}
					
				}
			}
		}
		ShowTask();
	}
	void OnTaskJ(){
		//检查任务
		for(int i=0;i<taskNum;i++){
			if (inventoryRWDict.ContainsKey (i)) {
				OnTarget1(i);
				OnTarget2(i);
				Debug.Log(taskNum);
			}
		}
	}
	void ReandJson(){
		// DayTask must parse to a JSON array, and a repeated ID makes Dictionary.Add throw.
		string fileName = Resources.Load("DayTask").ToString();
		JSONNode datas = JSON.Parse(fileName);
		JSONArray items = datas.AsArray;
		
		foreach (JSONNode item in items) {
			//实例化Task预设物体,然后设置各个参数
			GameObject task = NGUITools.AddChild (scrol.gameObject, rWK);
			task.transform.localPosition = new Vector3(328*(item["ID"].AsInt - 1) - 123, 6.4f, 0);
			task.GetComponent<RWKManger> ().ReandJson (item);
			TaskList.Add (task);
			inventoryRWDict.Add (item ["ID"].AsInt - 1, task.GetComponent<RWKManger>());
		}
	}
	
	
	public void OnTarget1(int Id){
		RWKManger inventor = new RWKManger ();
		// The key is zero-based, that is task ID minus one, and the call forwards to that row's
		// own OnTarget1.
		inventoryRWDict.TryGetValue (Id, out inventor);
		inventor.GetComponent<RWKManger> ().OnTarget1 ();
	}
	public void OnTarget2(int Id){
		RWKManger inventor = new RWKManger ();
		inventoryRWDict.TryGetValue (Id, out inventor);
		inventor.GetComponent<RWKManger> ().OnTarget2 ();
	}
	/// <summary>
	/// Id below 4 opens levels, 4 to 6 opens the store with shopNum 3, and 7 opens it with shopNum
	/// 1; higher Ids leave this panel as it is.
	/// </summary>
	public void OnTo(RWKManger RW){
		if(RW.Id<4){
			levels.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,levels);
		}else if(RW.Id >= 4 && RW.Id < 7){
			StoreUI.shopNum = 3;
			storeUI.gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,storeUI);
		}else if(RW.Id == 7){
			StoreUI.shopNum = 1;
			storeUI.gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,storeUI);
		}
	}
	/// <summary>
	/// Like OnTo, except that only Id 7 goes to the store, with shopNum 1, and every other Id opens
	/// levels.
	/// </summary>
	public void OnTo2(RWKManger RW){
		if(RW.Id<7){
			levels.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,levels);
		}else if(RW.Id == 7){
			StoreUI.shopNum = 1;
			storeUI.gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,storeUI);
		}else{
			levels.SetActive(true);
			this.gameObject.SetActive(false);
			TopBar._instance.OnConv(this.gameObject,levels);
		}
	}
	// Sets the first four type labels for each claim: the reward popup clears them when it closes.
	public void TSshow(){
		GetTS.type[0] = "金币";
		GetTS.type[1] = "强化芯片";
		GetTS.type[2] = "钻石";
		GetTS.type[3] = "扫荡券";
		TS.SetActive(true);
	}
}
