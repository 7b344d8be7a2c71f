// Stand-in for UnitySteer's AutonomousVehicle (outside library): nothing is steered, so Stop() has nothing to stop.
using UnityEngine;

namespace UnitySteer.Behaviors
{
	public class AutonomousVehicle : MonoBehaviour
	{
		public void Stop()
		{
		}
	}
}
