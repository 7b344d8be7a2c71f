/*
 * Runs the PvP scoreboard panel. Each enable calls Onstart, which creates the ten rows once, sets
 * round points after a game over, fills the rows from CharacterManger.persondata, switches the
 * headers and buttons, and schedules OnUpdateShow. OnUpdateShow records the result a single time
 * per game over: it updates the win or loss counters, reorders rows after a loss, and adds the
 * player's points to CompetitivePoints. Until that happens, Update refreshes the top labels each
 * frame, and it calls Onstart again if the game ends while the panel is open.
 */
using UnityEngine;

public class PvPEndUiManger : MonoBehaviour
{
	//玩家对象数组
	private PVPEndPerson[] person = new PVPEndPerson[10];
	//父对象
	private UIGrid grid;
	//玩家数量
	private UILabel playerNumber;
	//电脑数量
	private UILabel enemyNumber;
    //时间
    private UILabel timeLabel;
	//头部
	private GameObject header0;
	private GameObject header1;
	//确认
	private UIButton sure;
	//击杀数
	private UILabel killNumber;
	//死亡数
	private UILabel dieNumber;
	//积分
	private UILabel pointNumber;
    // 胜利 失败 幸运统计提示
    private UIButton labelButton;
	/// <summary>
	/// Set by Onstart after a game over, so that Update rebuilds at most once.
	/// </summary>
	private bool IsSure;
	/// <summary>
	/// Latches once the result has been saved; it also freezes the label refresh in Update.
	/// </summary>
	private bool IsSuccessl;
	private void Awake()
	{
		header0 = this.transform.Find("Panel/header0").gameObject;
		header1 = this.transform.Find("Panel/header1").gameObject;
		this.grid = this.transform.Find("Panel/Grid").GetComponent<UIGrid>();
		this.playerNumber = this.transform.Find("Panel/PlayerNumber").GetComponent<UILabel>();
        this.enemyNumber = this.transform.Find("Panel/EnemyNumber").GetComponent<UILabel>();
        killNumber = this.transform.Find("Panel/KillNumber/Label").GetComponent<UILabel>();
		dieNumber = this.transform.Find("Panel/DieNumber/Label").GetComponent<UILabel>();
		pointNumber = this.transform.Find("Panel/PointNumber/Label").GetComponent<UILabel>();
        timeLabel = this.transform.Find("Panel/TimeLabel").GetComponent<UILabel>();
		this.sure = this.transform.Find("Panel/Sure").GetComponent<UIButton>();
		this.sure.onClick.Add(new EventDelegate(this, "OnSureClick"));
        labelButton = this.transform.Find("Panel/LabelButton").GetComponent<UIButton>();
        labelButton.onClick.Add(new EventDelegate(this, "OnClose"));
    }

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.Onstart();
	}

	private void OnDisable()
	{
	}

	private void Onstart()
	{
		if (UIControl.instance.GameOver)
		{
			IsSure = true;
		}
		for (int i = 0; i < person.Length; i++)
		{
			if (this.person[i] == null)
			{
				// Rows are created only on the first fill; later enables reuse them.
				this.person[i] = NGUITools.AddChild(this.grid.gameObject, Resources.Load("PVP/EndUI/PVPEndPerson") as GameObject).GetComponent<PVPEndPerson>();
				this.person[i].gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				// Moves the grid 2 units left for each row created, so the first build shifts it
				// 20 units in total.
				person[0].gameObject.transform.parent.localPosition += new Vector3(-2.0f, 0f, 0f);
			}
			// Points are set before the row is filled, so the row shows +30 or -10.
			OnAddPoint(i);
			this.person[i].OnShowUpdate(CharacterManger.persondata[i],i);
		}
		OnShowdata(UIControl.instance.GameOver);
		// OnUpdateShow runs after a short TimerUtil delay instead of inline.
		TimerUtil.In(0.001f, OnUpdateShow);
	}

	void OnShowdata(bool over = false)
	{
		// When over is true, it shows header0, the score box and the Sure button; otherwise it
		// shows header1, the timer and the close button.
		header0.SetActive(over);
		header1.SetActive(!over);
        //轮次结束 把时间藏起来
        timeLabel.gameObject.SetActive(!over);
        //单局积分显示隐藏 积分
        pointNumber.transform.parent.gameObject.SetActive(over);
        sure.gameObject.SetActive(over);
        labelButton.gameObject.SetActive(!over);
	}

	void OnUpdateShow()
	{
		if (UIControl.instance.GameOver && !IsSuccessl)
		{
			IsSuccessl = true;
			//显示胜利或失败
			if (UIControl.instance.IsPlayerSuccl)
			{
				// The event name is built from PKLevel; for example, PKLevel 3 gives "72-903".
				GameUtils.DCLevels_complete("72-" + (900 + SaveLoad.PKLevel));
				// A win is counted, and the lobby awards its crate (PKManager.OnEnable).
				SaveLoad.PvPSuccess++;
				SaveLoad.SavePvPSuccess();
				SaveLoad.isPKwin = true;
				SaveLoad.SaveIsPKwin();
			}
			else
			{
				GameUtils.DCLevels_fail("72-" + (900 + SaveLoad.PKLevel));
				SaveLoad.PvPFail++;
				SaveLoad.SavePvPFail();
				// With ten entries, Length / 2 is 5, so row i swaps places with row i + 5 and the
				// other side's rows move to the top.
				for (int i = 0; i < CharacterManger.persondata.Length / 2; i++)
				{
					//对换玩家顺序
					OnExchangeVe(person[i].gameObject, person[i + 5].gameObject);
				}
				//对换 玩家数和电脑数
				OnEvchangeTween(playerNumber.gameObject, enemyNumber.gameObject);
			}
			// The player's row (0) holds the round's points; the total stays at 0 or above.
			SaveLoad.CompetitivePoints = Mathf.Max(0, SaveLoad.CompetitivePoints + CharacterManger.persondata[0].PointNumber);
			SaveLoad.SaveCompetitivePoints();

		}
	}
	/// <summary>
	/// 增加分数
	/// </summary>
	void OnAddPoint(int i)
	{
		if (UIControl.instance.GameOver)
		{
			if (UIControl.instance.IsPlayerSuccl)
			{
				if (i < 5)
				{
					// A win gives rows 0 to 4 thirty points and rows 5 to 9 minus ten; a loss
					// reverses this. With the clamp in OnUpdateShow, a loss at 5 total points
					// leaves 0.
					CharacterManger.persondata[i].PointNumber = 30;
				}
				else
				{
					CharacterManger.persondata[i].PointNumber = -10;
				}
			}
			else
			{
				if (i < 5)
				{
					CharacterManger.persondata[i].PointNumber = -10;
				}
				else
				{
					CharacterManger.persondata[i].PointNumber = 30;
				}
			}
		}
	}
	/// <summary>
	/// 对换tween动画
	/// </summary>
	void OnEvchangeTween(GameObject a, GameObject b)
	{
		GameObject fab = new GameObject();
		// fab only stores a's starting position so that b can be sent there.
		fab.transform.localPosition = a.transform.localPosition;
		TweenPosition.Begin(a.gameObject, 0.1f, b.gameObject.transform.localPosition);
		TweenPosition.Begin(b.gameObject, 0.1f, fab.gameObject.transform.localPosition);
	}
	/// <summary>
	/// 对换
	/// </summary>
	void OnExchangeVe(GameObject a, GameObject b)
	{
		GameObject fab = new GameObject();
		// A three-step swap that goes through a temporary GameObject's position.
		fab.transform.localPosition = a.transform.localPosition;
		a.transform.localPosition = b.transform.localPosition;
		b.transform.localPosition = fab.transform.localPosition;
	}

	private void Update()
	{
		if (!this.IsSuccessl)
		{
			this.playerNumber.text = PlayerPVPData.PlayerNumber.ToString();
			this.enemyNumber.text = PlayerPVPData.EnemyNumber.ToString();
			this.killNumber.text = CharacterManger.persondata[0].KillNumber.ToString();
			this.dieNumber.text = CharacterManger.persondata[0].DieNumber.ToString();
			this.pointNumber.text = CharacterManger.persondata[0].PointNumber.ToString();
			timeLabel.text = MainUI._instance.TimerLabel.text;
		}
		// Fires when GameOver becomes true while the panel is open; Onstart then sets IsSure,
		// which stops any repeat.
		if (UIControl.instance.GameOver && !IsSuccessl && !IsSure )
		{
			
			Onstart();
		}
	}

	void OnSureClick()
	{		
		UIControl.instance.BackToLogin();;
	}
    private void OnClose()
    {
        // The close button hides the panel only during play; after a game over, Sure is the only
        // way out.
        if (!UIControl.instance.GameOver)
        {
            gameObject.SetActive(false);
        }
    }
}
