using UnityEngine;

/// <summary>
/// Empty behaviour.
/// </summary>
public class GKShardManger : MonoBehaviour {

	void Start () 
    {
	
	}

	void Update () 
    {
        
	}
}
