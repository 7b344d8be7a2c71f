using UnityEngine;

/// <summary>
/// The floating reward text of a loot pickup ("金币+500"): rises on the HUD for LifeTime seconds, then
/// goes back to its pool (or is destroyed).
/// </summary>
public class FlyText : MonoBehaviour
{
	public UILabel Label;
	public float LifeTime = 1.5f;
	public float Speed = 60f;

	private float endTime;

	public void SetViewParam(string name, int num)
	{
		if (Label == null)
		{
			Label = GetComponentInChildren<UILabel>();
		}
		if (Label == null)
		{
			Label = gameObject.AddComponent<UILabel>();
		}
		Label.text = name + "+" + num;
		endTime = Time.time + LifeTime;
	}

	void Update()
	{
		transform.localPosition += new Vector3(0f, Speed * Time.deltaTime, 0f);
		if (endTime > 0f && Time.time >= endTime)
		{
			endTime = 0f;
			Spawner.Destroy(gameObject, true);
		}
	}
}
