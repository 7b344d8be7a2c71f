/*
 * Drives a ragdoll's rigidbodies and restores its pose. Awake records the local pose of every
 * child transform, inactive ones included, and OnDisable puts them back. ForceTargetByName queues
 * a velocity of Power times Dir for one named part. The next LateUpdate applies it once as an
 * impulse to rigidbodies whose object name matches and zeroes the rest. After a repeating request,
 * FixedUpdate keeps setting the other bodies to fall at 1 unit per second while the action camera
 * is in action, time is paused or ForceVelocityZero is set.
 */
using UnityEngine;


public class RagDollController : MonoBehaviour {
	
	[HideInInspector]
	public Transform[] ragdollJoints;
	
	
	[HideInInspector]
	public Vector3[] OriginalRBPos;
	[HideInInspector]
	public Quaternion[] OriginalRBRot;
	
	
	
	void Awake () {
		this.ragdollJoints = this.gameObject.GetComponentsInChildren<Transform>( true );
		
		this.OriginalRBPos = new Vector3[ragdollJoints.Length];
		this.OriginalRBRot = new Quaternion[ragdollJoints.Length];
		
		Transform trans = null;
		for (int i = 0, iMax = this.ragdollJoints.Length; i < iMax; i++) {
			trans = this.ragdollJoints[i];
			
			// The root keeps default entries here and is skipped again in Reset, so indexes stay
			// matched to ragdollJoints.
			if (trans.gameObject == this.gameObject) {
				continue;
			}
			
			this.OriginalRBPos[i] = trans.localPosition;
			this.OriginalRBRot[i] = trans.localRotation;
		}
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	//设定是否一直推击
	bool IsForceEveryTime = false;
	
	Vector3 velocity;
	


	void FixedUpdate() {
		if (IsForceEveryTime){
			if (GameSystem.instance.actionCam.InAction || TimeUtil.Paused ||ForceVelocityZero) {
				UpdateRagDollVelocity();
			}
		}
	}
	
	
	void LateUpdate() {
		if (this.NeedForce) {
			
			
			Rigidbody comp=null;
			for (int i = 0; i < this.ragdollJoints.Length; i++) {
				comp = this.ragdollJoints[i].GetComponent<Rigidbody>();
				if(comp) {
					
				if(comp.name == PartName){
						
					comp.AddForce(this.velocity, ForceMode.Impulse);
					}else{
			comp.velocity = Vector3.zero;
					
					}
				
				}
			}

			NeedForce = false;
			
		}
		
		
	}
	
	public bool ForceVelocityZero = false;

	void Update () {
		
		
		
	}
	
	
    void Reset()
    {
		Transform trans = null;
		for (int i = 0, iMax = this.ragdollJoints.Length; i < iMax; i++) {
			trans = this.ragdollJoints[i];
			
			if (trans.gameObject == this.gameObject) {
				continue;
			}
			
			trans.localPosition = this.OriginalRBPos[i];
			trans.localRotation = this.OriginalRBRot[i];
			
		}
    }
	
	void OnEnable() {
		
	}
	
	void OnDisable() {
		
		Reset();
	}
	
	
	string PartName ;
	
public void ForceTargetByName(string PartName, float Power,Vector3 Dir, bool IsRepeat = true) {
		
		this.PartName = PartName;
		this.velocity = Power * Dir;
		
		if (IsRepeat) {
			// Passing false leaves an earlier true in place; nothing here clears it.
			this.IsForceEveryTime = IsRepeat;
		}
		
		this.NeedForce = true;
	}
	
	
	bool NeedForce = false;
	
	float StartTime;
	
	bool IsReset = false;
	
	void UpdateRagDollVelocity() {
		Rigidbody comp;
		for (int i = 0; i < this.ragdollJoints.Length; i++) {
			comp = this.ragdollJoints[i].GetComponent<Rigidbody>();
			if(comp) {
				
				if(comp.name != PartName){
					
					comp.velocity = new Vector3(0, -1f, 0);
					
				}
				
			}
		}
		
		
	}
}
