using UnityEngine;

/// <summary>
/// Always faces the main camera.
/// </summary>
public class LookTarget : MonoBehaviour {
    public static LookTarget _instance;
	void Awake () 
    {
     _instance = this;   
	}
	void Update () 
    {
        gameObject.transform.LookAt(Camera.main.gameObject.transform);
	}
}
