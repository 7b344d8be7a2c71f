using UnityEngine;

/// <summary>
/// The script of the "ADTS" prompt prefab: TsType (set before it is added) picks the message; a tap
/// on it or ShowTime seconds remove it.
/// </summary>
public class ADTSManger : MonoBehaviour
{
	/// <summary> 1 gold ad, 2 diamond ad, 3 no tries left today, 4 sweep needs three stars, 5 invalid CD key. </summary>
	public static int TsType;
	public float ShowTime = 2f;

	static readonly string[] texts =
	{
		"",
		"观看视频即可免费获得金币！",
		"观看视频即可免费获得钻石！",
		"今日次数已用完，请明天再来！",
		"三星通关后才能扫荡！",
		"兑换码无效！",
	};

	float time;

	void Awake()
	{
		transform.Find("Label").GetComponent<UILabel>().text = TsType > 0 && TsType < texts.Length ? texts[TsType] : "";
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time >= ShowTime)
		{
			Destroy(gameObject);
		}
	}

	void OnClick()
	{
		Destroy(gameObject);
	}
}
