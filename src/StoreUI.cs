/*
 * Runs the in-game shop screen, which has four tabs (weapons, roles, knapsack goods, gift packs)
 * that share one set of buttons and scroll panels. Each time the screen is enabled it builds a
 * weapon card and a role card for every entry in WeaponData.weaponList and RoleData.roleList. It
 * then reopens the tab saved in the static shopNum. Disabling the screen destroys those cards
 * again. While the screen is open, Update drives a first-visit hint and a delayed "return" prompt
 * on TopBar. Other methods let cards refresh, open the top-up panel, or hand off to the
 * strengthen, role-show and lucky-draw screens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StoreUI : MonoBehaviour {
	/// <summary>
	/// 武器强化
	/// </summary>
	public GameObject strengthenUI;
	/// <summary>
	/// 武器展示
	/// </summary>
	public GameObject weaponShow;
	/// <summary>
	/// 武器卡
	/// </summary>
	public GameObject weaponCard;
	/// <summary>
	/// 角色卡
	/// </summary>
	public GameObject roleCard;
	/// <summary>
	/// 角色展示
	/// </summary>
	public GameObject roleShowUI;
	/// <summary>
	/// 复活提示
	/// </summary>
	public GameObject promptUI;
	/// <summary>
	/// 对话音频
	/// </summary>
	public GameObject dialogueUI;
	/// <summary>
	/// 充值界面
	/// </summary>
	public GameObject topUpUI;
	/// <summary>
	/// 转盘抽奖
	/// </summary>
	public GameObject LuckyDrawUI;

	private UIGrid weaponGrid;
	private UIGrid roleGrid;
	private GameObject ts;
	/// <summary>
	/// Holds up to 18 weapon card objects by list index so OnEx can reach cards 8 to 16 directly.
	/// It is refilled, not cleared, on each enable.
	/// </summary>
	private GameObject[] weaponCardGa = new GameObject[18];
	private ArrayList weaponCardList = new ArrayList();
	private ArrayList roleCardList = new ArrayList();
	private bool isShowReturn;
	private float timer;

	private UIButton btnWeapon;
	private UIButton btnPlayer;
	private UIButton btnKnapsack;
	private UIButton btnGift;
	private UILabel weaponLabel;
	private UILabel palyerLabel;
	private UILabel knapsackLabel;
	private UILabel giftLabel;
	private Color color;
	private GameObject weaponScroll;
	private GameObject playerScroll;
	private GameObject knapsackScroll;
	private GameObject giftScroll;
	private Transform scrollPos;
	/// <summary>
	/// Static, so the last chosen tab (1 to 4) survives the screen being disabled and is reopened
	/// by OnEnable. Any other value, including the initial 0, reopens no tab.
	/// </summary>
	public static int shopNum;
	private int select;
	private Vector3 weapon9Vec;
	public int selectRole = 1;

    public static StoreUI _instance = null;

    /// <summary>
    /// Every Find path here must match the child hierarchy exactly. A renamed child makes
    /// GetComponent run on a missing transform.
    /// </summary>
    private void Awake(){
        _instance = this;
        weaponGrid = transform.Find("WeaponScroll/Scroll View/Grid").GetComponent<UIGrid>();
        roleGrid = transform.Find("PlayerScroll/Grid").GetComponent<UIGrid>();
        ts = transform.Find("WeaponScroll/Scroll View/Sprite").gameObject;

        btnWeapon = transform.Find("Weapon").GetComponent<UIButton>();
        btnPlayer = transform.Find("Player").GetComponent<UIButton>();
        btnKnapsack = transform.Find("Knapsack").GetComponent<UIButton>();
        btnGift = transform.Find("Gift").GetComponent<UIButton>();
        weaponLabel = transform.Find("Weapon/Label").GetComponent<UILabel>();
        palyerLabel = transform.Find("Player/Label").GetComponent<UILabel>();
        knapsackLabel = transform.Find("Knapsack/Label").GetComponent<UILabel>();
        giftLabel = transform.Find("Gift/Label").GetComponent<UILabel>();
        weaponScroll = transform.Find("WeaponScroll").gameObject;
        playerScroll = transform.Find("PlayerScroll").gameObject;
        knapsackScroll = transform.Find("KnapsackScroll").gameObject;
        giftScroll = transform.Find("GiftScroll").gameObject;
        scrollPos = transform.Find("WeaponScroll/Scroll View").GetComponent<Transform>();
        // Captures the weapon label's starting colour before BtnUpdate ever whitens it, so it
        // serves as the highlight colour for whichever tab is selected.
        color = weaponLabel.color;
    }

    private void OnEnable(){
        // Guide steps 11 and 15 are the only ones that show the dialogue on opening.
        // WeaponStrengthen later advances the step.
        if (SaveLoad.guide == 11)
            dialogueUI.SetActive(true);
        else if (SaveLoad.guide == 15)
            dialogueUI.SetActive(true);
        WeaponInit();
        RoleInit();
        // Cards are built before the tab is chosen, so OnWeaponClick's WeaponUpdateShow finds them
        // in weaponCardList.
        switch (shopNum)
        {
            case 1:
                OnWeaponClick();
                break;
            case 2:
                OnPlayerClick();
                break;
            case 3:
                OnKnapsackClick();
                break;
            case 4:
                OnGiftClick();
                break;
        }
    }

    private void OnDisable(){
        // Cards are destroyed so the next OnEnable rebuilds them from the current data. The null
        // check skips cards Unity has already destroyed.
        foreach (WeaponCard weaponCard in weaponCardList)
        {
            if (weaponCard != null)
                Destroy(weaponCard.gameObject);
        }
        foreach (RoleCard roleCard in roleCardList)
        {
            if (roleCard != null)
                Destroy(roleCard.gameObject);
        }
        weaponCardList.Clear();
        roleCardList.Clear();

        // Puts the grid back at its home position so any WeaponMove offset does not carry over to
        // the next opening.
        weaponGrid.transform.localPosition = new Vector3(-400, 180, 0);
    }

    private void Start(){
        isShowReturn = false;
        // NGUI resolves these delegates by method name string, so renaming a handler silently
        // unbinds its button. Start runs only once, so each button gets a single listener.
        EventDelegate click = new EventDelegate(this, "OnWeaponClick");
        btnWeapon.onClick.Add(click);
        EventDelegate click1 = new EventDelegate(this, "OnPlayerClick");
        btnPlayer.onClick.Add(click1);
        EventDelegate click2 = new EventDelegate(this, "OnKnapsackClick");
        btnKnapsack.onClick.Add(click2);
        EventDelegate click3 = new EventDelegate(this, "OnGiftClick");
        btnGift.onClick.Add(click3);
    }

    private void Update(){
        // The first click while the hint sprite is showing hides it and arms the delayed return
        // prompt.
        if (ts.activeSelf && Input.GetMouseButtonDown(0))
        {
            ts.SetActive(false);
            isShowReturn = true;
        }

        // Any click, or any TopBar overlay being open, hides the return prompt and restarts the
        // idle timer.
        if (Input.GetMouseButtonDown(0) || TopBar._instance.txSelect.activeSelf || TopBar._instance.promptUI.activeSelf || 
            TopBar._instance.topUpUI.activeSelf || TopBar._instance.TS.activeSelf)
        {
            TopBar._instance.ReturnTSshow(false);
            timer = 0;
        }
        // Time counts only while the prompt is armed and no overlay is open. For example, after
        // 2.1 seconds with no click, timer exceeds 2 and ReturnTSshow(true) is called on every
        // frame until the next click.
        if (!TopBar._instance.txSelect.activeSelf && !TopBar._instance.promptUI.activeSelf && !TopBar._instance.topUpUI.activeSelf && 
            !TopBar._instance.TS.activeSelf && isShowReturn)
        {
            timer += Time.deltaTime;
            if (timer > 2)
            	TopBar._instance.ReturnTSshow(true);
        }
    }

    /// <summary>
    /// 武器初始化
    /// </summary>
    private void WeaponInit()
    {
        // Each card is parented under the grid, stored by index in weaponCardGa and in
        // weaponCardList, then filled from its Weapon.
        for (int i = 0; i < WeaponData.weaponList.Count; i++)
        {
            Weapon weapon = WeaponData.weaponList[i];
            GameObject weaponCardGa = NGUITools.AddChild(weaponGrid.gameObject, weaponCard);
            this.weaponCardGa[i] = weaponCardGa;
            weaponGrid.AddChild(weaponCardGa.transform);
            WeaponCard weaponCardScript = weaponCardGa.GetComponent<WeaponCard>();
            weaponCardList.Add(weaponCardScript);
            weaponCardScript.SetWeapon(weapon);
        }
       // The reordering in OnEx reads the card positions 0.02 seconds later rather than right
       // after the cards are created.
       TimerUtil.In(0.02f, OnEx);
    }
    private void OnEx(){
        for (int i = 0; i < weaponCardGa.Length; i++)
        {
            if (i == 8)
                weapon9Vec = weaponCardGa[i].transform.localPosition;
            if (i >= 8 && i < 16)
                OnExchangeVe(weaponCardGa[i], weaponCardGa[i + 1]);
            else if (i == 16)
                weaponCardGa[i].transform.localPosition = weapon9Vec;
        }
    }
    private void OnExchangeVe(GameObject ga, GameObject ga2)
    {
        Vector3 vec = ga.transform.localPosition;
        ga.transform.localPosition = ga2.transform.localPosition;
        ga2.transform.localPosition = vec;
    }

    /// <summary>
    /// 武器卡更新
    /// </summary>
    public void WeaponUpdateShow()
    {
        foreach (WeaponCard weaponCard in weaponCardList)
        {
            weaponCard.GetHaveShow();
        }
    }
    /// <summary>
    /// 价格不足
    /// </summary>
    public void PromptShow()
    {
        // The type is set before the panel is activated, so the value (1 here, 2 in AddShow) is
        // already in place when it becomes active.
        TopUpUI.type = 1;
        topUpUI.SetActive(true);
    }
    /// <summary>
    /// 货币增加
    /// </summary>
    public void AddShow()
    {
        TopUpUI.type = 2;
        topUpUI.SetActive(true);
    }

    /// <summary>
    /// 角色初始化
    /// </summary>
    private void RoleInit()
    {
        foreach (RoleInfo role in RoleData.roleList)
        {
            GameObject roleCardGa = NGUITools.AddChild(roleGrid.gameObject, roleCard);
            roleGrid.AddChild(roleCardGa.transform);
            RoleCard roleCardScript = roleCardGa.GetComponent<RoleCard>();
            roleCardList.Add(roleCardScript);
            roleCardScript.SetRole(role);
        }
    }

    /// <summary>
    /// 角色卡更新
    /// </summary>
    public void RoleUpdateShow()
    {
        foreach (RoleCard roleCard in roleCardList)
        {
            roleCard.BtnShow();
        }
    }

    /// <summary>
    /// 物品卡更新
    /// </summary>
    public void GoodsUpdateShow()
    {
        // The five goods cards are found by fixed child names under the knapsack grid. Each one
        // refreshes its own count.
        transform.Find("KnapsackScroll/Scroll View/Grid/grenades").GetComponent<GoodsCard>().NumShow();
        transform.Find("KnapsackScroll/Scroll View/Grid/chip").GetComponent<GoodsCard>().NumShow();
        transform.Find("KnapsackScroll/Scroll View/Grid/medicalkit").GetComponent<GoodsCard>().NumShow();
        transform.Find("KnapsackScroll/Scroll View/Grid/sweep").GetComponent<GoodsCard>().NumShow();
        transform.Find("KnapsackScroll/Scroll View/Grid/fire").GetComponent<GoodsCard>().NumShow();
    }

    /// <summary>
    /// 武器按钮
    /// </summary>
    private void OnWeaponClick()
    {
        shopNum = 1;
        // Resets the scroll view's position and its panel clip offset together, so the weapon list
        // reopens scrolled to the start.
        scrollPos.localPosition = Vector3.zero;
        scrollPos.gameObject.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        // A step of 0 keeps the grid's x and only restores its y to 180.
        WeaponMove(0);
        BtnUpdate();
        btnWeapon.gameObject.GetComponent<UISprite>().spriteName = "btn1";
        btnWeapon.normalSprite = "btn1";
        weaponLabel.color = color;
        weaponScroll.SetActive(true);
        WeaponUpdateShow();
    }

    public void WeaponMove(int i)
    {
        // Each step shifts the grid 372 units left and always pins y at 180. For example, i = 2
        // from x = -400 gives x = -1144.
        weaponGrid.transform.localPosition = new Vector3(weaponGrid.transform.localPosition.x - i * 372, 180, 0);
    }

    public void WeaponTS(int i = 0)
    {
        ts.SetActive(true);
        // Each call with i == 2 lowers the hint by another 183 units, because the offset is
        // subtracted from the current position rather than from a fixed one.
        if (i == 2)
            ts.transform.localPosition -= new Vector3(0, 183, 0);
    }
    /// <summary>
    /// 角色按钮
    /// </summary>
    private void OnPlayerClick()
    {
        shopNum = 2;
        // Each tab handler resets all four tabs through BtnUpdate first and only then highlights
        // its own. Reversing the order would leave nothing selected.
        BtnUpdate();
        btnPlayer.gameObject.GetComponent<UISprite>().spriteName = "btn1";
        btnPlayer.normalSprite = "btn1";
        palyerLabel.color = color;
        playerScroll.SetActive(true);
    }

    /// <summary>
    /// 物品按钮
    /// </summary>
    private void OnKnapsackClick()
    {
        shopNum = 3;
        BtnUpdate();
        btnKnapsack.gameObject.GetComponent<UISprite>().spriteName = "btn1";
        btnKnapsack.normalSprite = "btn1";
        knapsackLabel.color = color;
        knapsackScroll.SetActive(true);
    }

    /// <summary>
    /// 礼包按钮
    /// </summary>
    private void OnGiftClick()
    {
        shopNum = 4;
        BtnUpdate();
        btnGift.gameObject.GetComponent<UISprite>().spriteName = "btn1";
        btnGift.normalSprite = "btn1";
        giftLabel.color = color;
        giftScroll.SetActive(true);
    }

    private void BtnUpdate()
    {
        // Both the current spriteName and normalSprite are set, so the unselected look also
        // survives NGUI's hover and press state changes.
        btnWeapon.gameObject.GetComponent<UISprite>().spriteName = "btn2";
        btnPlayer.gameObject.GetComponent<UISprite>().spriteName = "btn2";
        btnKnapsack.gameObject.GetComponent<UISprite>().spriteName = "btn2";
        btnGift.gameObject.GetComponent<UISprite>().spriteName = "btn2";
        btnWeapon.normalSprite = "btn2";
        btnPlayer.normalSprite = "btn2";
        btnKnapsack.normalSprite = "btn2";
        btnGift.normalSprite = "btn2";
        weaponLabel.color = Color.white;
        palyerLabel.color = Color.white;
        knapsackLabel.color = Color.white;
        giftLabel.color = Color.white;

        weaponScroll.SetActive(false);
        playerScroll.SetActive(false);
        knapsackScroll.SetActive(false);
        giftScroll.SetActive(false);
    }

    /// <summary>
    /// 武器强化
    /// </summary>
    public void WeaponStrengthen()
    {
        // An open dialogue means a guide step is in progress. The step is advanced and the weapon
        // with ID 1 becomes WeaponData.thisWeapon. If several weapons have ID 1, the last one in
        // the list wins.
        if (dialogueUI.activeSelf)
        {
            SaveLoad.guide++;
            foreach (Weapon weapon in WeaponData.weaponList)
            {
                if (weapon.ID == 1)
                    WeaponData.thisWeapon = weapon;
            }
            dialogueUI.SetActive(false);
        }
        // Hides the store before showing the strengthen screen, then passes both panels to
        // TopBar.OnConv. RoleClick and LuckyDrawGet follow the same pattern.
        gameObject.SetActive(false);
        strengthenUI.SetActive(true);
        TopBar._instance.OnConv(gameObject, strengthenUI);
    }

    /// <summary>
    /// 武器展示
    /// </summary>
    public void WeaponShow()
    {
        weaponShow.SetActive(true);
    }

    /// <summary>
    /// 角色展示
    /// </summary>
    public void RoleClick()
    {
        gameObject.SetActive(false);
        roleShowUI.SetActive(true);
        TopBar._instance.OnConv(gameObject, roleShowUI);
    }
	/// <summary>
	/// 转盘抽奖
	/// </summary>
	public void LuckyDrawGet(){
		gameObject.SetActive(false);
		this.LuckyDrawUI.SetActive(true);
		TopBar._instance.OnConv(gameObject,this.LuckyDrawUI);	
	}

}
