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
		// Each of P_01 to P_04 must carry a ParticleSystem, because GetComponent returns null
		// otherwise and Play throws.
		P_01.GetComponent<ParticleSystem> ().Play ();
		P_02.GetComponent<ParticleSystem> ().Play ();
		P_03.GetComponent<ParticleSystem> ().Play ();
		P_04.GetComponent<ParticleSystem> ().Play ();
	}
	public void StopThePS(){
		// Default Stop only ends emission, so particles already alive finish their lifetime.
		P_01.GetComponent<ParticleSystem> ().Stop ();
		P_02.GetComponent<ParticleSystem> ().Stop ();
		P_03.GetComponent<ParticleSystem> ().Stop ();
		P_04.GetComponent<ParticleSystem> ().Stop ();
	}
}
