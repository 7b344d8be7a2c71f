using UnityEngine;

public class GiftWeaponShow : MonoBehaviour {
    public static int type;
    private GameObject weaponShow;
    private GameObject go;
    public static GiftWeaponShow _instance;
    private UITexture BG;
    private UIButton Close;
    private UIButton Attempt;
    private UIButton Buy;
    private GameObject weaponAll;
    private UIButton ToShow;
    private string OnShowZi;
    private UITexture ZI;
    private UITexture GiftLabel1;
    private UITexture GiftLabel2;
    public static bool IsAttempt = false;
    /// <summary>
    /// The price for pack type t is needDiamond[t - 4].
    /// </summary>
    private int[] needDiamond = new int[] { 200, 300, 400 };
	void Awake () 
    {
        _instance = this;
        BG = transform.Find("Panel/BG").GetComponent<UITexture>();
        GiftLabel1 = transform.Find("Panel/GiftLabel1").GetComponent<UITexture>();
        GiftLabel2 = transform.Find("Panel/GiftLabel2").GetComponent<UITexture>();
        Close = transform.Find("Panel/Close").GetComponent<UIButton>();
        Close.onClick.Add(new EventDelegate(this, "OnClose"));
        Attempt = transform.Find("Panel/Attempt").GetComponent<UIButton>();
        Attempt.onClick.Add(new EventDelegate(this, "OnAttempt"));
        Buy = transform.Find("Panel/Buy").GetComponent<UIButton>();
        Buy.onClick.Add(new EventDelegate(this, "OnBuy"));
        weaponShow = transform.Find("Panel/Weapon/Weapon/Weapon").gameObject;
        weaponAll = transform.Find("Panel/Weapon").gameObject;
        ZI = transform.Find("Panel/ZI").GetComponent<UITexture>();
        ToShow = transform.Find("Panel/ToShow").GetComponent<UIButton>();
        ToShow.onClick.Add(new EventDelegate(this, "OnToShow"));     
	}
	void Start () 
    {
        if(IsAttempt)
        {
            Close.gameObject.SetActive(false);
            Buy.gameObject.SetActive(false);
            Attempt.gameObject.SetActive(true);
            ToShow.gameObject.SetActive(false);
            // Both modes load the same "free" caption folder.
            OnShowZi = "free";
        }
        else{
            Close.gameObject.SetActive(true);
            Buy.gameObject.SetActive(false);
            Attempt.gameObject.SetActive(false);
            ToShow.gameObject.SetActive(true);
            OnShowZi = "free";
        }
        switch (type)
        {
            case 4:
                BG.mainTexture = Resources.Load("GiftQL") as Texture2D;
                GiftLabel1.mainTexture = Resources.Load("GiftQLLabel1") as Texture2D;
                GiftLabel2.mainTexture = Resources.Load("GiftQLLabel2") as Texture2D;
                OnShowWeapon(412);
                break;
            case 5:
                BG.mainTexture = Resources.Load("GiftHJ") as Texture2D;
                GiftLabel1.mainTexture = Resources.Load("GiftHJLabel1") as Texture2D;
                GiftLabel2.mainTexture = Resources.Load("GiftHJLabel2") as Texture2D;
                OnShowWeapon(513);
                break;
            case 6:
                BG.mainTexture = Resources.Load("GiftJY") as Texture2D;
                GiftLabel1.mainTexture = Resources.Load("GiftJYLabel1") as Texture2D;
                GiftLabel2.mainTexture = Resources.Load("GiftJYLabel2") as Texture2D;
                OnShowWeapon(614);
                break;
        }
        // The caption texture path is "WeaponGift/free/" plus the type, for example
        // "WeaponGift/free/5". The caption is loaded but starts hidden.
        ZI.mainTexture = Resources.Load("WeaponGift/" + OnShowZi + "/" + type.ToString()) as Texture2D;
        ZI.gameObject.SetActive(false);
	}
    public void OnToShow()
    {
        switch (type)
        {
            case 4:
                // Packs 4, 5 and 6 send codes "22", "23" and "24".
                SMSsuccess._instance.OnToShow("22");
                break;
            case 5:
                SMSsuccess._instance.OnToShow("23");
                break;
            case 6:
                SMSsuccess._instance.OnToShow("24");
                break;
        }
        // Passing true keeps the trial panel open.
        OnClose(true);
    }
    public void OnBuy()
    {
        SMSsuccess._instance.OnGiftWeaponBuy(type, needDiamond[type - 4]);
        // The weapon preview is hidden during the purchase; OnWeaponAllShow brings it back.
        weaponAll.SetActive(false);
    }
    public void OnWeaponAllShow()
    {
        weaponAll.SetActive(true);
    }
    private void OnAttempt()
    {
        TryOutManger._instance.OnSure();
        OnClose(false);
    }
    private void OnShowWeapon(int i = 0)
    {
        // Only one preview exists at a time; the previous one is destroyed before the new one is
        // made.
        if(go != null)
        {
            Destroy(go);
        }
        go = Instantiate(Resources.Load("WeaponShow/" + i)) as GameObject;
        go.transform.parent = weaponShow.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
        // The preview is parented, placed at the origin, kept at unit scale and tilted 40 degrees
        // about z.
        go.transform.localEulerAngles = new Vector3(0, 0, 40);
        Transform[] rodAtom = go.GetComponentsInChildren<Transform>();
        foreach (Transform rodAtom2 in rodAtom)
        {
            // Every child transform goes to layer 11, except in previews of prefab 7 or 15, which
            // go to layer 31.
            rodAtom2.gameObject.layer = 11;
            if (go.name == "7(Clone)" || go.name == "15(Clone)")
            {
                rodAtom2.gameObject.layer = 31;
            }
        }
    }
    public void OnClose(bool IsTryDis = false)
    {
        if(GiftPrompt._instance != null && GiftPrompt._instance.gameObject.activeSelf)
        {
            GiftPrompt._instance.OnClose();
        }
        if(!IsTryDis && TryOutManger._instance != null && TryOutManger._instance.gameObject.activeSelf)
        {
            TryOutManger._instance.OnClose();
        }
        // IsAttempt is reset so the next popup opens in normal mode unless it is set again.
        IsAttempt = false;
        Destroy(this.gameObject);
    }
}
