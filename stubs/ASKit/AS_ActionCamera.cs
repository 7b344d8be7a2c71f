// Stand-in for the AS_ sniper kit's AS_ActionCamera (outside library): tells whether the bullet-time camera is in action.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
	public bool InAction;
}
