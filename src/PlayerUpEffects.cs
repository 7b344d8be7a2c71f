/*
 * Plays a level-up effect for about three seconds. On enable it writes SaveLoad.LV and spins the
 * inner part to 90° over 1.5 s. It pops the LV group in after 0.2 s, then disables itself, and
 * OnDisable restores the starting state.
 */
using UnityEngine;

public class PlayerUpEffects : MonoBehaviour {

    public GameObject topbar;
    
    private GameObject nei;
    private GameObject up;
    private UILabel lv;
    private float time;

	// Use this for initialization
	void Awake () {
        nei = transform.Find("tx/nei").gameObject;
        up = transform.Find("LV").gameObject;
        lv = transform.Find("LV/LV/Label").GetComponent<UILabel>();
	}
    void OnEnable() {
        time = 0.0f;
        lv.text = SaveLoad.LV + "";
        iTween.RotateTo(nei,new Vector3(0,90,0),1.5f);
    }
    void OnDisable()
    {
        // Restores scale 2 so the next pop-in shrinks from it.
        up.transform.localScale = new Vector3(2, 2, 2);
        up.SetActive(false);
        nei.transform.localRotation = Quaternion.identity;
    }
	void Update () {
        time += Time.deltaTime;
        
        if (time > 0.2f && time < 0.3f)
        {
            up.SetActive(true);
            iTween.ScaleTo(up, new Vector3(1, 1, 1), 0.1f);
            // Jumping to 0.3 closes the window, so the pop-in runs once.
            time = 0.3f;
        }
        if (time >3)
        {
            gameObject.SetActive(false);
        }
	}
}
