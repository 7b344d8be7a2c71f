using UnityEngine;

public class DiamondManger : MonoBehaviour {
    public static DiamondManger _instance = null;
    private GameObject pro;
    private UIButton close1;
    private UIButton close2;
    private UILabel sureLabel;
    private UIButton addDiamond;
    private UIButton addDiamond2;
    private UILabel Money;
    //钻石付费的样式
    public static int pattern;
    private GameObject shop;
    private UILabel introduce;
    private UILabel diamondNumberLabel;
    private int giveDiamondNumber;
    private int moneyNumber;
    private bool asd = false;
	void Awake () 
    {
        _instance = this;
        pro = transform.Find("PromptUI").gameObject ;
        addDiamond = transform.Find("PromptUI/Diamond/Button/sure").GetComponent<UIButton>();
        addDiamond.onClick.Add(new EventDelegate(this, "OnCall"));
        // The confirm button's caption is read from Determineandpurchase at index SureNumber.
        addDiamond.gameObject.transform.Find("Label").GetComponent<UILabel>().text = SaveLoad.Determineandpurchase[SaveLoad.SureNumber];
        close2 = transform.Find("PromptUI/Diamond/Button/close").GetComponent<UIButton>();
        close2.onClick.Add(new EventDelegate(this, "OnClose"));
        addDiamond2 = transform.Find("PromptUI/Diamond/Button2/sure").GetComponent<UIButton>();
        addDiamond2.onClick.Add(new EventDelegate(this, "OnCall"));
        close1 = transform.Find("PromptUI/Diamond/Button2/close").GetComponent<UIButton>();
        close1.onClick.Add(new EventDelegate(this, "OnClose"));
       Money = transform.Find("PromptUI/Diamond/Money").GetComponent<UILabel>();
       introduce = transform.Find("PromptUI/Diamond/Label").GetComponent<UILabel>();
       diamondNumberLabel = transform.Find("PromptUI/Diamond/Diamond/Label").GetComponent<UILabel>();
       GameConst.CapacityEnd.Add(new EventDelegate(this,"OnAddDiamond"));
    }

    private void OnEnable()
    {
        if(pattern == 0)
        {
            Money.text = "资费15元";
            moneyNumber = 15;
            giveDiamondNumber = 170;       
        }
        else if(pattern == 1)
        {
            Money.text = "资费30元";
            moneyNumber = 30;
            giveDiamondNumber = 540;          
        }
        diamondNumberLabel.text = giveDiamondNumber.ToString();
        introduce.text = "钻石不足，是否花费" + moneyNumber.ToString() + "元立即购买" + giveDiamondNumber.ToString() + "钻石。";
        if (!VersionMark.IS_SNIPER)
        {
            // Operator 2 gets the second button row with the price label visible. Every other
            // operator gets the first row with the price hidden.
            if (SaveLoad.OperatorID == 2)
            {
                addDiamond.transform.parent.gameObject.SetActive(false);
                addDiamond2.transform.parent.gameObject.SetActive(true);
                Money.gameObject.SetActive(true);
            }
            else
            {
                addDiamond.transform.parent.gameObject.SetActive(true);
                addDiamond2.transform.parent.gameObject.SetActive(false);
                Money.gameObject.SetActive(false);
            }
        }
        else
        {
            pro.SetActive(false);
            // TopUpUI.type is set before the child is created or re-shown: 1 for pattern 3,
            // otherwise 2.
            TopUpUI.type = 2;
            if(pattern == 3)
            {
                TopUpUI.type = 1;
            }
            if(shop == null)
            {
                // The TopUpUI child is created once and reused on later enables.
                shop = NGUITools.AddChild(gameObject, Resources.Load("TopUpUI") as GameObject);
                shop.SetActive(true);
            }
            else
            {
                shop.SetActive(true);
            }
           
        }
    }
    private void Update()
    {
        // Closing the top-up child counts as a cancelled purchase, so this closes without success.
        if (this.gameObject != null && this.gameObject.activeSelf && shop != null && !shop.gameObject.activeSelf)
        {
            OnClose(false);       
        }
    }
    public void OnAddDiamond()
    {
        // Only an active prompt responds, so a completed payment credits at most the panel that is
        // open.
        if(this.gameObject != null &&  this.gameObject.activeSelf)
        {
             if(!VersionMark.IS_SNIPER)
             {
                 // Outside the sniper build the amount is added both to the bought-diamond total
                 // and to the balance, and each is saved.
                 SaveLoad.AddDiamond += giveDiamondNumber;
                 SaveLoad.SaveBuyDiamond();
                 SaveLoad.diamond += giveDiamondNumber;
                 SaveLoad.SaveDiamond();
             }
             OnClose(true);
        }  
    }
    private void OnCall()
    {
        if (pattern == 0)
        {
              // Pattern 0 maps to OnCall(2) and pattern 1 to OnCall(3). Other patterns do nothing.
              MainUI._instance.OnCall(2);           
        }
        else if(pattern == 1)
        {
            MainUI._instance.OnCall(3);
        }
        
    }
    public void OnClose(bool success = false)
    {
       
        gameObject.SetActive(false);
        if(success)
        {
            // After a successful purchase, the first active panel in this order resumes: billing
            // gets more time, resurrection revives, and the weapon trial buys the gift weapon.
            // Otherwise the turnover panel is shown and, for pattern 1, grants all rewards.
            if (BillingManger._instance != null && BillingManger._instance.gameObject.activeSelf)
            {               
                BillingManger._instance.OnAddTime();
            }
            else if(ResurgenceManger._instance != null && ResurgenceManger._instance.gameObject.activeSelf)
            {
                ResurgenceManger._instance.OnResurgence();
            }
            else if(TryOutManger._instance != null && TryOutManger._instance.gameObject.activeSelf)
            {
                GiftWeaponShow._instance.OnBuy();
            }
            else
            {
                TurnoverManger._instance.gameObject.SetActive(true);
                if(pattern == 1)
                {
                    TurnoverManger._instance.OnGetALLRewards();
                }
            }                  
        }   
    }
}
