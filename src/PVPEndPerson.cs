/*
 * Fills one row of the PvP results list. Awake caches its child widgets by name, and OnShowUpdate
 * copies a PlayerPVPData record into them. After a game over, OnShowUpdate also hides the row and
 * shows it again 0.5 s later through TimerUtil.
 */
using UnityEngine;

public class PVPEndPerson : MonoBehaviour
{
	//玩家头像
	private UISprite TX;
	//姓名
	private UILabel nameLabel;
	//击杀数
	private UILabel killNumber;
	//死亡数
	private UILabel dieNumber;
	//统计分数
	private UILabel pointNumber;
	//武器
	private UISprite weapon;
	//框子
	private UISprite bg;
	//框框
	private GameObject kuang;
	private Vector3 thisvector;
	/// <summary>
	/// Row index passed in by the caller.
	/// </summary>
	private int id;
	private void Awake()
	{
		this.TX = base.transform.Find("Person").GetComponent<UISprite>();
		this.nameLabel = base.transform.Find("Name").GetComponent<UILabel>();
		this.killNumber = base.transform.Find("KillNumber").GetComponent<UILabel>();
		this.dieNumber = base.transform.Find("DieNumber").GetComponent<UILabel>();
		this.pointNumber = base.transform.Find("PointNumber").GetComponent<UILabel>();
		this.weapon = base.transform.Find("Weapon").GetComponent<UISprite>();
		this.bg = base.transform.Find("BG").GetComponent<UISprite>();
		this.kuang = base.transform.Find("kuang").gameObject;
	}
	private void Start()
	{
		this.thisvector = base.transform.localPosition;;
	}

	public void OnShowUpdate(PlayerPVPData it,int _id)
	{
		id = _id;
		// The frame stays visible only on the row whose name equals the saved role name; nothing
		// here turns it back on.
		if (it.Name != SaveLoad.roleName)
		{
			this.kuang.SetActive(false) ;
		}
		this.TX.spriteName = it.TX;
		this.nameLabel.text = it.Name;
		this.killNumber.text = it.KillNumber.ToString();
		this.dieNumber.text = it.DieNumber.ToString();
		this.pointNumber.text = it.PointNumber.ToString();
		this.weapon.spriteName =it.WeaponNumber.ToString();
		if (UIControl.instance.GameOver)
		{
			// Hidden now and reactivated by OnUpdateShow after 0.5 s.
			this.gameObject.SetActive(false);
			TimerUtil.In(0.5f, OnUpdateShow);
		}
		// Positive scores get an explicit sign, so 30 shows as "+30"; negative values already
		// carry their "-".
		if (it.PointNumber > 0 )
		{
			pointNumber.text = "+" + it.PointNumber.ToString();
		}
		// Background by Nowintensify: 7 or more gives Person1, 4 to 6 gives PersonBG3, 1 to 3
		// gives PersonBG2, and 0 or less keeps the current sprite.
		if (it.EnemyData.Nowintensify > 6)
		{
			bg.spriteName = "Person1";
		}
		else if (it.EnemyData.Nowintensify > 3)
		{
			bg.spriteName = "PersonBG3";
		}
		else if (it.EnemyData.Nowintensify > 0)
		{
			bg.spriteName = "PersonBG2";
		}
	}

	private void OnUpdateShow()
	{
		this.gameObject.SetActive(true);

	}
}
