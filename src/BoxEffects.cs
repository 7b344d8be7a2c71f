/*
 * Plays a timed chest-opening effect each time the object is enabled. OnEnable restores the chest
 * parts and picks the material boxMaterial[boxNum]; Update then advances txTime and switches child
 * objects on and off at fixed thresholds. OnDisable puts back the shards and glow that the
 * new-chest branch hides. The static Isbroken and boxNum are shared by every instance and must be
 * set before enabling.
 */
using UnityEngine;

public class BoxEffects : MonoBehaviour {

	//当前是否为破碎的宝箱
	public static bool Isbroken = true;
	public Material[] boxMaterial;
	/// <summary>
	/// Index into boxMaterial read in OnEnable, so it must be below boxMaterial.Length by then.
	/// </summary>
	public static int boxNum = 0;
	private GameObject tx;
	//点击宝箱后，打开宝箱显示奖励名字的ＵＩ
	private GameObject awardUI;
	//光柱黑幕
	private GameObject heimu;
	private GameObject audio;
	private GameObject sui;
	private GameObject guangmang1;
	private GameObject guangmang2;

	private float txTime = 0f;//计时器

	private GameObject Bg;
	// Use this for initialization
	void Awake () {

		tx = transform.Find ("tx").gameObject;
		Bg = tx.transform.Find("Sprite").gameObject;
		awardUI = transform.Find ("award").gameObject;
		// Resolves to the same object as Bg, so Bg and heimu switch one sprite.
		heimu = transform.Find ("tx/Sprite").gameObject;
		audio = transform.Find ("tx/audio").gameObject;
		sui = transform.Find ("tx/baoxiang/sui").gameObject;
		guangmang1 = transform.Find ("tx/baoxiang/guangmang1").gameObject;
		guangmang2 = transform.Find ("tx/baoxiang/guangmang2").gameObject;
	}

	void OnEnable(){
		Bg.SetActive (true);
		// Undoes the shrink and move that the new-chest branch applies with iTween.
		transform.localScale = new Vector3 (1f, 1f, 1f);
		transform.localPosition = new Vector3 (0f, 0f, 0f);
		txTime = 0f;
		tx.SetActive (true);
		heimu.SetActive (true);
		tx.transform.Find ("baoxiang/diban").gameObject.SetActive(true);
		tx.transform.Find ("baoxiang/baoxiang").gameObject.SetActive(true);
		tx.transform.Find ("baoxiang/baoxiang").GetComponent<MeshRenderer> ().material = boxMaterial[boxNum];
	}

	void OnDisable(){
		// Runs only after a new-chest display, and resets Isbroken to true so the next enable
		// plays the broken branch.
		if (Isbroken == false) {
			Isbroken = true;
			tx.transform.Find ("baoxiang/diban").gameObject.SetActive(true);
			sui.SetActive (true);
			guangmang1.SetActive (true);
			guangmang2.SetActive (true);
		}
	}

	void Update () {
		if (tx.activeSelf == true) {
			//设置计时器
			txTime += Time.deltaTime;
			//当是破碎的宝箱时，将宝箱动画替换为新开启的宝箱
			if (Isbroken == true) {
				if (txTime>1.5f){
					audio.SetActive(true);
				}
				if (txTime>1.865f){
					tx.transform.Find ("baoxiang/diban").gameObject.SetActive(false);
					tx.transform.Find ("baoxiang/baoxiang").gameObject.SetActive(false);
				}
			}else{//当是新宝箱时
				tx.transform.Find ("baoxiang/diban").gameObject.SetActive(false);
				sui.SetActive(false);
				guangmang1.SetActive(false);
				guangmang2.SetActive(false);
				//宝箱放大消失
				if (txTime>2){
					Bg.SetActive(false);
					// Called every frame after 2s. Each call eases the scale toward 0.1 and the
					// local position toward (-200, -200) over 1.2s.
					iTween.ScaleUpdate (gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.2f);
					iTween.MoveUpdate(gameObject, iTween.Hash("time", 1.2f, "easeType", iTween.EaseType.linear, "islocal", true,
					                                          "position", new Vector3(-200f, -200f, 0f)));
				}
				
			}

			//显示新武器的名字
			if (txTime>2.15f){
				//只有奖励不是碎片时，才会显示名字
				if (AwardUI.selectID!=0){
					awardUI.SetActive (true);
				}else{
					//奖励是碎片时，直接将宝箱隐藏
					audio.SetActive(false);
					tx.SetActive(false);
					// Disabling the whole object also runs OnDisable right away.
					gameObject.SetActive(false);
				}
				heimu.SetActive(false);
			}
			//当动画播放完毕之后，将传入进来的宝箱特效的ＧＯ隐藏
			if (txTime>2.3f){
				audio.SetActive(false);
				tx.SetActive (false);
				// With tx inactive the timeline stops until the next OnEnable turns tx back on.
				txTime = 0;
			}
		}
	}
}
