/*
 * Toggles game audio from a sprite-based button, and on repeated presses can grant a one-time gift
 * to returning players through LogoManger and SaveLoad.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour {
	
	private AudioListener mainList;
	private AudioSource bjSound;
	/// <summary>
	/// Both objects must exist under these exact names when Start runs.
	/// </summary>
	void Start () {
		mainList = GameObject.Find("Main Camera").GetComponent<AudioListener>();
		bjSound = GameObject.Find("UI Root/Camera").GetComponent<AudioSource>();
		
		EventDelegate btnclick = new EventDelegate(this,"OnStartClose");
		gameObject.GetComponent<UIButton>().onClick.Add(btnclick);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnStartClose(){
		LogoManger.soundNum ++;
		//老玩家新手奖励
		if(LogoManger.soundNum > 5 && SaveLoad.isOpenOldPlayer == 0 && SaveLoad.guide == -2 && SaveLoad.isSelectRole == false){
			LogoManger.firstGift = 1;
			SaveLoad.isOpenOldPlayer = 1;
			SaveLoad._instance.SaveIsOpenOldPlayer();
			LogoManger._instance.OldPlayerShow();
		}
		// The sprite name holds the on/off state: btn_sound1 turns the listener and the UI
		// camera's AudioSource off and shows btn_sound2, btn_sound2 does the reverse, and any
		// other name changes nothing.
		if(gameObject.GetComponent<UISprite>().spriteName == "btn_sound1"){
			mainList.enabled = false;
			bjSound.enabled = false;
			gameObject.GetComponent<UISprite>().spriteName = "btn_sound2";
			gameObject.GetComponent<UIButton>().normalSprite = "btn_sound2";
		}else if(gameObject.GetComponent<UISprite>().spriteName == "btn_sound2"){
			mainList.enabled = true;
			bjSound.enabled = true;
			gameObject.GetComponent<UISprite>().spriteName = "btn_sound1";
			gameObject.GetComponent<UIButton>().normalSprite = "btn_sound1";
		}
	}
}
