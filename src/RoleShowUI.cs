/*
 * Shows the role selected in the store (StoreUI._instance.selectRole) as a character model holding
 * the player's equipped weapons, with the matching name and description from RoleData.roleList.
 * OnEnable builds the model and OnDisable destroys the two weapon instances. Update keeps the lens
 * object hidden whenever the top bar's TS object is active.
 */
using UnityEngine;

public class RoleShowUI : MonoBehaviour {
	public static RoleShowUI _instance;

	private GameObject boy;
	private GameObject girl;

	private GameObject go1;
	private GameObject go2;

	private Transform boyTJ;
	private Transform boyJJ;
	private Transform girlTJ;
	private Transform girlJJ;

	public GameObject lens;

	private UILabel name;
	private UILabel des;

	void Awake()
	{
		_instance = this;

		boy = transform.Find("PlayerShow/Role/boy").gameObject;
		girl = transform.Find("PlayerShow/Role/girl").gameObject;
		
		boyTJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
		boyJJ = transform.Find("PlayerShow/Role/boy/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();
		
		girlTJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>();
		girlJJ = transform.Find("PlayerShow/Role/girl/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>();

		name = transform.Find ("Details/Name").GetComponent<UILabel> ();
		des = transform.Find ("Details/Introduce").GetComponent<UILabel> ();
	}

	void OnEnable()
	{
		// StoreUI._instance must already exist when this panel is enabled, since both the model
		// choice and the text lookup read its selectRole.
		OnRoleWeaponShowManger ();

		foreach (RoleInfo roleInfo in RoleData.roleList) {
						if (roleInfo.ID == StoreUI._instance.selectRole) {
							name.text = roleInfo.Name;
							des.text = roleInfo.Des;
						}
				}
	}

	public void OnRoleWeaponShowManger()
	{
		// Role 1 shows the boy model; any other ID shows the girl.
		if (StoreUI._instance.selectRole == 1) {
			boy.SetActive (true);
			girl.SetActive (false);
			
			boy.transform.localPosition = Vector3.zero;
			boy.transform.localRotation = Quaternion.identity;
			
			RoleWeaponShow (boyTJ, boyJJ);
		} else {
			
			boy.SetActive (false);
			girl.SetActive (true);
			
			girl.transform.localPosition = Vector3.zero;
			girl.transform.localRotation = Quaternion.identity;
			
			RoleWeaponShow (girlTJ, girlJJ);
		}
	}
	
	void OnDisable()
	{
		Destroy (go1);
		Destroy (go2);
	}

	void Update()
	{
		// Checked every frame, so the lens follows the top bar's TS object without either side
		// calling the other.
		if (TopBar._instance.TS.activeSelf) {
			lens.SetActive(false);
				
				}else{
				
				lens.SetActive(true);
						}
	}

	private void RoleWeaponShow(Transform t1, Transform t2)
	{
		go1 = Instantiate (Resources.Load  ("Weapon/" + SaveLoad.useWeapon1)) as GameObject;
		go2 = Instantiate (Resources.Load  ("Weapon/" + SaveLoad.useWeapon2)) as GameObject;

		
		// Clears whatever is already attached to both points before the new weapons are parented;
		// in this order the new instances stay out of the loops, since they are not yet children.
		foreach (Transform child in t1.transform) {
			
			Destroy(child.gameObject);
			
		}
		
		foreach (Transform child in t2.transform) {
			
			Destroy(child.gameObject);
			
		}
		
		
		
		// The first weapon goes to t1 when its type is 1; otherwise the two swap attach points.
		if (WeaponData._intance.GetWeaponType (SaveLoad.useWeapon1)== 1) {
			go1.transform.parent = t1;
			go2.transform.parent = t2;
			
		} else {
			go1.transform.parent = t2;
			go2.transform.parent = t1;
		}
		
		go1.transform.localPosition = Vector3.zero;
		go1.transform.localRotation = Quaternion.identity;
		
		go1.transform.localScale = new Vector3(1,1,1);
		
		// Layer 11 applies to all parts, or layer 31 when the clone comes from the prefab named 7
		// or 15.
		foreach (Transform trans in go1.GetComponentsInChildren<Transform>()) {
			trans.gameObject.layer = 11;
			if(go1.name == "7(Clone)" || go1.name == "15(Clone)"){
				trans.gameObject.layer = 31;
			}
		}
		
		
		go2.transform.localPosition = Vector3.zero;
		go2.transform.localRotation = Quaternion.identity;
		
		go2.transform.localScale = new Vector3(1,1,1);
		
		foreach (Transform trans in go2.GetComponentsInChildren<Transform>()) {
			trans.gameObject.layer = 11;
			if(go2.name == "7(Clone)" || go2.name == "15(Clone)"){
				trans.gameObject.layer = 31;
			}
		}
		
		
		
		
	}

}
