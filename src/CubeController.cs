/*
 * Hands out a place for an owner. A non-Multi cube is free only while Owner is null. A Multi cube
 * always reports free and, once owned, offers the child points gathered in Start. GetCube returns
 * the cube itself when it has no owner or no point is free; otherwise it returns the free point
 * nearest ownerObj, setting each scanned point's parentCtrl to this cube.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubeController : MonoBehaviour {

	public enum CUBE_TYPE { Default = 0, Cover = 1, Multi = 2 }

	public CUBE_TYPE cubeType = CUBE_TYPE.Default;
	[HideInInspector]
	public CubeController parentCtrl = null;

	private GameObject _owner = null;
	public GameObject Owner {
		get { return _owner; }
		set {
			_owner = value;
		}
	}

	public bool IsFree {
		get {
			if(cubeType == CUBE_TYPE.Multi) { return true; }
			return _owner == null;
		}
	}

	public GameObject GetCube(GameObject ownerObj = null) {
		if(_owner == null) { return gameObject; }
		if(cubeType == CUBE_TYPE.Multi && _list != null && _list.Count > 0) {
			GameObject ret = null;
			GameObject temp = null;
			CubeController tempCtrl = null;
			for(int i = 0; i < _list.Count; i++) {
				temp = _list[i].gameObject;
				if(temp != null) {
					tempCtrl = temp.GetComponent<CubeController>();
					tempCtrl.parentCtrl = this;
					if(tempCtrl.IsFree) {
						if(ret == null) {
							ret = temp;
						} else {
							// Reached only with two or more free points, so ownerObj must be
							// non-null then; each point also needs a CubeController.
							float a = Mathf.Abs(Vector3.Distance(temp.transform.position, ownerObj.transform.position));
							float b = Mathf.Abs(Vector3.Distance(ret.transform.position, ownerObj.transform.position));
							if(a < b) {
								ret = temp;
							}
						}
					}
				}
			}
			if(ret != null) { return ret; }
		}
		return gameObject;
	}

	System.Collections.Generic.List<Transform> _list = null;

	// Use this for initialization
	void Start () {
		if(cubeType == CUBE_TYPE.Multi) {
			_list = new List<Transform>();
			Util.StoreTransformsFromPath(this.transform, string.Empty, "IdleChildPoint", _list);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
