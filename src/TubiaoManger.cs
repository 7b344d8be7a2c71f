/*
 * Shows one of three gift-pack icons, picked at random, and opens the matching pack prefab when
 * tapped. OnRand, run from Awake and also public, rolls randtu from 0 to 2. It hides the icon when
 * all three linked weapons have 90 or more progress, and otherwise rerolls until it lands on a
 * pack whose weapon is still below 90. OnTuBiaoClick reads the same static randtu, so the icon and
 * the opened prefab stay in step.
 */
using UnityEngine;
using System;

public class TubiaoManger : MonoBehaviour
{

    public static TubiaoManger _Instance;
    UITexture tubiao;
    UIButton tubiaoButton;
    /// <summary>
    /// Static, so the last roll from any instance decides which prefab a click opens.
    /// </summary>
    public static int randtu;
    void Awake()
    {
        _Instance = this;

        tubiao = transform.Find("TuBiao").GetComponent<UITexture>();
        tubiaoButton = transform.Find("TuBiao").GetComponent<UIButton>();
        tubiaoButton.onClick.Add(new EventDelegate(this, "OnTuBiaoClick"));
        OnRand();
    }

    public void OnRand()
    {

        // Unity's int Range excludes the upper bound, giving 0, 1 or 2.
        randtu = UnityEngine.Random.Range(0, 3);
        // With all three weapons at 90 no pack is left to offer: the icon hides instead of re-rolling.
        if (SaveLoad.weaponStar[16] * 10 + SaveLoad.weaponDebris[16] >= 90 && SaveLoad.weaponStar[7] * 10 + SaveLoad.weaponDebris[7] >= 90 && SaveLoad.weaponStar[15] * 10 + SaveLoad.weaponDebris[15] >= 90)
        {
            OnClose();
            return;
        }
        gameObject.SetActive(true);
        // Each case sets the texture first and may then reroll; the recursive call overwrites
        // randtu, the texture and the sprite, and the guard above leaves at least one case that
        // stops the recursion.
        switch (randtu)
        {
            case 0:
                tubiao.mainTexture = (Texture2D)Resources.Load("Gift/shouchongtubiao");
                tubiaoButton.normalSprite = "shouchongtubiao";
                // Progress is star*10 + debris, and 90 or more (e.g. star 9, debris 0) rerolls.
                if (SaveLoad.weaponStar[16] * 10 + SaveLoad.weaponDebris[16] >= 90)
                {
                    OnRand();
                }
                break;
            case 1:
                tubiao.mainTexture = (Texture2D)Resources.Load("Gift/zhizuntubiao");
                tubiaoButton.normalSprite = "zhizuntubiao";
                if (SaveLoad.weaponStar[7] * 10 + SaveLoad.weaponDebris[7] >= 90)
                {
                    OnRand();
                }
                break;
            case 2:
                tubiao.mainTexture = (Texture2D)Resources.Load("Gift/chaoshentubiao");
                tubiaoButton.normalSprite = "chaoshentubiao";
                if (SaveLoad.weaponStar[15] * 10 + SaveLoad.weaponDebris[15] >= 90)
                {
                    OnRand();
                }
                break;
        }
    }
    void OnTuBiaoClick()
    {
        // Adds the pack prefab (Gift/60, 198 or 328 for randtu 0, 1 or 2) as a child of SMSsuccess
        // and shifts it by -600 on local z.
        switch (randtu)
        {
            case 0:
                NGUITools.AddChild(SMSsuccess._instance.gameObject, Resources.Load("Gift/60") as GameObject).transform.localPosition += new Vector3(0f, 0f, -600f);
                break;
            case 1:
                NGUITools.AddChild(SMSsuccess._instance.gameObject, Resources.Load("Gift/198") as GameObject).transform.localPosition += new Vector3(0f, 0f, -600f);
                break;
            case 2:
                NGUITools.AddChild(SMSsuccess._instance.gameObject, Resources.Load("Gift/328") as GameObject).transform.localPosition += new Vector3(0f, 0f, -600f);
                break;
        }
    }
    void OnClose()
    {
        gameObject.SetActive(false);
    }
}
