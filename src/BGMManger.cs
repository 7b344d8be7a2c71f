/*
 * Sets the AudioSource clip at Start: BGM[showWaveIndex - 1] when Level_Z is 0, otherwise BGM[3].
 */
using UnityEngine;
public class BGMManger : MonoBehaviour
{
	public AudioClip[] BGM;
	public AudioSource sound;
	private void Start()
	{
		if (ButtonClick.Level_Z == 0)
		{
			sound.clip = BGM[GameConst.showWaveIndex - 1];
		}
		else
		{
			sound.clip = BGM[3];
		}
	}
}
