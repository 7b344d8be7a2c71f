using UnityEngine;

/// <summary>
/// An enemy's head-up health bar: NameLabel shows the name, FG's first UISprite the health left (set by
/// DamageController), and the Lost sprite eases from the health before the hit down to it.
/// </summary>
public class BloodAnim : MonoBehaviour
{
	public GameObject FG;
	public UILabel NameLabel;
	public UISprite Lost;

	private float speed;

	void Awake()
	{
		if (NameLabel == null)
		{
			NameLabel = transform.Find("NameLabel").GetComponent<UILabel>();
		}
		if (FG == null)
		{
			FG = transform.Find("FG").gameObject;
		}
		if (FG.GetComponentsInChildren<UISprite>(true).Length == 0)
		{
			FG.AddComponent<UISprite>();
		}
	}

	/// <summary> lostFraction is the share of health already gone before this hit; speed is the share per second the trail falls. </summary>
	public void PlayBloodAnim(float lostFraction, int speed)
	{
		this.speed = speed;
		if (Lost != null)
		{
			Lost.fillAmount = 1f - lostFraction;
		}
	}

	void Update()
	{
		if (Lost == null || FG == null)
		{
			return;
		}
		float target = FG.GetComponentsInChildren<UISprite>(true)[0].fillAmount;
		Lost.fillAmount = Mathf.MoveTowards(Lost.fillAmount, target, speed * Time.deltaTime);
	}
}
