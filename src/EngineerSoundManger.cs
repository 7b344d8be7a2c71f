/*
 * While the Animator's InCover flag is set, it accumulates time and plays the didi clip once each
 * second.
 */
using UnityEngine;
public class EngineerSoundManger : MonoBehaviour
{
	//工程兵寻路声音
	public AudioClip didi;
	private float timedown;
	private void Update()
	{
		if (this.gameObject.activeSelf  && base.gameObject.GetComponent<Animator>().GetBool("InCover"))
		{
			this.timedown += Time.deltaTime;
		}
		if (timedown > 1)
		{
			timedown = 0;
			Utils.PlaySoundAtPosition(this.didi, Vector3.zero, 1f, this.transform, 1, false);
		}
	}
}
