using UnityEngine;
using UnitySteer.Behaviors;

/// <summary>
/// This script is attached to a UnitySteer game object
/// 
/// Here we handle the control or the behavior of the vehicle
/// </summary>
public class UnitySteerCtrl : MonoBehaviour {

	public AutonomousVehicle vehicle;

	void Awake() {
		// Replaces any inspector-assigned vehicle with this object's own; null leaves Stop doing
		// nothing.
		vehicle = GetComponent<AutonomousVehicle>();
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void Stop() {

		if (vehicle) {
			vehicle.Stop();
		}

	}

}
