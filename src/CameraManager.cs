using UnityEngine;

/// <summary>
/// Plays the battle's camera moves (cut-scenes named in the wave tree) on the current camera, around a
/// target. A Once move is over after ActionTime seconds, a Loop move only when stopped.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public enum CamAniType
	{
		Once = 0,
		Loop = 1,
	}

	private static CameraManager _instance;

	public float ActionTime = 2f;

	[HideInInspector]
	public Transform Target;

	private CamAniType aniType;
	private bool playing;
	private float endTime;

	public static CameraManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new GameObject("CameraManager").AddComponent<CameraManager>();
		}
		return _instance;
	}

	void Awake()
	{
		_instance = this;
	}

	public void PlayCamAnimation(string name, Transform target, CamAniType type)
	{
		Target = target;
		aniType = type;
		playing = true;
		endTime = Time.time + ActionTime;
		GameConst.IsActionCameraInAction = true;
	}

	public void StopCamAnimation()
	{
		playing = false;
		GameConst.IsActionCameraInAction = false;
	}

	public bool GetActionIsOver()
	{
		if (playing && aniType == CamAniType.Once && Time.time >= endTime)
		{
			StopCamAnimation();
		}
		return !playing;
	}

	void OnDestroy()
	{
		if (playing)
		{
			StopCamAnimation();
		}
	}

	/// <summary> While a move plays, the current camera keeps looking at its target. </summary>
	void LateUpdate()
	{
		if (GetActionIsOver() || Target == null || GameSystem.instance == null || GameSystem.instance.CurrentCamera == null)
		{
			return;
		}
		Transform cam = GameSystem.instance.CurrentCamera.transform;
		if (cam.position != Target.position)
		{
			cam.rotation = Quaternion.LookRotation(Target.position - cam.position);
		}
	}
}
