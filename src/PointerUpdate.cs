using UnityEngine;

/// <summary>
/// Cycles sprites tx0-tx24, advancing one frame every third Update, so the speed depends on frame
/// rate.
/// </summary>
public class PointerUpdate : MonoBehaviour {
    int i = 0;
    int j = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        i++;
       if(i>2)
        {
            j++;
            if (j >24)
            {
                j=0;
            }
            i = 0;
        }


        gameObject.GetComponent<UISprite>().spriteName = "tx"+j;
	}
}
