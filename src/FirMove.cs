/*
 * Pages this object horizontally in steps of 488 local units by mouse swipe, animating with iTween
 * and sending each step to the great-grandparent as "OnJS". The left and right flags ignore input
 * until iTween's oncomplete calls OnClose, so moves never overlap. Each move uses the static step
 * YDS and then resets it to 1, so a larger step set elsewhere applies once.
 */
using UnityEngine;

public class FirMove : MonoBehaviour
{
    float juli;
    UnityEngine.Vector3 Startpos;
    UnityEngine.Vector3 Endpos;
    bool left = false;
    bool right = false;
    private Vector3 nowPos;
    public static FirMove _instance;
    /// <summary>
    /// Page counter: the target x is 488 * NowXS, so Left makes it more negative and Right brings
    /// it back toward 0.
    /// </summary>
    public static int NowXS = 0;
    public static int YDS = 1;
    /// <summary>
    /// Move speed: each tween lasts 1/SDZ seconds, about 0.33 s at the default of 3.
    /// </summary>
    public static float SDZ = 3;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (left || right)
            {
                return;
            }
            Startpos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (left || right)
            {
                return;
            }
            Endpos = Input.mousePosition;
            juli = Endpos.x - Startpos.x;
        }
        // Press y must be between 170/480 and 430/480 of the screen height; x must be below
        // 450/800 of the width for rightward swipes and 500/800 for leftward ones.
        if (juli > 100f && Endpos.x != 0 && Startpos.x < Screen.width / 800f * 450 && Startpos.y < (Screen.height) / 480f * 430 && Startpos.y > (Screen.height) / 480f * 170)
        {
            if (left || right)
            {
                return;
            }
            Right();
        }
        else if (juli < -100f && Endpos.x != 0 && Startpos.x < Screen.width / 800f * 500 && Startpos.y < (Screen.height) / 480f * 430 && Startpos.y > (Screen.height) / 480f * 170)
        {
            if (left || right)
            {
                return;
            }
            Left();
        }
        juli = 0;
    }

    public void Left()
    {
        if (!left && !right)
        {
            // No move happens while the local x is exactly -488.
            if (gameObject.transform.localPosition.x != -488)
            {

                NowXS -= YDS;
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f/SDZ, "easeType", iTween.EaseType.easeOutCirc, "islocal", true, "position", new UnityEngine.Vector3(488 * NowXS, 0, 0), "oncomplete", "OnClose"));
                // OnJS receives +YDS for a leftward move and -YDS for a rightward one.
                gameObject.transform.parent.parent.parent.SendMessage("OnJS", YDS);
                left = true;
                YDS = 1;
            }


        }


    }
    /// <summary>
    /// Named as iTween's oncomplete callback, so input is accepted again only after the tween ends.
    /// </summary>
    void OnClose()
    {
        left = false;
        right = false;
    }
    public void Right()
    {
        if (!left && !right)
        {
            // No move happens while already at x 0.
            if (gameObject.transform.localPosition.x != 0)
            {
                NowXS += YDS;
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f/SDZ, "easeType", iTween.EaseType.easeOutCirc, "islocal", true, "position", new UnityEngine.Vector3(488 * NowXS, 0, 0), "oncomplete", "OnClose"));
                gameObject.transform.parent.parent.parent.SendMessage("OnJS", -YDS);
                right = true;
                YDS = 1;
            }
        }

    }
}
