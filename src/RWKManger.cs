/*
 * Drives one daily-task row. The row has two targets read from a JSON record, their progress
 * against counters in SaveLoad, and a reward button. ReandJson fills the labels and goals, then
 * UpDateShow compares the SaveLoad counters with the goals and calls OnTarget1/OnTarget2 to show
 * each END marker. Update watches those markers and makes the button claimable once both are
 * shown, while PlayingTimeShow counts down a time-based first target every frame. OnGetW pays out
 * the amounts parsed from the reward labels, marks the row claimed and writes SaveLoad.dayTask[id
 * - 1]. The button's sprite name and Label1 text double as its state, so each method that changes
 * the button sets them together.
 */
using Assets.Scripts.App.Code;
using LoaderLib;
using SimpleJSON;
using System;
using UnityEngine;

/// <summary>
/// Awake stores each instance in the static _instance, so when several rows exist, _instance refers
/// to the one that woke last.
/// </summary>
public class RWKManger : MonoBehaviour
{
	/// <summary>
	/// Assigned in the Inspector, unlike the other references, which Awake looks up by child path.
	/// </summary>
	public UIButton getW;

	private int id;

	private UIButton go1;

	private UIButton go2;

	private UILabel target1;

	private UILabel target2;

	private UILabel end1;

	private UILabel end2;

	private UILabel coinLabel;

	private UILabel chipLabel;

	private UILabel diamoundLabel;

	private UILabel sweepLabel;

	private UILabel name;

	private UILabel trsl1;

	private UILabel trsl2;

	private UIGrid gri;

	/// <summary>
	/// Raised by Update when the button becomes claimable and lowered by OnGetW on claim.
	/// </summary>
	private int ling;

	/// <summary>
	/// Set by ReandJson so the grid is repositioned on the next Update, after the reward cells it
	/// destroyed are really gone; Object.Destroy only takes effect at the end of the frame.
	/// </summary>
	private bool Grirpo;

	public JSONNode _json;

	public static RWKManger _instance;

	/// <summary>
	/// Goal values for target 1 and target 2, from the Trsl1 and Trsl2 JSON fields; for a time
	/// target, num1 is compared against SaveLoad.EveryTimeOnline.
	/// </summary>
	private int num1;

	private int num2;

	/// <summary>
	/// Only written by PlayingTimeShow, which recomputes it every frame.
	/// </summary>
	private int RemainingTime;

	/// <summary>
	/// 1-based task id from the JSON ID field; SaveLoad.dayTask is indexed with id - 1, so the id
	/// must be at least 1.
	/// </summary>
	public int Id
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	private void Awake()
	{
		RWKManger._instance = this;
		this.target1 = base.transform.Find("Target1").GetComponent<UILabel>();
		this.target2 = base.transform.Find("Target2").GetComponent<UILabel>();
		this.end1 = base.transform.Find("END1").GetComponent<UILabel>();
		this.end2 = base.transform.Find("END2").GetComponent<UILabel>();
		this.coinLabel = base.transform.Find("Grid/Coin/Label").GetComponent<UILabel>();
		this.chipLabel = base.transform.Find("Grid/Chip/Label").GetComponent<UILabel>();
		// Diamond and Sweep cells are optional in the prefab; when absent their labels stay null,
		// which ReandJson and ParseAmount allow for.
		if (base.transform.Find("Grid/Diamond"))
		{
			this.diamoundLabel = base.transform.Find("Grid/Diamond/Label").GetComponent<UILabel>();
		}
		if (base.transform.Find("Grid/Sweep"))
		{
			this.sweepLabel = base.transform.Find("Grid/Sweep/Label").GetComponent<UILabel>();
		}
		this.name = base.transform.Find("Name").GetComponent<UILabel>();
		this.trsl1 = base.transform.Find("Trsl1").GetComponent<UILabel>();
		this.trsl2 = base.transform.Find("Trsl2").GetComponent<UILabel>();
		this.gri = base.transform.Find("Grid").GetComponent<UIGrid>();
		// EventDelegate binds by method name, so renaming OnGetW, OnTo or OnTo2 breaks these
		// bindings.
		EventDelegate item = new EventDelegate(this, "OnGetW");
		this.getW.onClick.Add(item);
		// The button starts in the unfinished state: sprite btn_buy2, claim label and dot hidden,
		// Label1 reading "未完成". Update tests exactly this sprite and text to decide when to arm
		// the button.
		this.getW.GetComponent<UIButton>().normalSprite = "btn_buy2";
		this.getW.GetComponent<UISprite>().spriteName = "btn_buy2";
		this.getW.gameObject.transform.Find("Label").gameObject.SetActive(false);
		this.getW.gameObject.transform.Find("dian").gameObject.SetActive(false);
		this.getW.gameObject.transform.Find("Label1").gameObject.SetActive(true);
		this.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text = "未完成";
		this.go1 = base.transform.Find("go1").GetComponent<UIButton>();
		EventDelegate item2 = new EventDelegate(this, "OnTo");
		this.go1.onClick.Add(item2);
		this.go2 = base.transform.Find("go2").GetComponent<UIButton>();
		EventDelegate item3 = new EventDelegate(this, "OnTo2");
		this.go2.onClick.Add(item3);
	}

	/// <summary>
	/// Progress counters may change while the panel is hidden, so each enable refreshes the
	/// progress text and END markers.
	/// </summary>
	private void OnEnable()
	{
		this.UpDateShow();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.Grirpo)
		{
			this.gri.Reposition();
			this.Grirpo = false;
		}
		// Arms the button once both END markers are showing. Requiring Label1 to still read "未完成"
		// keeps a claimed row, whose Label1 reads "已领取", from being armed again.
		if ((this.getW.GetComponent<UIButton>().normalSprite == "btn_buy2" && this.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text == "未完成") && (this.end1.gameObject.activeSelf && this.end2.gameObject.activeSelf))
		{
			this.getW.GetComponent<UIButton>().normalSprite = "btn_buy1";
			this.getW.GetComponent<UISprite>().spriteName = "btn_buy1";
			this.getW.gameObject.transform.Find("Label").gameObject.SetActive(true);
			this.getW.gameObject.transform.Find("dian").gameObject.SetActive(true);
			this.getW.gameObject.transform.Find("Label1").gameObject.SetActive(false);
			this.getW.GetComponent<UIButton>().enabled = true;
			this.ling++;
		}
		this.PlayingTimeShow();
	}

	/// <summary>
	/// Shows the claimed state for a row whose targets are both done and whose SaveLoad.dayTask
	/// entry is nonzero; OnGetW writes 1 there on claim.
	/// </summary>
	public void UpdateLQ()
	{
		if (((this.end1.gameObject.activeSelf && this.end2.gameObject.activeSelf) && (SaveLoad.dayTask[this.id - 1] != 0)))
		{
			this.getW.GetComponent<UIButton>().normalSprite = "btn_buy2";
			this.getW.GetComponent<UISprite>().spriteName = "btn_buy2";
			this.getW.gameObject.transform.Find("Label").gameObject.SetActive(false);
			this.getW.gameObject.transform.Find("dian").gameObject.SetActive(false);
			this.getW.gameObject.transform.Find("Label1").gameObject.SetActive(true);
			this.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text = "已领取";
			this.getW.GetComponent<UIButton>().enabled = false;
		}
	}

	private void OnGetW()
	{
		// Undoes the increment made when Update armed the button.
		this.ling--;
		// The reward amounts are parsed back from the label text, so each label must hold a plain
		// integer. A missing label or null or empty text counts as 0.
		GetTS.num[0] = this.ParseAmount(this.coinLabel);
		GetTS.num[1] = this.ParseAmount(this.chipLabel);
		GetTS.num[2] = this.ParseAmount(this.diamoundLabel);
		GetTS.num[3] = this.ParseAmount(this.sweepLabel);
		TaskManger._instance.TSshow();
		TopBar._instance.OnGold(this.ParseAmount(this.coinLabel));
		TopBar._instance.OnDiamond(this.ParseAmount(this.diamoundLabel));
		TopBar._instance.OnChip(this.ParseAmount(this.chipLabel));
		TopBar._instance.OnSDJ(this.ParseAmount(this.sweepLabel));
		this.getW.GetComponent<UIButton>().normalSprite = "btn_buy2";
		this.getW.GetComponent<UISprite>().spriteName = "btn_buy2";
		this.getW.gameObject.transform.Find("Label").gameObject.SetActive(false);
		this.getW.gameObject.transform.Find("dian").gameObject.SetActive(false);
		this.getW.gameObject.transform.Find("Label1").gameObject.SetActive(true);
		this.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text = "已领取";
		this.getW.GetComponent<UIButton>().enabled = false;
		// Hides the go buttons and shows both END markers so the row keeps its completed look.
		this.go1.gameObject.SetActive(false);
		this.go2.gameObject.SetActive(false);
		this.end1.gameObject.SetActive(true);
		this.end2.gameObject.SetActive(true);
		TaskManger.getNum++;
		TaskManger._instance.OnYC();
		// Persists the claim so UpdateLQ can show the claimed state later; id - 1 matches the
		// 1-based task id.
		SaveLoad.dayTask[this.id - 1] = 1;
		SaveLoad._instance.SaveDayTask(this.id - 1);
	}

	/// <summary>
	/// int.Parse throws FormatException for text that is not a plain integer, such as "1,000", and
	/// the exception propagates to the caller.
	/// </summary>
	private int ParseAmount(UILabel label)
	{
		if (label == null || string.IsNullOrEmpty(label.text))
		{
			return 0;
		}
		return int.Parse(label.text);
	}

	/// <summary>
	/// Resets a row that is currently claimable (sprite btn_buy1) back to unfinished: END markers
	/// hidden, go buttons shown, button disabled. Rows that are unfinished or already claimed are
	/// left as they are.
	/// </summary>
	public void FY()
	{
		if (this.getW.GetComponent<UIButton>().normalSprite == "btn_buy1")
		{
			this.end1.gameObject.SetActive(false);
			this.go1.gameObject.SetActive(true);
			this.end2.gameObject.SetActive(false);
			this.go2.gameObject.SetActive(true);
			this.getW.GetComponent<UIButton>().normalSprite = "btn_buy2";
			this.getW.GetComponent<UISprite>().spriteName = "btn_buy2";
			this.getW.gameObject.transform.Find("Label").gameObject.SetActive(false);
			this.getW.gameObject.transform.Find("dian").gameObject.SetActive(false);
			this.getW.gameObject.transform.Find("Label1").gameObject.SetActive(true);
			this.getW.gameObject.transform.Find("Label1").GetComponent<UILabel>().text = "未完成";
			this.getW.GetComponent<UIButton>().enabled = false;
		}
	}

	/// <summary>
	/// Marks target 1 complete; both UpDateShow and the countdown in PlayingTimeShow call it.
	/// </summary>
	public void OnTarget1()
	{
		this.end1.gameObject.SetActive(true);
		this.go1.gameObject.SetActive(false);
	}

	public void OnTarget2()
	{
		this.end2.gameObject.SetActive(true);
		this.go2.gameObject.SetActive(false);
	}

	/// <summary>
	/// Forwards the click to components on the row's grandparent via SendMessage, passing this row;
	/// with default options Unity logs an error if nothing there has an OnTo method.
	/// </summary>
	private void OnTo()
	{
		base.transform.parent.parent.SendMessage("OnTo", this);
	}

	private void OnTo2()
	{
		base.transform.parent.parent.SendMessage("OnTo2", this);
	}

	private void PlayingTimeShow()
	{
		// Only a first target of "剩余时间" counts down; for any other target this method does
		// nothing.
		if (!(this.target1.text != "剩余时间"))
		{
			// Seconds left are the goal minus SaveLoad.EveryTimeOnline; the go button is kept
			// hidden while time remains.
			this.RemainingTime = this.num1 - SaveLoad.EveryTimeOnline;
			if (this.RemainingTime > 0)
			{
				if (this.go1.gameObject.activeSelf)
				{
					this.go1.gameObject.SetActive(false);
				}
				// Pads minutes and seconds to two digits: 125 gives 2 and 5, shown as "02:05"; 605
				// gives "10:05". Minutes above 99 print with three digits.
				if (this.RemainingTime / 60 > 9)
				{
					if (this.RemainingTime % 60 > 9)
					{
						this.trsl1.text = string.Concat(new object[]
						{
							this.RemainingTime / 60,
							":",
							this.RemainingTime % 60
						});
					}
					else
					{
						this.trsl1.text = string.Concat(new object[]
						{
							this.RemainingTime / 60,
							":0",
							this.RemainingTime % 60
						});
					}
				}
				else if (this.RemainingTime % 60 > 9)
				{
					this.trsl1.text = string.Concat(new object[]
					{
						"0",
						this.RemainingTime / 60,
						":",
						this.RemainingTime % 60
					});
				}
				else
				{
					this.trsl1.text = string.Concat(new object[]
					{
						"0",
						this.RemainingTime / 60,
						":0",
						this.RemainingTime % 60
					});
				}
			}
			else if (!this.end1.gameObject.activeSelf)
			{
				// Runs once when time runs out; the end1 check before it stops repeat calls to
				// TaskOrder on later frames.
				this.trsl1.text = "00:00";
				this.OnTarget1();
				TaskManger._instance.TaskOrder();
			}
		}
	}

	/// <summary>
	/// Writes "current/goal" for each target from the matching SaveLoad counter. Once the counter
	/// reaches the goal, it clamps the text to "goal/goal" and shows the END marker. Example:
	/// SaveLoad.JSSL 7 with num1 5 shows "5/5"; 3 shows "3/5". Target text with no matching case
	/// leaves the progress label unchanged.
	/// </summary>
	private void UpDateShow()
	{
		string text = this.target1.text;
		switch (text)
		{
		case "普通击杀":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.JSSL,
				"/",
				this.num1
			});
			if (SaveLoad.JSSL >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		case "挑战关卡":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.TZGK,
				"/",
				this.num1
			});
			if (SaveLoad.TZGK >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		case "购买手雷":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.GMSL,
				"/",
				this.num1
			});
			if (SaveLoad.GMSL >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		case "购买医疗包":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.GMYL,
				"/",
				this.num1
			});
			if (SaveLoad.GMYL >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		case "购买火力压制":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.GMHL,
				"/",
				this.num1
			});
			if (SaveLoad.GMHL >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		case "消耗金币":
			this.trsl1.text = string.Concat(new object[]
			{
				SaveLoad.XHJB,
				"/",
				this.num1
			});
			if (SaveLoad.XHJB >= this.num1)
			{
				this.trsl1.text = string.Concat(new object[]
				{
					this.num1,
					"/",
					this.num1
				});
				this.OnTarget1();
			}
			break;
		// The countdown text itself is drawn each frame by PlayingTimeShow; here only an expired
		// timer is handled.
		case "剩余时间":
			if (this.num1 - SaveLoad.EveryTimeOnline <= 0)
			{
				this.trsl1.text = "00:00";
				this.OnTarget1();
			}
			break;
		}
		// The second target has its own set of counters; "普通击杀" appears in both switches and reads
		// SaveLoad.JSSL in each.
		text = this.target2.text;
		switch (text)
		{
		case "爆头击杀":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.BTSL,
				"/",
				this.num2
			});
			if (SaveLoad.BTSL >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "扫荡关卡":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.SDGK,
				"/",
				this.num2
			});
			if (SaveLoad.SDGK >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "使用手雷":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.SYSL,
				"/",
				this.num2
			});
			if (SaveLoad.SYSL >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "使用医疗包":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.SYYL,
				"/",
				this.num2
			});
			if (SaveLoad.SYYL >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "使用火力压制":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.SYHL,
				"/",
				this.num2
			});
			if (SaveLoad.SYHL >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "消耗钻石":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.XHZS,
				"/",
				this.num2
			});
			if (SaveLoad.XHZS >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		case "普通击杀":
			this.trsl2.text = string.Concat(new object[]
			{
				SaveLoad.JSSL,
				"/",
				this.num2
			});
			if (SaveLoad.JSSL >= this.num2)
			{
				this.trsl2.text = string.Concat(new object[]
				{
					this.num2,
					"/",
					this.num2
				});
				this.OnTarget2();
			}
			break;
		}
	}

	/// <summary>
	/// Loads one task record. It must run after Awake, because it writes to labels Awake looked up,
	/// and num1 and num2 must be set before UpDateShow compares against them.
	/// </summary>
	public void ReandJson(JSONNode json)
	{
		this._json = json;
		this.id = json["ID"].AsInt;
		this.target1.text = json["Target1"];
		this.target2.text = json["Target2"];
		this.coinLabel.text = json["Jlsl1"];
		this.chipLabel.text = json["Jlsl2"];
		if (this.diamoundLabel != null)
		{
			this.diamoundLabel.text = json["Jlsl3"];
		}
		if (this.sweepLabel != null)
		{
			this.sweepLabel.text = json["Jlsl4"];
		}
		this.name.text = json["RW"];
		this.num1 = json["Trsl1"].AsInt;
		this.num2 = json["Trsl2"].AsInt;
		this.UpDateShow();
		this.getW.GetComponent<UIButton>().enabled = false;
		// A reward cell whose label text is null is removed from the grid. The diamond and sweep
		// checks also need the optional cell to exist, and a sweep label with empty text is
		// removed too.
		if (this.coinLabel.text == null)
		{
			UnityEngine.Object.Destroy(this.coinLabel.transform.parent.gameObject);
		}
		if (this.chipLabel.text == null)
		{
			UnityEngine.Object.Destroy(this.chipLabel.transform.parent.gameObject);
		}
		if (this.diamoundLabel != null && this.diamoundLabel.text == null && base.transform.Find("Grid/Diamond"))
		{
			UnityEngine.Object.Destroy(this.diamoundLabel.transform.parent.gameObject);
		}
		if (this.sweepLabel != null && ((this.sweepLabel.text == null && base.transform.Find("Grid/Chip")) || this.sweepLabel.text == string.Empty))
		{
			UnityEngine.Object.Destroy(this.sweepLabel.transform.parent.gameObject);
		}
		this.Grirpo = true;
	}
}
