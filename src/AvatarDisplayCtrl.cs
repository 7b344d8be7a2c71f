using UnityEngine;

/// <summary>
/// Both methods are empty, so attaching this has no effect.
/// </summary>
public class AvatarDisplayCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
