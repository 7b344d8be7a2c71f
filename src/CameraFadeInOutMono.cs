/*
 * On start, adds an iTween camera-fade overlay on layer 26 and runs a ping-pong fade whose start,
 * update and complete callbacks are sent to this object. It then swaps the overlay texture and
 * raises its draw depth. The callbacks only log their parameters, except AnimationEnd, which also
 * removes the overlay.
 */
using UnityEngine;
using System.Collections;

public class CameraFadeInOutMono : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Texture2D fadeToTexture = iTween.CameraTexture(Color.black);

        GameObject cameraFasdeObj = iTween.CameraFadeAdd();
        cameraFasdeObj.layer = 26;

        Hashtable ht = new Hashtable();

        ht.Add("amount", 100);
        ht.Add("time", 0.2f);
        ht.Add("delay", 0.1f);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("loopType", iTween.LoopType.pingPong);
        // The onstart, onupdate and oncomplete names must match the methods below, and each params
        // value must fit that method's parameter type (float, bool, string).
        ht.Add("onstart", "AnimationStart");
        ht.Add("onstartparams", 5f);
        ht.Add("onstarttarget", gameObject);
        ht.Add("oncomplete", "AnimationEnd");
        ht.Add("oncompleteparams", "end");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("onupdate", "AnimationUpdate");
        ht.Add("onupdatetarget", gameObject);
        ht.Add("onupdateparams", true);

        iTween.CameraFadeTo(ht);

        Texture2D fadeTexture = iTween.CameraTexture(new Color(255, 255, 255));
        iTween.CameraFadeSwap(fadeTexture);
        iTween.CameraFadeDepth(999);
    }

    void AnimationStart(float f)
    {
        Debug.Log("start :" + f);
    }

    void AnimationEnd(string f)
    {
        Debug.Log("end : " + f);
        // Removing the overlay here is what ends the fade effect once the complete callback fires.
        iTween.CameraFadeDestroy();

    }

    void AnimationUpdate(bool f)
    {
        Debug.Log("update :" + f);
    }

}
