using BehaviorDesigner.Runtime;
using LoaderLib.Datas;
using UnityEngine;

/// <summary>
/// The battle's UI controller, on the UI root that holds MainUI (the HUD) and the battle's pages. It
/// pauses the game, opens the pause menu, the shop, the story dialogue, the revive and PvP pages, shows
/// the result page once the wave manager reports the game over, and leaves the battle (ReloadScreen,
/// BackToLogin). NGUI buttons bind ToggleMenu, OnShowEndPvP, ReloadScreen and BackToLogin by name.
/// </summary>
public class UIControl : MonoBehaviour
{
	public static UIControl instance;
	/// <summary> Whether the HUD takes taps; pages and the tree's UINoClick switch it with the touch input. </summary>
	public static bool UIClickEnable = true;

	public MainUI mainUI;
	public GameObject OptionsUI;
	public GameObject ShopUI;
	public GameObject DialguaUI;
	public GameObject ResurgenceUI;
	public GameObject PvPResurgenceUI;
	public GameObject TurnoverUI;
	public GameObject SuccessUI;
	public GameObject FailedUI;
	public GameObject PvPEndUI;
	/// <summary> Kills that end a PvP round early. </summary>
	public int PvPWinKills = 20;

	[HideInInspector]
	public bool GameOver;
	[HideInInspector]
	public bool IsPlayerSuccl;

	void Awake()
	{
		instance = this;
		if (mainUI == null)
		{
			mainUI = GetComponentInChildren<MainUI>();
		}
	}

	void Update()
	{
		if (!GameOver && WaveManager.instance != null && WaveManager.instance.IsGameOver)
		{
			GameOver = true;
			SharedVariable result = GlobalVariables.Instance.GetVariable("IsGameResult");
			IsPlayerSuccl = result != null && (bool)result.GetValue();
			ShowResult();
		}
	}

	/// <summary> PvP shows the score page; a won level the card flip (then the success page), else the success page; a lost one the failure page. </summary>
	private void ShowResult()
	{
		UIClickEnable = false;
		if (GameConst.IsPvP)
		{
			Show(PvPEndUI);
		}
		else if (IsPlayerSuccl)
		{
			Show(TurnoverUI != null ? TurnoverUI : SuccessUI);
		}
		else
		{
			Show(FailedUI);
		}
	}

	private static void Show(GameObject page)
	{
		if (page != null)
		{
			page.SetActive(true);
		}
	}

	/// <summary> Opens the level's story dialogue, when the level has lines ("sniper_plot" row Level_G) and none is open. </summary>
	public void OnShow()
	{
		if (GameConst.IsPvP)
		{
			// PvP has no story lines: touch aims at once (in a level, their close gives it).
			EasyTouchManager.IsEnable = true;
			return;
		}
		if (DialguaUI == null || FindObjectOfType<DialguaManger>() != null)
		{
			return;
		}
		if (Hash<Dialgua>.LoadFromCache("sniper_plot").GetDataByID(ButtonClick.Level_G) == null)
		{
			return;
		}
		NGUITools.AddChild(gameObject, DialguaUI).SetActive(true);
	}

	/// <summary> After each PvP kill: the first side to PvPWinKills kills wins the round. </summary>
	public void OnPVPEnd()
	{
		if (GameOver || WaveManager.instance == null)
		{
			return;
		}
		if (PlayerPVPData.PlayerNumber >= PvPWinKills || PlayerPVPData.EnemyNumber >= PvPWinKills)
		{
			GlobalVariables.Instance.SetVariableValue("IsGameResult", PlayerPVPData.PlayerNumber > PlayerPVPData.EnemyNumber);
			WaveManager.instance.m_tree.SendEvent("GameOver");
		}
	}

	/// <summary> The player died: the revive page (PvP's counts down by itself); without one the player gives up. </summary>
	public void OnResurgenceUI()
	{
		GameObject page = GameConst.IsPvP ? PvPResurgenceUI : ResurgenceUI;
		if (page != null)
		{
			page.SetActive(true);
		}
		else if (PlayerController.instance != null)
		{
			PlayerController.instance.UnReviveMe();
		}
	}

	public void OnPaused(bool paused)
	{
		TimeUtil.Paused = paused;
		Time.timeScale = paused ? 0f : 1f;
	}

	/// <summary> The not-enough-diamonds page (DiamondManger) with its offer: 0 and 1 diamond packs, 3 the gold shop. </summary>
	public void OnShopShow(int tab)
	{
		if (ShopUI == null)
		{
			return;
		}
		DiamondManger.pattern = tab;
		ShopUI.SetActive(true);
	}

	/// <summary> The card flip of a won level closed: the success page follows. </summary>
	public void OnShowSuccessUI3()
	{
		if (GameOver && IsPlayerSuccl && !GameConst.IsPvP && this != null && gameObject.activeInHierarchy)
		{
			Show(SuccessUI);
		}
	}

	/// <summary> The pause button and the menu's Resume: opens or closes the pause menu, pausing the game while it shows. </summary>
	public void ToggleMenu()
	{
		if (OptionsUI == null || GameOver)
		{
			return;
		}
		bool show = !OptionsUI.activeSelf;
		OptionsUI.SetActive(show);
		OnPaused(show);
	}

	/// <summary> The PvP timer button: the score page during the round. </summary>
	public void OnShowEndPvP()
	{
		Show(PvPEndUI);
	}

	/// <summary> Retry: the same battle scene again; a level from the menu costs its 6 energy again (WeaponUI's start), none left keeps the page. </summary>
	public void ReloadScreen()
	{
		if (GameConst.FromUI && !SaveLoad.isBoss && !GameConst.IsPvP && ButtonClick.Level_G < 60)
		{
			if (SaveLoad.energy < 6)
			{
				return;
			}
			SaveLoad.energy -= 6;
			SaveLoad.SaveEnergy();
		}
		OnPaused(false);
		Loading.Next();
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary> Back to the menu scene. </summary>
	public void BackToLogin()
	{
		OnPaused(false);
		Application.LoadLevel(GameConst.LoginScreenName);
	}
}
