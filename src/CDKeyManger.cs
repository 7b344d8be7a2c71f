/*
 * Runs a redemption panel. It shows the device identifier and a code label, and when the award
 * button is pressed it downloads JSON from URL. It looks up the entry keyed by "identifier-code",
 * reads Diamond and Gold amounts from it and grants them through TopBar. The code is stored in
 * SaveLoad so that the same code cannot be redeemed twice in a row, and anything that fails shows
 * the ADTS popup with TsType 5.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using LoaderLib;

public class CDKeyManger : MonoBehaviour
{
	UIButton CloseButton;
	UIButton CreatKeyButton;
	UIButton GetAwardButton;

    UILabel key;
    UILabel Serial;

	public string URL;

	/// <summary>
	/// Amounts parsed from the server response, kept between coroutines and reset to zero after a
	/// diamond award.
	/// </summary>
	int numDiamond = 0;
	int numGold = 0;

	TweenAlpha OLD;

	/// <summary>
	/// Buttons are wired by the method name as a string, so renaming OnClose, OnCreatKey or
	/// OnGetAward silently breaks the click.
	/// </summary>
	void Awake()
	{
		CloseButton = transform.Find("Close").GetComponent<UIButton>();
		CloseButton.onClick.Add(new EventDelegate(this, "OnClose"));
		
		CreatKeyButton = transform.Find("CreatKey").GetComponent<UIButton>();
		CreatKeyButton.onClick.Add(new EventDelegate(this, "OnCreatKey"));

		GetAwardButton = transform.Find("GetAward").GetComponent<UIButton>();
		GetAwardButton.onClick.Add(new EventDelegate(this, "OnGetAward"));

        key = transform.Find("Show/Label").GetComponent<UILabel>();
        Serial = transform.Find("Serial").GetComponent<UILabel>();
	}

	void Start()
	{
		// The device identifier is also the first half of the server lookup key.
		Serial.text=SystemInfo.deviceUniqueIdentifier;
		key.text="请输入兑换码";

	}

	void OnCreatKey()
	{
	}

	void OnGetAward()
	{

		// Rejects the untouched prompt text and the code that was last redeemed.
		if(key.text != "请输入兑换码" && key.text !=SaveLoad.CDKey){

			StartCoroutine(OnCreatJson());
		}
		else{
			ADTSManger.TsType = 5;
			NGUITools.AddChild(transform.parent.parent.gameObject,Resources.Load("ADTS")  as GameObject);
		}
	}

	IEnumerator OnCreatJson()
	{
        WWW www = new WWW(URL);
        yield return www;//一直等到返回文本

        yield return StartCoroutine(OnUpdateInfo(www.text));
	}

	IEnumerator OnUpdateInfo(string www)
	{
		JSONNode rootNode = JSON.Parse(www);

		// With serial "ABC" and key "123", this reads rootNode["ABC-123"].
		JSONArray appsArray = rootNode[Serial.text+"-"+key.text].AsArray;
		
		// Each entry overwrites the amounts, so the values from the last entry are the ones used.
		for(int i=0 ; i<appsArray.Count ; i ++)
		{
			numDiamond = appsArray[i]["Diamond"].AsInt;
			numGold = appsArray[i]["Gold"].AsInt;
		}
		
		// Gold is only granted inside OnToAward, which runs only when the diamond amount is
		// positive.
		if(numDiamond <=0)
		{
			ADTSManger.TsType = 5;
            NGUITools.AddChild(transform.parent.parent.gameObject, Resources.Load("ADTS") as GameObject);
		}
		else
		{
			yield return StartCoroutine(OnToAward());
		}
	}

	IEnumerator OnToAward()
	{
		if(numDiamond > 0)
		{
            SaveLoad.CDKey = key.text;
            SaveLoad.SaveCDKey();

			TopBar._instance.OnDiamond(numDiamond);
			
			// GetTS slot 0 holds diamonds and slot 1 holds gold.
			GetTS.type[0] = "钻石";
			GetTS.num[0] = numDiamond;

			Debug.Log("给予奖励钻石");
		}

		if(numGold > 0)
		{
            SaveLoad.CDKey = key.text;
            SaveLoad.SaveCDKey();

			TopBar._instance.OnGold(numGold);
			
			GetTS.type[1] = "金币";
			GetTS.num[1] = numGold;
			
			Debug.Log("给予奖励金币");
		}

		if(numDiamond > 0)
		{
            NGUITools.AddChild(transform.parent.gameObject, Resources.Load("TS") as GameObject).SetActive(true);
			
			// Resets the amounts before the panel destroys itself.
			numDiamond = 0;numGold = 0;
			
			OnClose();
		}

        yield break;

	}

	void OnClose()
	{
		Destroy(gameObject);
    }

}
