using UnityEngine;

/// <summary>
/// The upgrade effect on the weapon strengthen page: isJJ (set before enabling) picks the promotion
/// effect "JJ" or the part-upgrade effect "QH"; the effect hides itself after ShowTime seconds.
/// </summary>
public class EffectsUI : MonoBehaviour
{
	public static bool isJJ;
	public float ShowTime = 1.5f;

	GameObject jj, qh;
	float time;

	void Awake()
	{
		jj = transform.Find("JJ").gameObject;
		qh = transform.Find("QH").gameObject;
	}

	void OnEnable()
	{
		time = 0;
		jj.SetActive(isJJ);
		qh.SetActive(!isJJ);
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time >= ShowTime)
		{
			gameObject.SetActive(false);
		}
	}
}
