/*
 * Builds and drives a list of VIP daily reward rows inside an NGUI grid. On Awake it reads a JSON
 * array from the VIPDayBonus resource once, clones one row per entry and stores it in gock by its
 * ID. Each time the object is enabled, OnKStartClick marks row buttons as claimed, claimable or
 * locked from SaveLoad.vipNum and SaveLoad.YLQVIP. A row's button calls OnL<ID>Click, which
 * records the claim through Ongock, copies that row's reward amounts and sprite names into GetTS,
 * shows TS and hands each reward to TopBar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipQDManger : MonoBehaviour {
	public UIGrid gri;
	/// <summary>
	/// Rows are indexed by JSON ID minus one, so IDs must run from 1 to 5. The OnLnClick handlers
	/// and OnKStartClick reach rows by these indexes.
	/// </summary>
	GameObject[] gock=new GameObject[5];
	/// <summary>
	/// VipWP is the row template cloned for each JSON entry; TS is the object activated after a
	/// claim.
	/// </summary>
	public GameObject VipWP,TS;
	public static VipQDManger _instance;
	static Dictionary<string,int> tg;	
	/// <summary>
	/// Rows are built here only once. Unity calls Awake before the first OnEnable, so the first
	/// OnKStartClick finds gock filled.
	/// </summary>
	void Awake(){
		_instance=this;
		ReandJson();//加载数据
	}
	/// <summary>
	/// Button states are refreshed on every enable, so claims or VIP changes made while the panel
	/// was hidden show when it opens again.
	/// </summary>
	void OnEnable(){	
		OnKStartClick();
		
	}
	/// <summary>
	/// 加载数据
	/// </summary>
	void ReandJson(){
		// The resource text is parsed as a top-level array. Each element is one VIP level with an
		// ID, up to five Jl<n> sprite names and matching Jlsl<n> amounts.
		string gb=Resources.Load("VIPDayBonus").ToString();
		var Jsonobject=SimpleJSON.JSON.Parse(gb);
		var xmckkk=Jsonobject.AsArray;
		foreach (SimpleJSON.JSONNode exw in xmckkk){
			GameObject go=Instantiate(VipWP);
			go.transform.parent=gri.gameObject.transform;
			go.transform.localPosition=Vector3.zero;
			go.transform.localScale=new Vector3(1,1,1);
			// Slot children are named 1 to 5. Each slot is hidden first and shown only when the
			// entry passes the Jl null check for it, so unused slots stay hidden.
			for(int i=1;i<6;i++){
				go.transform.Find(i+"").gameObject.SetActive(false);
				if(exw["Jl"+i.ToString()]!=null){
					go.transform.Find(i+"").gameObject.SetActive(true);
					go.transform.Find(i+"/award").GetComponent<UISprite>().spriteName=(string)exw["Jl"+i.ToString()];
					// Most rewards get three quarters of the slot width; 扫荡卷 and 火力压制 get the full
					// width. Height keeps the atlas sprite's aspect ratio. Example: for 金币 with a
					// slot 100 wide and an atlas sprite 80 by 64, the width is 75 and the height
					// is 64/80*75 = 60. Names not listed keep the template's size.
					switch(go.transform.Find(i+"/award").GetComponent<UISprite>().spriteName){
					case "金币":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "扫荡卷":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "医疗包":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "手雷":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "火力压制":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "强化芯片":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "体力":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;
					case "钻石":
						go.transform.Find(i+"/award").GetComponent<UISprite>().width=(int)((go.transform.Find(i+"").GetComponent<UISprite>().localSize).x/4f*3f);
						go.transform.Find(i+"/award").GetComponent<UISprite>().height=(int)((float)(go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().height)/go.transform.Find(i+"/award").GetComponent<UISprite>().GetAtlasSprite().width*go.transform.Find(i+"/award").GetComponent<UISprite>().width);
						break;	
					}
					
					// The claim handlers later read this text back with int.Parse, so Jlsl values
					// must be plain integers.
					go.transform.Find(i+"/Label").GetComponent<UILabel>().text=(string)exw["Jlsl"+i.ToString()];	
				}
			}
			// The handler is bound by method name, so an entry with ID n needs a matching
			// OnLnClick method; only IDs 1 to 5 have one.
			EventDelegate OnL1Click = new EventDelegate(this, "OnL" + (string)exw["ID"] + "Click");
			go.transform.Find("LQ").GetComponent<UIButton>().onClick.Add(OnL1Click);
			go.transform.Find("LQ").GetComponent<UIButton>().normalSprite="btn_buy2";
			go.transform.Find("LQ").GetComponent<UISprite>().spriteName="btn_buy2";
			// Every row starts locked, with the 未完成 label and a disabled button. OnKStartClick
			// unlocks rows afterwards.
			go.transform.Find("LQ/Label1").GetComponent<UILabel>().text="未完成";
			go.transform.Find("LQ/Label").gameObject.SetActive(false);
			go.transform.Find("LQ/Label1").gameObject.SetActive(true);
			go.transform.Find("LQ").GetComponent<UIButton>().enabled=false;
			go.transform.Find("LQ/dian").gameObject.SetActive(false);
			go.transform.Find("VIP").GetComponent<UISprite>().spriteName="vip"+(string)exw["ID"];
			gock[exw["ID"].AsInt-1]=go;
		}
		// Reposition lays out the new children in the grid once all rows exist.
		gri.Reposition();
	}
	
	/// <summary>
	/// 界面初始化
	/// </summary>
	public void OnKStartClick(){
		for(int i=0;i<SaveLoad.vipNum&&i<=SaveLoad.YLQVIP;i++){
			gock[i].transform.Find("LQ").GetComponent<UIButton>().normalSprite="btn_buy1";
			gock[i].transform.Find("LQ").GetComponent<UISprite>().spriteName="btn_buy1";
			gock[i].transform.Find("LQ/Label").gameObject.SetActive(true);
			gock[i].transform.Find("LQ/Label1").gameObject.SetActive(false);
			gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled=true;
			gock[i].transform.Find("LQ/dian").gameObject.SetActive(true);
		}
		for(int i=0;i<SaveLoad.YLQVIP;i++){
			gock[i].transform.Find("LQ").GetComponent<UIButton>().normalSprite="btn_buy2";
			gock[i].transform.Find("LQ").GetComponent<UISprite>().spriteName="btn_buy2";
			gock[i].transform.Find("LQ/Label1").GetComponent<UILabel>().text="已领取";
			gock[i].transform.Find("LQ/Label").gameObject.SetActive(false);
			gock[i].transform.Find("LQ/Label1").gameObject.SetActive(true);
			gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled=false;
			gock[i].transform.Find("LQ/dian").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// This claims row 0. Ongock records the claim, then GetTS.num is zeroed and only the first
	/// slot's amount and icon are copied before TS is shown and TopBar gets the reward.
	/// </summary>
	void OnL1Click(){
		Ongock(0);
		
		for(int i=0;i<5;i++){
			GetTS.num[i]=0;
		}
		// The amount comes from the row's label text, which was set from Jlsl1 when the row was
		// built.
		GetTS.num[0]=int.Parse(gock[0].transform.Find("1/Label").GetComponent<UILabel>().text);
		GetTS.type[0]=gock[0].transform.Find("1/award").GetComponent<UISprite>().spriteName;
		TS.SetActive(true);
		
		
		TopBar._instance.OnWT(int.Parse(gock[0].transform.Find("1/Label").GetComponent<UILabel>().text),gock[0].transform.Find("1/award").GetComponent<UISprite>().spriteName);
	}
	/// <summary>
	/// This follows the same pattern for row 1 with slots 1 and 2. Row n reads exactly n slots, so
	/// the JSON for ID n must fill slots 1 to n. Only GetTS.num is reset here; GetTS.type entries
	/// past the row's count keep earlier values.
	/// </summary>
	void OnL2Click(){
		Ongock(1);
		for(int i=0;i<5;i++){
			GetTS.num[i]=0;
		}
		for(int i=1;i<3;i++){
			
			GetTS.num[i-1]=int.Parse(gock[1].transform.Find(i+"/Label").GetComponent<UILabel>().text);
			GetTS.type[i-1]=gock[1].transform.Find(i+"/award").GetComponent<UISprite>().spriteName;
			TopBar._instance.OnWT(int.Parse(gock[1].transform.Find(i+"/Label").GetComponent<UILabel>().text),gock[1].transform.Find(i+"/award").GetComponent<UISprite>().spriteName);
		}	TS.SetActive(true);
	}
	void OnL3Click(){
		Ongock(2);
		for(int i=0;i<5;i++){
			GetTS.num[i]=0;
		}
		for(int i=1;i<4;i++){
			
			GetTS.num[i-1]=int.Parse(gock[2].transform.Find(i+"/Label").GetComponent<UILabel>().text);
			GetTS.type[i-1]=gock[2].transform.Find(i+"/award").GetComponent<UISprite>().spriteName;
			TopBar._instance.OnWT(int.Parse(gock[2].transform.Find(i+"/Label").GetComponent<UILabel>().text),gock[2].transform.Find(i+"/award").GetComponent<UISprite>().spriteName);
		}	TS.SetActive(true);
	}
	void OnL4Click(){
		Ongock(3);
		for(int i=0;i<5;i++){
			GetTS.num[i]=0;
		}
		for(int i=1;i<5;i++){
			
			GetTS.num[i-1]=int.Parse(gock[3].transform.Find(i+"/Label").GetComponent<UILabel>().text);
			GetTS.type[i-1]=gock[3].transform.Find(i+"/award").GetComponent<UISprite>().spriteName;
			TopBar._instance.OnWT(int.Parse(gock[3].transform.Find(i+"/Label").GetComponent<UILabel>().text),gock[3].transform.Find(i+"/award").GetComponent<UISprite>().spriteName);
		}	TS.SetActive(true);
	}
	void OnL5Click(){
		Ongock(4);
		for(int i=0;i<5;i++){
			GetTS.num[i]=0;
		}
		for(int i=1;i<6;i++){
			
			GetTS.num[i-1]=int.Parse(gock[4].transform.Find(i+"/Label").GetComponent<UILabel>().text);
			GetTS.type[i-1]=gock[4].transform.Find(i+"/award").GetComponent<UISprite>().spriteName;
			TopBar._instance.OnWT(int.Parse(gock[4].transform.Find(i+"/Label").GetComponent<UILabel>().text),gock[4].transform.Find(i+"/award").GetComponent<UISprite>().spriteName);
		}	TS.SetActive(true);
	}
	
	//领取
	void Ongock(int i){
		// Claiming advances the saved counter. Because OnKStartClick only unlocks row YLQVIP, the
		// clicked row i matches the old counter. Example: going from 1 to 2 with vipNum 3 makes
		// row 2 claimable after the refresh below.
		SaveLoad.YLQVIP++;
		SaveLoad._instance.SaveYLQVIP();
		// The parent is sent OnJC before the row is restyled as claimed.
		gameObject.transform.parent.SendMessage("OnJC");
		gock[i].transform.Find("LQ").GetComponent<UIButton>().normalSprite="btn_buy2";
		gock[i].transform.Find("LQ").GetComponent<UISprite>().spriteName="btn_buy2";
		gock[i].transform.Find("LQ/Label1").GetComponent<UILabel>().text="已领取";
		gock[i].transform.Find("LQ/Label").gameObject.SetActive(false);
		gock[i].transform.Find("LQ/Label1").gameObject.SetActive(true);
		gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled=false;
		gock[i].transform.Find("LQ/dian").gameObject.SetActive(false);
		// This refresh unlocks the next row when the VIP level allows it.
		OnKStartClick();
	}
	/// <summary>
	/// This coroutine waits 0.2 seconds after starting, then disables row i's button and hides its
	/// dot.
	/// </summary>
	IEnumerator WaitAndPrint(int i) {
		yield return new WaitForSeconds(0.2f);
		gock[i].transform.Find("LQ").GetComponent<UIButton>().enabled=false;
    	gock[i].transform.Find("LQ/dian").gameObject.SetActive(false);
    }

}
