/*
 * Runs the revive dialog shown after the player dies. OnEnable pauses the timer, blocks input and
 * sets up one of three modes from SaveLoad.ResurgenceOne: 0 is a free first revive, 1 hands off to
 * MainUI.OnCall(12), and any other value charges diamonS × resurCi diamonds. Update gives up after
 * 10 s outside mode 0. OnResurgence charges, grants a medikit and revives. OnOneResur switches to
 * mode 2 and revives with no charge and no medikit. OnDisable restores input.
 */
using UnityEngine;

public class ResurgenceManger : MonoBehaviour
{
	public static ResurgenceManger _instance;

	/// <summary>
	/// Revive count within this battle; the diamond price is diamonS × resurCi, e.g. 5, then 10 on
	/// the second revive.
	/// </summary>
	private int resurCi = 1; // 第几次复活
	private int diamonS = 5; // 每次钻石
	private UIButton resurgence;
	private UIButton toFail;
	private UIButton resurgence2;
	private UIButton toFail2;
	private UILabel resutime;
	private UILabel zeng;
	private float downtime;
	/// <summary>
	/// Set by OnToFail; the next OnEnable skips its setup block once, then clears the flag.
	/// </summary>
	bool kai;
	[HideInInspector]
	public bool countdown;//防止强制复活时会被倒计时自动复活
	private UILabel Money;
	private UISprite End;
	private UISprite End2;
	private GameObject click;
	private GameObject shop;
	private UIButton AD;
	/// <summary>
	/// Set only by OnOneResur; it skips the diamond charge and the medikit for one revive.
	/// </summary>
	private bool twn;
	/// <summary>
	/// Sibling Diamond panel; the countdown stops while it is active.
	/// </summary>
	private GameObject ShowUP;

	private void Awake()
	{
		_instance = this;
		this.zeng = base.transform.Find("Panel/Label").GetComponent<UILabel>();
		this.resurgence = base.transform.Find("Panel/Button/FuHuo").GetComponent<UIButton>();
		this.resurgence.onClick.Add(new EventDelegate(this, "OnResurgence"));
		this.toFail = base.transform.Find("Panel/Button/ToFailed").GetComponent<UIButton>();
		this.toFail.onClick.Add(new EventDelegate(this, "OnToFail"));
		this.resurgence2 = base.transform.Find("Panel/Button2/FuHuo").GetComponent<UIButton>();
		this.resurgence2.onClick.Add(new EventDelegate(this, "OnResurgence"));
		this.toFail2 = base.transform.Find("Panel/Button2/ToFailed").GetComponent<UIButton>();
		this.toFail2.onClick.Add(new EventDelegate(this, "OnToFail"));
		this.AD = base.transform.Find("Panel/Button/AD").GetComponent<UIButton>();
		// Both handlers run in the order they were added; OnCountTime is empty.
		this.AD.onClick.Add(new EventDelegate(this, "OnCountTime"));
		this.AD.onClick.Add(new EventDelegate(this, "OnKanAdFh"));
		this.Money = base.transform.Find("Panel/Money").GetComponent<UILabel>();
		this.resutime = base.transform.Find("Panel/Resu").GetComponent<UILabel>();
		ShowUP = transform.parent.Find("Diamond").gameObject;

		End = transform.Find("Panel/BG/End").GetComponent<UISprite>();
		End2 = transform.Find("Panel/BG/End2").GetComponent<UISprite>();
	}
	private void OnKanAdFh()
	{
		// Index 9 matches the seeBnState[9] check in OnEnable that hides this button.
		SMSsuccess._instance.kanShiPinId = 9;
		SMSsuccess._instance.OnADCall();
	}
	private void OnCountTime()
	{
	}
	private void OnEnable()
	{
		MainUI._instance.OnPauseTime(true);
		if (!kai)
		{
			if (SaveLoad.ResurgenceOne == 1)
			{
				this.zeng.text = "0.1元立即复活再战,额外赠送战场急救医疗包。";
				this.Money.text = "资费0.1元";
				End2.gameObject.SetActive(true);
				End.gameObject.SetActive(false); 
			}
			if (SaveLoad.ResurgenceOne != 0 && SaveLoad.ResurgenceOne != 1)
			{
				// The price grows with each revive: resurCi 1 gives 5, resurCi 2 gives 10.
				this.zeng.text = diamonS * resurCi + "钻石立即复活再战,额外赠送战场急救医疗包。";
				this.Money.text = "仅需" + diamonS * resurCi + "钻石";
				End2.gameObject.SetActive(false);
				End.gameObject.SetActive(true);

			}
			// OperatorID 2 shows the Button2 group and the price label; every other operator shows
			// the Button group without a price.
			if (SaveLoad.OperatorID == 2)
			{
				this.resurgence.transform.parent.gameObject.SetActive(false);
				this.resurgence2.transform.parent.gameObject.SetActive(true);
				this.Money.gameObject.SetActive(true);
			}
			else
			{
				this.resurgence.transform.parent.gameObject.SetActive(true);
				this.resurgence2.transform.parent.gameObject.SetActive(false);
				this.Money.gameObject.SetActive(false);
			}
			// This comes after the operator branch, so the free first revive always uses the
			// Button group, hides the fail button and attaches a Click hint.
			if (SaveLoad.ResurgenceOne == 0)
			{
				this.toFail.gameObject.SetActive(false);
				End2.gameObject.SetActive(false);
				End.gameObject.SetActive(true);
				this.zeng.text = "首次复活免费,额外赠送战场急救医疗包。";
				this.resurgence.gameObject.transform.Find("Label").GetComponent<UILabel>().text = "复活";
				click = NGUITools.AddChild(this.resurgence.gameObject, Resources.Load("Click") as GameObject);
				click.transform.localPosition += new Vector3(15, 18);
				this.resurgence.transform.parent.gameObject.SetActive(true);
				this.resurgence2.transform.parent.gameObject.SetActive(false);
				this.Money.gameObject.SetActive(false);
			}
			if (SaveLoad.ResurgenceOne != 0)
			{
				// When ADResurg is 0, the AD button is shown and the revive button moves to x =
				// -99 to make room; otherwise the revive button stays centred at 0.
				if (SaveLoad.ADResurg == 0)
				{
					this.AD.gameObject.SetActive(true);
					this.resurgence.transform.localPosition = new Vector3(-99f, this.resurgence.transform.localPosition.y, this.resurgence.transform.localPosition.z);
				}
				else
				{
					this.resurgence.transform.localPosition = new Vector3(0f, this.resurgence.transform.localPosition.y, this.resurgence.transform.localPosition.z);
					this.AD.gameObject.SetActive(false);
				}
			}
			else
			{
				this.AD.gameObject.SetActive(false);
				this.resurgence.transform.localPosition = new Vector3(0f, this.resurgence.transform.localPosition.y, this.resurgence.transform.localPosition.z);
			}
			this.downtime = 10;
			UIControl.UIClickEnable = false;
			EasyTouchManager.IsEnable = false;
			// Scales from 0 to 1 on y and z over 0.1 s as the dialog opens.
			base.gameObject.transform.localScale = new Vector3(1f, 0f, 0f);
			TweenScale.Begin(base.gameObject, 0.1f, new Vector3(1f, 1f, 1f));
		}
		this.kai = false;
		// This runs even when setup was skipped, and state 2 hides AD regardless of the earlier
		// choice.
		if (SaveLoad.seeBnState[9] == 2)
		{
			this.AD.gameObject.SetActive(false);
		}
		else
		{
			this.AD.gameObject.SetActive(true);
		}
	}
	private void OnDisable()
	{
		MainUI._instance.OnPauseTime(false);
		EasyTouchManager.IsEnable = true;
		UIControl.UIClickEnable = true;
	}
	private void Update()
	{
		// Runs only outside mode 0, and pauses while the Diamond panel is open or countdown is
		// set.
		if (!ShowUP.activeSelf && !countdown && SaveLoad.ResurgenceOne != 0)
		{
			this.downtime -= Time.deltaTime;
			// The cast truncates, so 9.7 s shows as 9.
			this.resutime.text = "[ff0000ff]" + (int)this.downtime + "[ffffffff]秒后自动关闭";
            if (this.downtime <= 0)
            {
                this.resutime.text = "[ff0000ff]" + 0 + "[ffffffff]秒后自动关闭"; 
                // OnToFail deactivates this object, so Update stops and OnToFail fires only once.
                this.OnToFail();
            }
		}
	}
	private void OnDiamondorShop()
	{
		UIControl.instance.OnShopShow(0);
	}
	public void OnResurgence()
	{
		// In diamond mode it charges unless twn is set; without enough diamonds it opens the shop
		// and leaves the dialog open.
		if (SaveLoad.ResurgenceOne != 0 && SaveLoad.ResurgenceOne != 1 && !this.twn)
		{
			if (SaveLoad.diamond < diamonS * resurCi)
			{
				this.OnDiamondorShop();
				return;
			}
			SaveLoad.diamond -= diamonS * resurCi;
			SaveLoad.SaveDiamond();
		}
		else
		{
			if (SaveLoad.ResurgenceOne == 1)
            {
	         	 // Stops the auto-fail and hands off to MainUI without reviving here.
	         	 this.countdown = true;
	         	 this.OnCall();
				return;
			}
			if (SaveLoad.ResurgenceOne == 0)
			{
               	 this.countdown = true;
	        	 // The free revive is spent: the mode is saved as 2, and the fail button returns
	        	 // while the hint hides.
	        	 SaveLoad.ResurgenceOne = 2;
				SaveLoad.SaveResurgenceOne();
				this.resurgence.gameObject.transform.Find("Label").GetComponent<UILabel>().text = SaveLoad.Determineandpurchase[SaveLoad.SureNumber];
				this.toFail.gameObject.SetActive(true);
				this.click.gameObject.SetActive(false);
			}
		}
		if (!twn)
		{ 
			SaveLoad.Medikit++;
			SaveLoad.SaveMedikit();
		}
		twn = false;
		countdown = false;
		DCEventManger.Recsurenumber++;
		base.gameObject.SetActive(false);
		// Increments on every revive, free ones included, so after a free first revive the first
		// paid revive costs 10.
		resurCi++;
		// Gives the player the full saved medikit count.
		PlayerController.instance.playerProperties.xuebao = SaveLoad.Medikit;
		MainUI._instance.OnResurScrollView();
		PlayerController.instance.ReviveMe();
	}
	private void OnCall()
	{
		MainUI._instance.OnCall(12);
	}
	public void OnOneResur()
	{
		SaveLoad.ResurgenceOne = 2;
		SaveLoad.SaveResurgenceOne();
		// With ResurgenceOne at 2 and twn set, OnResurgence skips both the charge and the medikit,
		// then clears twn.
		twn = true;
		countdown = false;
		OnResurgence();
	}
	private void OnToFail()
	{
		// Makes the next OnEnable keep the current layout instead of rebuilding it.
		kai = true;
		base.gameObject.SetActive(false);
		PlayerController.instance.UnReviveMe();
	}
}
