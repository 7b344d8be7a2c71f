/*
 * Fills one tile of the seven-day reward panel. Show sets the day caption, detail text and icon,
 * and toggles the black and Sprite children with isSignIn. SaveLoad.sex changes day 3's detail
 * text and the icon chosen for the 角色 type.
 */
using UnityEngine;
using LoaderLib;

public class SignInSevenDay : MonoBehaviour {
    private UILabel day;
    private UILabel details;
    private UISprite goods;
    private GameObject sprite;
    private GameObject black;
	// Use this for initialization
	void Awake () {
        day = transform.Find("day").GetComponent<UILabel>();
        details = transform.Find("details").GetComponent<UILabel>();
        goods = transform.Find("goods").GetComponent<UISprite>();
        black = transform.Find("black").gameObject;
        sprite = transform.Find("Sprite").gameObject;
	}
    /// <summary>
    /// An id outside 1..7 leaves the day caption as it was. Day 3 replaces _details only when sex
    /// is 1 or 2. 金币 maps to the 金币1 sprite. 角色 maps to role2 for sex 1 or role1 for sex 2; any
    /// other sex keeps the previous sprite. Any other type is used directly as the sprite name.
    /// </summary>
    public void Show(int id, string type, string _details, bool isSignIn)
    {
        details.text = _details;
        switch (id)
        {
            case 1:
                day.text = "第一天";
                break;
            case 2:
                day.text = "第二天";
                break;
            case 3:
                day.text = "第三天";
                if (SaveLoad.sex == 1)
                {
                    details.text = "烈焰玫瑰";
                }
                else if (SaveLoad.sex == 2)
                {
                    details.text = "铁血雄鹰";
                }
                break;
            case 4:
                day.text = "第四天";
                break;
            case 5:
                day.text = "第五天";
                break;
            case 6:
                day.text = "第六天";
                break;
            case 7:
                day.text = "第七天";
                break;
        }
        if (type == "金币")
        {
            goods.spriteName = "金币1";
        }
        else if (type == "角色")
        {
            if (SaveLoad.sex == 1)
            {
                goods.spriteName = "role2";
            }
            else if (SaveLoad.sex == 2)
            {
                goods.spriteName = "role1";
            }
        }
        else {
            goods.spriteName = type;
        }
        black.SetActive(isSignIn);
        sprite.SetActive(isSignIn);
    }
}
