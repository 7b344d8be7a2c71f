using UnityEngine;

public class SoundUI : MonoBehaviour {
    /// <summary>
    /// Whichever instance wakes last becomes _instance.
    /// </summary>
    public static SoundUI _instance;
    public AudioClip[] btnAudio;
	// Use this for initialization
	void Awake () {
        _instance = this;
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	
	}
}
