/*
 * Runs the sweep panel: a single sweep (SDY) or ten at once (SDQ) pays out the rewards shown by
 * GkManger, spending sweep tickets (SaveLoad.SDJ) and energy. Each request first clears the reward
 * grid and builds a new one with CreatGril, then checks the costs, spawns the sweep animation and
 * starts WaitAndPrint. After two seconds, WaitAndPrint adds reward rows, credits gold and
 * experience, and deducts one ticket and 6 energy. The disabled buttons, and for SDY the static KY
 * flag, block new requests while one is pending. Update also watches SaveLoad.LV to show the
 * level-up panel and the guide dialogue.
 */
using Assets.Scripts.App.Code;
using Assets.Scripts.Framework.Audio;
using System;
using System.Collections;
using UnityEngine;

public class SDManger : MonoBehaviour
{
	public static SDManger _instance;

	public GameObject shu1;

	public GameObject shu2;

	public GameObject gril;

	public GameObject SDJL;

	public GameObject SDZ;

	public GameObject promptUI;

	public GameObject playerUp;

	public GameObject dialogueUI;

	private GameObject SDZThis;

	private UIGrid gri;

	private UILabel BT;

	private UILabel TLShu;

	private UILabel CSShu;

	private UILabel QUShu;

	/// <summary>
	/// Number of sweeps finished since the grid was last rebuilt; numbers the reward headers.
	/// </summary>
	private int CSQ;

	/// <summary>
	/// Copied from GkManger.Id by Xia.
	/// </summary>
	private static int id;

	public GameObject clos;

	public AudioClip[] sdClip;

	private AudioSource sdAudio;

	/// <summary>
	/// False from the start of a sweep until its WaitAndPrint wait ends, and SDY refuses to start
	/// while it is false. Being static, it outlives this panel.
	/// </summary>
	public static bool KY = true;

	private int Ti = 5;

	/// <summary>
	/// Level seen last; Update shows the level-up panel when SaveLoad.LV rises above it.
	/// </summary>
	private int LV1;

	private void Awake()
	{
		SDManger._instance = this;
		this.sdAudio = base.gameObject.GetComponent<AudioSource>();
		this.BT = base.transform.Find("BT").GetComponent<UILabel>();
		this.TLShu = base.transform.Find("TL/number").GetComponent<UILabel>();
		this.QUShu = base.transform.Find("QU/number").GetComponent<UILabel>();
	}

	private void OnEnable()
	{
		// Taking the current level as the baseline means only level gains made while the panel is
		// open show the level-up panel.
		this.LV1 = SaveLoad.LV;
		this.CreatGril();
		this.QUShu.text = SaveLoad.SDJ.ToString();
		if (this.sdAudio != null)
		{
			this.sdAudio.Stop();
		}
	}

	private void Start()
	{
		this.Xia();
	}

	public void Xia()
	{
		SDManger.id = GkManger.Id;
	}

	private void Update()
	{
		// Mirrors the stage title from GkManger every frame.
		this.BT.text = GkManger._instance.Gknum1.text;
		if (SaveLoad.LV > this.LV1)
		{
			if (this.dialogueUI.activeSelf)
			{
				this.dialogueUI.SetActive(false);
			}
			this.playerUp.SetActive(true);
			this.LV1 = SaveLoad.LV;
		}
		// At guide step 40, before the first sweep is recorded (isSD 0), the dialogue is kept open
		// unless the level-up panel is showing.
		if ((!this.playerUp.activeSelf && SaveLoad.guide == 40) && SaveLoad.isSD == 0)
		{
			this.dialogueUI.SetActive(true);
		}
	}

	public void SDJShow()
	{
		this.QUShu.text = SaveLoad.SDJ.ToString();
	}

	/// <summary>
	/// Single sweep: needs at least one ticket, no single sweep pending and at least 6 energy. The
	/// costs are only deducted in WaitAndPrint, after the wait.
	/// </summary>
	public void SDY()
	{
		this.LV1 = SaveLoad.LV;
		// GetComponentsInChildren includes the grid's own Transform, so the grid object is
		// destroyed along with its rows and CreatGril must then build a new one.
		Transform[] componentsInChildren = this.gri.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform transform = componentsInChildren[i];
			if (transform.gameObject != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.CSQ = 0;
		this.CreatGril();
		if ((SaveLoad.SDJ > 0 && SDManger.KY) && SaveLoad.energy >= 6)
		{
			base.transform.Find("SDY").GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
			SaveLoad.SDGK++;
			SaveLoad._instance.SaveSDGK();
			SDManger.KY = false;
			this.SDZThis = (UnityEngine.Object.Instantiate(this.SDZ) as GameObject);
			this.clos.SetActive(false);
			this.SDZThis.transform.parent = base.gameObject.transform;
			this.SDZThis.transform.localPosition = new Vector3(0f, 0f, -50f);
			this.SDZThis.transform.localScale = new Vector3(1f, 1f, 1f);
			base.StartCoroutine(this.WaitAndPrint(2f));
		}
		else
		{
			// The prompt is told which resource is short: tickets when none are left, otherwise
			// energy, which also covers a refusal because KY is false.
			if (SaveLoad.SDJ < 1)
			{
				TopBar.addType = "扫荡券";
				this.promptUI.SetActive(true);
			}
			else
			{
				TopBar.addType = "体力";
				this.promptUI.SetActive(true);
			}
			base.transform.Find("SDY").GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
		}
		// The button's sound is picked per outcome, played, then cleared.
		base.transform.Find("SDY").GetComponent<UIPlaySound>().Play();
		base.transform.Find("SDY").GetComponent<UIPlaySound>().audioClip = null;
		this.QUShu.text = SaveLoad.SDJ.ToString();
	}

	/// <summary>
	/// Ten sweeps: needs 10 tickets and 60 energy, ten times the single cost, checked once up
	/// front.
	/// </summary>
	public void SDQ()
	{
		this.LV1 = SaveLoad.LV;
		Transform[] componentsInChildren = this.gri.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform transform = componentsInChildren[i];
			if (transform.gameObject != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.CSQ = 0;
		this.CreatGril();
		if (SaveLoad.SDJ >= 10 && SaveLoad.energy >= 60)
		{
			base.transform.Find("SDQ").GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
			base.transform.Find("SDQ").GetComponent<UIPlaySound>().Play();
			SDManger.KY = false;
			this.SDZThis = (UnityEngine.Object.Instantiate(this.SDZ) as GameObject);
			this.clos.SetActive(false);
			this.SDZThis.transform.parent = base.gameObject.transform;
			this.SDZThis.transform.localPosition = new Vector3(0f, 0f, -5f);
			this.SDZThis.transform.localScale = new Vector3(1f, 1f, 1f);
			// Starts ten WaitAndPrint coroutines in the same frame, so they finish together after
			// two seconds. Each adds its own reward block and deducts one ticket and 6 energy, and
			// CSQ numbers them 1 to 10.
			for (int i = 0; i < 10; i++)
			{
				SaveLoad.SDGK++;
				SaveLoad._instance.SaveSDGK();
				base.StartCoroutine(this.WaitAndPrint(2f));
			}
		}
		else
		{
			base.transform.Find("SDQ").GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
			base.transform.Find("SDQ").GetComponent<UIPlaySound>().Play();
			if (SaveLoad.SDJ < 10)
			{
				TopBar.addType = "扫荡券";
				this.promptUI.SetActive(true);
			}
			else
			{
				TopBar.addType = "体力";
				this.promptUI.SetActive(true);
			}
			base.transform.Find("SDQ").GetComponent<UIPlaySound>().audioClip = null;
		}
		this.QUShu.text = SaveLoad.SDJ.ToString();
	}

	private IEnumerator WaitAndPrint(float waitTime)
	{
		// While isSD is 0, a sweep advances the guide and shows its dialogue.
		if (SaveLoad.isSD == 0)
		{
			SaveLoad.guide++;
			DialogueUI._instance.Show();
			SaveLoad._instance.SaveIsSD();
		}
		if (this.dialogueUI.activeSelf)
		{
			DialogueUI._instance.SDclose.SetActive(false);
		}
		// Both buttons are off during the wait so no new sweep can start.
		base.transform.Find("SDY").GetComponent<UIButton>().enabled = false;
		base.transform.Find("SDQ").GetComponent<UIButton>().enabled = false;
		yield return new WaitForSeconds(waitTime);
		SDManger.KY = true;
		this.CSQ++;
		UnityEngine.Object.Destroy(this.SDZThis.gameObject);
		this.clos.SetActive(true);
		GameObject go5 = UnityEngine.Object.Instantiate(this.SDJL) as GameObject;
		go5.transform.parent = this.gri.gameObject.transform;
		go5.transform.localPosition = Vector3.zero;
		go5.transform.localScale = new Vector3(1f, 1f, 1f);
		// CSQ was just incremented, so the first block is labelled with 1.
		go5.transform.Find("SDJL/Label").GetComponent<UILabel>().text = "第" + this.CSQ + "次扫荡奖励";
		// A second, hidden SDJL copy is added to the grid after the header.
		GameObject go6 = UnityEngine.Object.Instantiate(this.SDJL) as GameObject;
		go6.transform.parent = this.gri.gameObject.transform;
		go6.transform.localPosition = Vector3.zero;
		go6.transform.localScale = new Vector3(1f, 1f, 1f);
		go6.gameObject.SetActive(false);
		GameObject go1 = UnityEngine.Object.Instantiate(this.shu1) as GameObject;
		go1.transform.parent = this.gri.gameObject.transform;
		go1.transform.localPosition = Vector3.zero;
		go1.transform.localScale = new Vector3(1f, 1f, 1f);
		go1.transform.Find("shu").GetComponent<UILabel>().text = GkManger._instance.Shu1.text;
		GameObject go2 = UnityEngine.Object.Instantiate(this.shu2) as GameObject;
		go2.transform.parent = this.gri.gameObject.transform;
		go2.transform.localPosition = Vector3.zero;
		go2.transform.localScale = new Vector3(1f, 1f, 1f);
		go2.transform.Find("shu").GetComponent<UILabel>().text = GkManger._instance.Shu2.text;
		this.gri.Reposition();
		// Gold and experience are parsed from GkManger's labels, which must hold plain integers.
		TopBar._instance.OnGold(int.Parse(GkManger._instance.Shu2.text));
		TopBar._instance.ExpShow(int.Parse(GkManger._instance.Shu1.text));
		SaveLoad.SDJ--;
		// One ticket and 6 energy per sweep, matching the 6-energy check in SDY.
		TopBar._instance.OnEnergy(-6);
		this.AudioShow();
		this.QUShu.text = SaveLoad.SDJ.ToString();
		SaveLoad.SaveSDJ();
		if (this.dialogueUI.activeSelf)
		{
			DialogueUI._instance.SDclose.SetActive(true);
		}
		base.transform.Find("SDY").GetComponent<UIButton>().enabled = true;
		base.transform.Find("SDQ").GetComponent<UIButton>().enabled = true;
		yield break;
	}

	public void CloseDialogue()
	{
		this.dialogueUI.SetActive(true);
		DialogueUI._instance.Show();
	}

	private void AudioShow()
	{
		// Random.Range with int bounds excludes the upper one, so one of clips 0, 1 or 2 plays;
		// sdClip needs at least three entries.
		this.sdAudio.clip = this.sdClip[UnityEngine.Random.Range(0, 3)];
		this.sdAudio.Play();
	}

	/// <summary>
	/// Builds a new grid from the gril prefab under the Scroll View child at a fixed offset and
	/// makes it the current gri; callers destroy the old grid first.
	/// </summary>
	public void CreatGril()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.gril) as GameObject;
		gameObject.transform.parent = base.gameObject.transform.Find("Scroll View");
		gameObject.transform.localPosition = new Vector3(-70f, -77f, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.gri = gameObject.GetComponent<UIGrid>();
	}

	/// <summary>
	/// Marks the sweep guide as seen, in the save. Closing destroys the grid, and OnEnable makes a new one.
	/// </summary>
	public void Close()
	{
		SaveLoad.isSD = 1;
		SaveLoad._instance.SaveIsSD();
		base.gameObject.SetActive(false);
		UnityEngine.Object.Destroy(this.gri.gameObject);
		if (this.dialogueUI.activeSelf)
		{
			this.dialogueUI.SetActive(false);
		}
	}
}
