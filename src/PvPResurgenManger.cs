/*
 * On each enable, counts down 5 s and shows whole seconds truncated, so 4.3 shows 4. It then hides
 * itself, revives the player and refreshes MainUI.
 */
using UnityEngine;
public class PvPResurgenManger : MonoBehaviour
{
	//复活倒计时
	private float timeNmuber;
	private UILabel timelabel;
	private void Start()
	{
		timelabel = base.transform.Find("number").GetComponent<UILabel>();
	}
	private void OnEnable()
	{
		timeNmuber = 5;
	}
	private void Update()
	{
		timeNmuber -= Time.deltaTime;
		timelabel.text = ((int)timeNmuber).ToString();
		if (this.timeNmuber <= 0f)
		{
			this.OnResurgen();
		}
	}
	private void OnResurgen()
	{
		base.gameObject.SetActive(false);
		PlayerController.instance.ReviveMe();
		MainUI._instance.OnResurScrollView();
	}
}
