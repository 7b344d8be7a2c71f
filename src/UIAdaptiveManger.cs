/*
 * Sets the NGUI UIRoot fit once at Start from the aspect ratio: below 1.5 (4:3 is 1.33) it fits
 * both width and height; wider screens such as 16:9 (1.78) fit neither.
 */
using UnityEngine;

//分辨率适配
public class UIAdaptiveManger : MonoBehaviour {
    UIRoot ui;
	void Start () {
        ui = gameObject.GetComponent<UIRoot>();
        Debug.Log(float.Parse(Screen.width.ToString()) / float.Parse(Screen.height.ToString()));
        if ((float.Parse(Screen.width.ToString()) / float.Parse(Screen.height.ToString())) < 1.5f)
        {
            ui.fitHeight = true;
            ui.fitWidth = true;
        }
        else
        {
            ui.fitHeight = false;
            ui.fitWidth = false;
        }
	}
	
	void Update () {
	
	}
}
