using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// The game's glue over EasyTouch: while IsEnable, swipes and pinches go to the battle camera task
/// (PlayerCamera.instance). It lives on an object of the battle scene; the first use of IsEnable
/// (MainUI sets it on every battle start) makes that object when the scene has none.
/// </summary>
public class EasyTouchManager : MonoBehaviour
{
	static EasyTouchManager instance;
	static bool isEnable = true;

	/// <summary> The master switch for touch input (off while a popup or cut-scene runs). </summary>
	public static bool IsEnable
	{
		get { return isEnable; }
		set
		{
			isEnable = value;
			if (instance == null)
				instance = new GameObject("EasyTouchManager").AddComponent<EasyTouchManager>();
		}
	}

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_Pinch += On_Pinch;
	}

	void OnDisable()
	{
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_Pinch -= On_Pinch;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	static PlayerCamera Target
	{
		get { return isEnable ? PlayerCamera.instance : null; }
	}

	void On_SwipeStart(Gesture gesture)
	{
		if (Target != null)
			Target.On_SwipeStart(gesture);
	}

	void On_Swipe(Gesture gesture)
	{
		if (Target != null)
			Target.On_Swipe(gesture);
	}

	/// <summary> Always passed on, so a drag begun before the switch went off still ends. </summary>
	void On_SwipeEnd(Gesture gesture)
	{
		if (PlayerCamera.instance != null)
			PlayerCamera.instance.On_SwipeEnd(gesture);
	}

	void On_Pinch(Gesture gesture)
	{
		if (Target != null)
			Target.On_Pinch(gesture);
	}
}
