using UnityEngine;

public class VersionMark : MonoBehaviour
{
    public static bool IS_SNIPER;
    public static VersionMark instance;
    public bool isSniper;
	/// <summary>
	/// Copies the inspector flag into a static in Awake so other scripts can read it in their
	/// Start.
	/// </summary>
	void Awake () {
        instance = this;
        IS_SNIPER = isSniper;
	}
	
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
