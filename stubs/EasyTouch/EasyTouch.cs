// Stand-in for EasyTouch 3.x (outside library): the Gesture type and the swipe/pinch events the game subscribes to;
// the host raises the swipe events for a typed swipe (there is no touch screen).
using UnityEngine;

public class Gesture
{
	public int fingerIndex;
	public Vector2 position;
	public Vector2 deltaPosition;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);
	public delegate void PinchHandler(Gesture gesture);

	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;
	public static event PinchHandler On_Pinch;

	public enum SwipePhase { Start, Move, End }

	// Not EasyTouch: the host's finger on the screen (EasyTouch reads the device's touches itself).
	public static void Raise(SwipePhase phase, Gesture gesture)
	{
		if (phase == SwipePhase.Start && On_SwipeStart != null) On_SwipeStart(gesture);
		if (phase == SwipePhase.Move && On_Swipe != null) On_Swipe(gesture);
		if (phase == SwipePhase.End && On_SwipeEnd != null) On_SwipeEnd(gesture);
	}

	// Not EasyTouch: no handlers, as at process start (EngineHost.Reset).
	internal static void ResetStatics() { On_SwipeStart = null; On_Swipe = null; On_SwipeEnd = null; On_Pinch = null; }
}
