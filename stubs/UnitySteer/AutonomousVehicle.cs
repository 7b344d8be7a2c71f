// Stand-in for UnitySteer's AutonomousVehicle (outside library): a steered vehicle that Stop() brings to rest.
using UnityEngine;

namespace UnitySteer.Behaviors
{
	public class AutonomousVehicle : MonoBehaviour
	{
		public float Speed;
		public bool CanMove = true;

		public void Stop()
		{
			CanMove = false;
			Speed = 0f;
		}
	}
}
