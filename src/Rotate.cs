/*
 * Spins the object about its Z axis by num degrees every frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	private float angleZ;
	public float num;
	

	void Start () {
		
	}
	
	void Update () {
		angleZ += num;
		transform.rotation = Quaternion.AngleAxis(angleZ, Vector3.forward);
	}
}
