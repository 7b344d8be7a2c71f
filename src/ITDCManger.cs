using UnityEngine;

public class ITDCManger : MonoBehaviour {
    public static ITDCManger _instance;
    public Transform maincam;
    public Transform maincam2;
    [HideInInspector]
    public Transform Target;
    private float times = 0f;
    [HideInInspector]
    public float seed = 0.2f;
    [HideInInspector]
    public float distan = 3;
    [HideInInspector]
    public int downtimd = 3;
	void Awake () 
    {
        _instance = this;       
	}
    void OnEnable()
    {
        times = 0;
        MainUI._instance.OnHide();
        UIControl.instance.OnPaused(true);
        if (maincam.gameObject.activeSelf)
        {
            gameObject.transform.position = maincam.position;
            
        }
        else if (maincam2.gameObject.activeSelf)
        {
            gameObject.transform.position = maincam2.position;
        }
    }
    void OnDisable()
    {
        if (MainUI._instance)
        {
            MainUI._instance.OnHide2();
        }
        UIControl.instance.OnPaused(false);
        MainUI._instance.OnEndText();
    }
	void Update () 
    {
        // If the guide audio stops early, the timer jumps to 3. With the default downtimd of 3, it
        // reaches 3.01 in the same frame and the view closes.
        if (!MainUI._instance.guideAudio.isPlaying && times < 2.5f)
        {
            times = 3;
        }
        // The timer grows by 0.01 per frame, not per second. With audio playing and downtimd 3,
        // the view lasts about 300 frames.
        times += 0.01f;
        if (times > downtimd)
        {
            gameObject.SetActive(false);
        }
        if(Target != null)
        {
            gameObject.transform.LookAt(Target);
            if (Vector3.Distance(gameObject.transform.position, Target.position) > distan)
            {
                // Speed is scaled for 60 fps; an unset (non-positive) targetFrameRate is treated as 60.
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Target.position, seed * (60f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60)));
            }
        }           
	}  
}
