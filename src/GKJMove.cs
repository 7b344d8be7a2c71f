/*
 * Snaps a three-page horizontal panel to fixed pages after a drag. On mouse release Update
 * measures how far the panel moved since the last snap; Show then sets the panel to x 20, -116 or
 * -252, 136 apart, and resets Startpos to it.
 */
using UnityEngine;

public class GKJMove : MonoBehaviour
{
    public UIScrollView scroll;
    public UIPanel pan;

    private float juli;

    private Vector3 Startpos;
    private Vector3 Endpos;
    private int nowShow = 1;

    // Use this for initialization
    void Start()
    {
        Startpos = pan.gameObject.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {

            Endpos = pan.gameObject.transform.localPosition;
            // Example: dragging from x 20 to -60 gives juli -80, past -20 but not -150, so page 1
            // becomes 2.
            juli = Endpos.x - Startpos.x;
        }

        if (juli > 150)
        {
            nowShow = nowShow - 2;
            Show();
        }
        else if (juli > 20)
        {
            nowShow = nowShow - 1;
            Show();
        }

        if (juli < -150)
        {
            nowShow = nowShow + 2;
            Show();
        }
        else if (juli < -20)
        {
            nowShow = nowShow + 1;
            Show();
        }

        // Reset every frame so one release moves the page once.
        juli = 0;
    }

    void Show()
    {
        // nowShow is kept within 1 to 3, so a swipe past either end snaps to the end page.
        nowShow = Mathf.Clamp(nowShow, 1, 3);
        if (nowShow == 1)
        {
            pan.gameObject.transform.localPosition = new Vector3(20, -70, 0);
            Startpos = pan.gameObject.transform.localPosition;
        }
        else if (nowShow == 2)
        {
            pan.gameObject.transform.localPosition = new Vector3(-116, -70, 0);
            Startpos = pan.gameObject.transform.localPosition;
        }
        else if (nowShow == 3)
        {
            pan.gameObject.transform.localPosition = new Vector3(-252, -70, 0);
            Startpos = pan.gameObject.transform.localPosition;
        }
    }
}
