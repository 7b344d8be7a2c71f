using UnityEngine;
using GSM.MoreAppsPage;
using UnityEngine.Events;

public class MoreAppMnager : MonoBehaviour {
    private UITexture MoreButtonSprite;
    private UIButton MoreButton;
    private UIButton AppContentButon;
    private UITexture AppContentSprite;
    private UIButton Close;
    private GameObject AppBG;
    private UnityAction action;
    public static int AppNumber = 0;
	void Awake () 
    {
        MoreButtonSprite = transform.Find("Panel/MoerButton").GetComponent<UITexture>();
        MoreButton = transform.Find("MoerButton0").GetComponent<UIButton>();
        MoreButton.onClick.Add(new EventDelegate(this, "OnMoerClick"));
        AppContentSprite = transform.Find("Panel/AppBG/AppContent").GetComponent<UITexture>();
        AppContentButon = transform.Find("Panel/AppBG/AppContent").GetComponent<UIButton>();
        AppContentButon.onClick.Add(new EventDelegate(this, "OnAppContentClick"));
        Close = transform.Find("Panel/AppBG/Close").GetComponent<UIButton>();
        Close.onClick.Add(new EventDelegate(this, "OnCloseClicK"));
        AppBG = transform.Find("Panel/AppBG").gameObject;                             
	}
	
    
	void Start () 
    {
        OnJudgeShow();
        if(MoreButton.gameObject.activeSelf)
        {
            UpdateInformation();
        }
	}
	void Update () 
    {
		
	}
    private void OnJudgeShow()
    {
        MoreButton.gameObject.SetActive(false);
        MoreButtonSprite.gameObject.SetActive(false);
        // Both the button and its icon are hidden first, so they stay hidden unless every
        // condition holds.
        if (MoreAppHandler.updatesChecked && MoreAppHandler.currentDesc.Enable && MoreAppHandler.currentDesc.AppsCount > 0 && !MoreButton.gameObject.activeSelf)
        {
            MoreButtonSprite.gameObject.SetActive(true);
            MoreButton.gameObject.SetActive(true);
       
        }
    }
    private void OnMoerClick()
    {
        AppBG.SetActive(true);
        UpdateInformation();
    }
    private void OnAppContentClick()
    {
        DCEvent.onEvent("ShareGame_" + MoreAppHandler.currentDesc.Items[AppNumber].Id, "1");
        // The action is captured first because OnCloseClicK advances AppNumber and
        // UpdateInformation replaces action. The action that runs is the one for the banner that
        // was clicked.
        UnityAction selectedAction = action;
        OnCloseClicK();
        selectedAction();
    }
    private void OnCloseClicK()
    {
        AppBG.gameObject.SetActive(false);
        if (AppNumber < MoreAppHandler.currentDesc.Items.Count - 1)
        {
            AppNumber++;
        }
        else
        {
            AppNumber = 0;
        }
        UpdateInformation();
    }
    private void UpdateInformation()
    {
        MoreAppHandler.MoreAppsDescriptor mDesc = MoreAppHandler.currentDesc;
        MoreButtonSprite.mainTexture = Utils.GetTex2dIcon(AppNumber);
        AppContentSprite.mainTexture = Utils.GetBanner(AppNumber);
        // The banner is first sized to its texture, then rescaled to two thirds of the root's
        // manual width with its aspect ratio kept. For example, with a manual width of 1280 and a
        // 1024×256 banner, it becomes 853×213.
        AppContentSprite.width = AppContentSprite.mainTexture.width;
        AppContentSprite.height = AppContentSprite.mainTexture.height;
        float Lengths = (float)AppContentSprite.mainTexture.width / (float)AppContentSprite.mainTexture.height;
        AppContentSprite.width = (int)(gameObject.transform.root.GetComponent<UIRoot>().manualWidth / 1.5f);
        AppContentSprite.height = (int)(AppContentSprite.width / Lengths);
        action = MoreAppHandler.getBtnAction(mDesc.Items[AppNumber].Id);
    }
}
