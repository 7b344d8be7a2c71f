/*
 * Shows a gift-pack icon whose pack depends on the game mode instead of a random roll. Each time
 * it is enabled it picks the pack (boss mode gives 198, PK gives 328, anything else gives 60),
 * sets the matching texture, and hides itself if that pack's weapon already has 90 or more
 * progress. Tapping loads Gift/ plus num as a child of SMSsuccess.
 */
using UnityEngine;
using System;

public class TubiaoManger2 : MonoBehaviour
{
    public string num;//num=="60"表示首充 num=="198"表示至尊 num=="328"表示超神
    UITexture tubiao;
    UIButton tubiaoButton;


    void Awake()
    {
        tubiao = transform.Find("TuBiao").GetComponent<UITexture>();
        tubiaoButton = transform.Find("TuBiao").GetComponent<UIButton>();
        tubiaoButton.onClick.Add(new EventDelegate(this, "OnTuBiaoClick"));
    }

    void OnEnable()
    {
        // isBoss is checked before isPK, so with both set the 198 pack wins; this also overwrites
        // any num set in the inspector.
        if (SaveLoad.isBoss)
        {
            num = "198";
        }
        else if (SaveLoad.isPK)
        {
            num = "328";
        }
        else
        {
            num = "60";
        }

        if (num == "198")
        {
            tubiao.mainTexture = (Texture2D)Resources.Load("Gift/zhizuntubiao");
            tubiaoButton.normalSprite = "zhizuntubiao";
            if (SaveLoad.weaponStar[7] * 10 + SaveLoad.weaponDebris[7] >= 90)
            {
                // Deactivating here runs OnDisable at once, which passes OnToTurn to TimerUtil.In.
                OnClose();
            }
        }
        else if (num == "60")
        {
            tubiao.mainTexture = (Texture2D)Resources.Load("Gift/shouchongtubiao");
            tubiaoButton.normalSprite = "shouchongtubiao";
            if (SaveLoad.weaponStar[16] * 10 + SaveLoad.weaponDebris[16] >= 90)
            {
                OnClose();
            }
        }
        else
        {
            tubiao.mainTexture = (Texture2D)Resources.Load("Gift/chaoshentubiao");
            tubiaoButton.normalSprite = "chaoshentubiao";
            if (SaveLoad.weaponStar[15] * 10 + SaveLoad.weaponDebris[15] >= 90)
            {
                OnClose();
            }
        }
    }
    void OnDisable()
    {
        // Random.Range with int arguments excludes the maximum, so the first argument here is
        // always 0; OnToTurn reactivates the object, which runs OnEnable again.
        TimerUtil.In(UnityEngine.Random.Range(0, 1), OnToTurn);
    }
    void OnToTurn()
    {
        gameObject.SetActive(true);
    }
    void OnTuBiaoClick()
    {
        NGUITools.AddChild(SMSsuccess._instance.gameObject, Resources.Load("Gift/" + num) as GameObject).transform.localPosition += new Vector3(0f, 0f, -600f);
    }


    void Update()
    {

    }

    void OnClose()
    {
        gameObject.SetActive(false);
    }
}
