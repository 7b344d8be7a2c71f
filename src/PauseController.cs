using UnityEngine;

/// <summary>
/// Freezes an avatar's animation while Pause is set (the bullet-time camera is in action).
/// </summary>
public class PauseController : MonoBehaviour
{
	private bool pause;

	public bool Pause
	{
		get { return pause; }
		set
		{
			if (pause == value)
			{
				return;
			}
			pause = value;
			Animator animator = GetComponent<Animator>();
			if (animator)
			{
				animator.enabled = !pause;
			}
		}
	}
}
