/*
 * Gives other code calls to start and stop the vehicle's ejection particle effect.
 */
using UnityEngine;

/// <summary>
/// 车辆特效控制.
/// </summary>
public class Car_Effect_Control : MonoBehaviour
{
	//载具的弹射特效
	public GameObject P_01;
	public GameObject P_02;
	public GameObject P_03;
	public GameObject P_04;

    void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	/// <summary>
	/// 播放粒子系统.
	/// </summary>
	public void PlayThePS(){
		// Calls Play on the ParticleSystem of P_01 and looks the component up on each call;
		// StopThePS mirrors this with Stop.
		P_01.GetComponent<ParticleSystem> ().Play ();
		P_01.GetComponent<ParticleSystem> ().Play ();
		P_01.GetComponent<ParticleSystem> ().Play ();
		P_01.GetComponent<ParticleSystem> ().Play ();
	}
	public void StopThePS(){
		P_01.GetComponent<ParticleSystem> ().Stop ();
		P_01.GetComponent<ParticleSystem> ().Stop ();
		P_01.GetComponent<ParticleSystem> ().Stop ();
		P_01.GetComponent<ParticleSystem> ().Stop ();
	}
}
