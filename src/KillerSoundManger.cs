/*
 * Plays the wong clip at half volume when MainUI is initialised, the unit is alive and the itdc
 * panel is hidden, then blocks replays for 4 s, so it repeats about every 4 s while these
 * conditions hold.
 */
using UnityEngine;

public class KillerSoundManger : MonoBehaviour
{
	//击杀者发现主角它会哇的一声
	public AudioClip wong;
	private float timewong;
	private bool kai;
	private bool isDead;


	private void Start()
	{
		// isDead is copied at Start and refreshed each frame in Update.
		isDead = base.gameObject.GetComponent<AvatarProperties>().isDead;
	}
	private void Update()
	{
		if (MainUI._instance.isInit)
		{
			isDead = base.gameObject.GetComponent<AvatarProperties>().isDead;
			if (this.gameObject.activeSelf && !isDead && !kai && !MainUI._instance.itdc.gameObject.activeSelf)
			{
				this.kai = true;
				Utils.PlaySoundAtPosition(this.wong, base.transform.position, 0.5f, this.transform, 1, false);
			}
			if (this.kai)
			{
				this.timewong += Time.deltaTime;
				if (this.timewong > 4f)
				{
					this.timewong = 0f;
					this.kai = false;
				}
			}
		}
	}

}
