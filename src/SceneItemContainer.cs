/*
 * Keeps one instance of DisplayGMPrefab, in edit mode as well as play, as a child at zero local
 * position, identity rotation and unit scale. A new prefab replaces the instance, and clearing the
 * field removes it; DestroyImmediate is used because Destroy cannot run in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class SceneItemContainer : MonoBehaviour {

	public GameObject DisplayGMPrefab;
	private GameObject _CurrentGM;
	private GameObject _OldGMrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (DisplayGMPrefab != null) {
			
			if (_OldGMrefab != DisplayGMPrefab ) {
				
				if (_CurrentGM != null) {
					GameObject.DestroyImmediate(_CurrentGM);
				}
				
				_CurrentGM = GameObject.Instantiate( DisplayGMPrefab ) as GameObject;
				
				_CurrentGM.transform.parent = gameObject.transform;
				_CurrentGM.transform.localPosition = Vector3.zero;
				_CurrentGM.transform.localRotation = Quaternion.identity;
				_CurrentGM.transform.localScale =new Vector3(1, 1, 1);
				
				_OldGMrefab = DisplayGMPrefab;
				
			}
			
			
		} else {
			if (_CurrentGM != null) {
				GameObject.DestroyImmediate(_CurrentGM);
				_CurrentGM = null;
				_OldGMrefab = null;
			}
		}
		
		
	}
}
