/*
 * Runs the lost-stage screen. It plays a sound, stops the background music, turns off input and
 * the timer, and shows the stage name and fail reason. It refunds 5 energy, sends fail events, and
 * wires the exit buttons. Which buttons stay usable depends on boss mode, the map index and
 * SaveLoad.IsOneFail.
 */
using UnityEngine;
public class FailedUI : MonoBehaviour {
    private UIButton    Reset;
    private UIButton    BackToLogin;
    private UIButton    BackQ;
    private UIButton    BackG;
    private AudioSource BGM;
    private Transform   PTransform;
    private UILabel     bt;
    private UILabel     failReason;
    private PlayerController playerCtrl;

    public AudioClip oudSound;
    void Start() {
              // Fires only on non-boss waves outside map 0 whose number is a multiple of 3; for
              // example enterWaveNum 6 qualifies, 7 does not.
              if(GameConst.enterWaveNum%3==0&&!SaveLoad.isBoss&&GameConst.showMapIndex!=0)
        {
            SMSsuccess._instance.OnTableCall(2);
        }

        SaveLoad.interfaceJump=4;   
        MainUI.IsTimeUpdate=false;
        playerCtrl=GameSystem.instance.player.GetComponent<PlayerController>();
        PTransform        =transform;
        BGM               = GameObject.Find("System/AudioEnv").GetComponent<AudioSource>(); 
        bt        = transform.Find("ChapterName").             GetComponent<UILabel> ();
        BackQ             = transform.Find("NeedSwap")  .GetComponent<UIButton>();
        BackG             = transform.Find("NeedUpgrade").GetComponent<UIButton>();
        BackQ.onClick.Add (new EventDelegate(this,"OnBackQ"));
        BackG.onClick.Add (new EventDelegate(this,"OnBackG"));
        failReason=transform.Find("FailReason/Label").GetComponent<UILabel>();
        Utils.PlaySoundAtPosition(oudSound, Vector3.zero, 0.8f,transform, 1.0f, false);
        // Turns off general UI clicks and touch input while this screen is up.
        UIControl.UIClickEnable=false;
        EasyTouchManager.IsEnable=false;
        SaveLoad.LSSL=0;
        // Starts flattened to zero height and grows to full size over 0.1 seconds.
        gameObject.transform.localScale=new Vector3(1, 0, 0);
        TweenScale.Begin(this.gameObject,0.1f,new Vector3(1, 1, 1));
        if(BGM!=null)
        {
            BGM.Stop();
        }
        // The title is set only when entered from UI; non-boss stages look up their name by
        // ButtonClick.Level_G.
        if (GameConst.FromUI)
        {
            if (!SaveLoad.isBoss)
            {
                GkInv mInv = new GkInv();
                GkXin.inventoryGkDict.TryGetValue(ButtonClick. Level_G,out mInv);
                bt .text = mInv.GkNname;
            }
            else
            {
                bt.text="Boss关卡";
            }
        }
        // Zero or negative hp reports player death; any other loss reports running out of time.
        if(playerCtrl.properties.hp<=0)
        {
            failReason.text="失败原因:玩家死亡。";
        }
        else
        {
            failReason.text="失败原因:未在指定时间内完成目标。";
        }
        // && binds tighter than ||, so map 2 wave 6 or map 4 wave 3 always shows the time-out
        // reason, even if the player died.
        if(GameConst.showMapIndex==2&&GameConst.showWaveIndex==6||GameConst.showMapIndex==4&&GameConst.showWaveIndex==3) 
        {
            failReason.text="失败原因:未在指定时间内完成目标。";
        }

        Reset             = PTransform.FindChild("Reset").             GetComponent<UIButton>();

        Reset.onClick.Add (new EventDelegate(UIControl.instance,"ReloadScreen"));

        BackToLogin       = PTransform.FindChild("BackToLogin").       GetComponent<UIButton>();
        BackToLogin.     onClick.Add (new EventDelegate(this,"OnToLogin"));
        if (!SaveLoad.Again)
        {
            ButtonClick.IsOpen=false;
        }
        SaveLoad.energy+=5;
        SaveLoad.SaveEnergy();
        // Records end-of-stage level, hp and weapon damage before the events below are sent.
        DCEventManger.SurplusPlayerLevels = SaveLoad.LV;
        DCEventManger.SurplusHP=PlayerController.instance.          properties.        hp;
        DCEventManger.EndRIF=  PlayerController.instance.          Rifle.        Damage;
        DCEventManger.EndSNI=  PlayerController.instance.          Sniper.        Damage;

        if(!SaveLoad.isBoss)
        {
            DCEventManger.OnDCEvent(ButtonClick. Level_G);
            DCEventManger.OnFailDCEvent(ButtonClick. Level_G);
        }
        else
        {
            // Boss stages get no retry: Reset is hidden and BackToLogin is centred at x 0, keeping
            // its height.
            Reset.gameObject.SetActive(false);
            (BackToLogin).transform.localPosition=new Vector3(0f,(BackToLogin).transform.localPosition.y,0);
            // Waves 3, 4, 6 and 7 send event ids 101 to 104; any other wave sends none.
            switch(GameConst.showWaveIndex)
            {
                case 3:
                    DCEventManger.OnFailDCEvent(101);
                    DCEventManger.OnDCEvent(101);
                    break;
                case 4:
                    DCEventManger.OnFailDCEvent(102);

                    DCEventManger.OnDCEvent(102);
                    break;
                case 6:
                    DCEventManger.OnFailDCEvent(103);
                    DCEventManger.OnDCEvent(103);
                    break;
                case 7:
                    DCEventManger.OnFailDCEvent(104);

                    DCEventManger.OnDCEvent(104);
                    break;
            }
        }
        if(GameConst.showMapIndex== 6)
        {
            BackG.enabled=false;
            BackQ.enabled=false;
        }
        // Outside map 6, when IsOneFail is 0, NeedUpgrade and BackToLogin are disabled and
        // NeedSwap is marked by a Click prefab child shifted 20 units right and up.
        if (SaveLoad.IsOneFail==0&&GameConst.showMapIndex!=6)
        {
            BackG.enabled=false;
            BackG.state=UIButtonColor.State.Disabled;
            BackToLogin.enabled=false;
            BackToLogin.state=UIButtonColor.State.Disabled;
            NGUITools.AddChild(BackQ.gameObject, Resources.Load("Click") as GameObject).transform.localPosition += new Vector3(20f,20f,0f);
        }
    }
    /// <summary>
    /// Each handler leaves through BackToLogin with its own interfaceJump: 3 here, 4 for NeedSwap,
    /// 5 for NeedUpgrade.
    /// </summary>
    void OnToLogin()
    {
        SaveLoad.interfaceJump=3;
        UIControl.instance.BackToLogin ();
    }
    void OnBackQ()
    {
        UIControl.instance.BackToLogin ();
        SaveLoad.interfaceJump=4; 

    }
    void OnBackG()
    {
         
        UIControl.instance.BackToLogin ();
        SaveLoad.interfaceJump=5; 
    }
}
