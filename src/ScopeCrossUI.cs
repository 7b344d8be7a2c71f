/*
 * Each frame shows one crosshair sprite: ScopeCross2 while SetColor was last given true, otherwise
 * ScopeCross1.
 */
using UnityEngine;

public class ScopeCrossUI : MonoBehaviour {
    public UISprite ScopeCross1;
    public UISprite ScopeCross2;

    private bool IsFocus = false;

    void Start()
    {

    }

    public void SetColor(bool isFocus)
    {
        IsFocus = isFocus;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    ScopeCross1.gameObject.SetActive(!IsFocus);
	    ScopeCross2.gameObject.SetActive(IsFocus);
	}
}
