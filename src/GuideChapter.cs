/*
 * Sets the chapter-map guide markers from SaveLoad.guide each time the object is enabled. Above 19
 * it hides itself. Below 8 it highlights GK2 and gives GK3 the btn_gk_boss2 sprite. From 9 to 19
 * it hides GK2's marker, shows its star, highlights GK3 and switches GK3 to btn_gk_boss1.
 */
using UnityEngine;

public class GuideChapter : MonoBehaviour
{
    void OnEnable()
    {
        if (SaveLoad.guide > 19)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            // At a guide value of exactly 8 neither block runs, so the children keep their
            // previous state.
            if (SaveLoad.guide < 8)
            {
                transform.Find("GK2/tx").gameObject.SetActive(true);
                transform.Find("GK2/star").gameObject.SetActive(false);
                transform.Find("GK3/tx").gameObject.SetActive(false);
                transform.Find("GK3").GetComponent<UISprite>().spriteName = "btn_gk_boss2";
                // The UIButton's normalSprite is set together with the UISprite, so the button
                // keeps showing the same image after hover or press.
                transform.Find("GK3").GetComponent<UIButton>().normalSprite = "btn_gk_boss2";
            }
            if(SaveLoad.guide > 8)
            {
                transform.Find("GK2/tx").gameObject.SetActive(false);
                transform.Find("GK2/star").gameObject.SetActive(true);
                transform.Find("GK3/tx").gameObject.SetActive(true);
                transform.Find("GK3").GetComponent<UISprite>().spriteName = "btn_gk_boss1";
                transform.Find("GK3").GetComponent<UIButton>().normalSprite = "btn_gk_boss1";
            }
        }
    }
}
