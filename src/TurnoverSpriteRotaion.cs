/*
 * Drives one flip card of TurnoverManger's panel. A click spins the card with iTween, and on
 * completion the card reports its stored reward to TurnoverManger._instance.OnToRewards.
 * OnRotateReward is the reveal the manager drives without a click. statusMang is 0 while face
 * down, 1 while spinning and 2 once revealed. Update uses the Y angle to layer the reward widgets
 * above or below the back sprite, so the face shows only when the card is turned. The static
 * RotateStare and IsMoney are shared by every card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TurnoverSpriteRotaion : MonoBehaviour
{
    UIButton rotateTurnover;
    [HideInInspector]
    public UISprite bg;
    [HideInInspector]
    public UISprite Rewards;
    UILabel rewardsLabel;
    UISprite rewardsBG;
    [HideInInspector]
    public int statusMang;
    /// <summary>
    /// True while any card spins, which blocks clicks on every card until onComplete clears it.
    /// </summary>
    public static bool RotateStare;
    int Number;
    string Namethis;
    /// <summary>
    /// Set by TurnoverManger; while true, each flip costs 5 diamonds.
    /// </summary>
    public static bool IsMoney = false;
    bool IsWeapon;
    static Dictionary<string, int> rn = null;
    void Awake()
    {
        rotateTurnover = GetComponent<UIButton>();
        rotateTurnover.onClick.Add(new EventDelegate(this, "OnRotateTurnover"));
        bg = transform.Find("BG").GetComponent<UISprite>();
        Rewards = transform.Find("Rewards").GetComponent<UISprite>();
        rewardsLabel = transform.transform.Find("Label").GetComponent<UILabel>();
        rewardsBG = transform.transform.Find("RwardsBG").GetComponent<UISprite>();
    }
    void Start()
    {

    }
    void Update()
    {
        // At 180° the card counts as front-facing: with bg depth 10, rewardsBG becomes 12 and
        // Rewards and the label 14. Revealed cards are never pushed back behind bg.
        if (transform.eulerAngles.y >= 90 && transform.eulerAngles.y <= 270)
        {
            OnPositive();
        }
        else
        {
            if (statusMang != 2)
            {
                OnReversetive();
            }
        }

    }

    public void OnRotateReward()
    {
        // Turns the card to 180° in 0.2 s; onCompleteAll then starts the manager's countdown.
        // statusMang is set to 2 straight away, so the card can't be clicked and never reports
        // through OnToRewards.
        iTween.RotateTo(gameObject, new Vector3(0, 180, 0), 0.2f);
        Hashtable ms = new Hashtable();
        ms.Add("time", 0.2f);
        ms.Add("Rotation", new Vector3(0, 180, 0));
        ms.Add("oncomplete", "onCompleteAll");
        ms.Add("oncompletetarget", this.gameObject);
        iTween.RotateTo(gameObject, ms);
        statusMang = 2;
    }
    void onCompleteAll()
    {
        TurnoverManger._instance.TimeDownStart();
    }
    public void OnRewardType(string _Name, int _Number)//牌上面的文件
    {
        // Default size, plus a 180° Y turn so the sprite faces the viewer when the card itself is
        // at 180°; the branches below override these.
        Rewards.width = 102;
        Rewards.height = 98;
        Rewards.transform.localRotation = Quaternion.Euler(0, 180, 0);
        Rewards.spriteName = _Name;
        if (_Name != null)
        {
            if (rn == null)
            {
                rn = new Dictionary<string, int>(5) { { "金币", 0 }, { "战术头盔", 1 }, { "战术手套", 2 }, { "战术护甲", 3 }, { "战术战靴", 4 } };
            }
            if (rn.TryGetValue(_Name, out var value))
            {
                switch (value)
                {
                    case 0:
                        Rewards.spriteName = "金币1";
                        Rewards.width = 69;
                        Rewards.height = 66;
                        break;
                    case 1:
                        Rewards.spriteName = "img_zb1";
                        break;
                    case 2:
                        Rewards.spriteName = "img_zb2";
                        break;
                    case 3:
                        Rewards.spriteName = "img_zb3";
                        break;
                    case 4:
                        Rewards.spriteName = "img_zb4";
                        break;
                }
            }
        }
        rewardsLabel.text = _Name + "X" + _Number;
        Number = _Number;
        Namethis = _Name;
        // A name found in SaveLoad.weaponName is stored as its 1-based index string. Amounts of 10
        // or more are shown and stored as 1; the return skips the rest of the search.
        for (int i = 0; i < SaveLoad.weaponName.Length; i++)
        {
            if (_Name == SaveLoad.weaponName[i])
            {
                rewardsLabel.text = _Name + "组件X" + _Number;
                Namethis = (i + 1).ToString();
                Rewards.spriteName = (i + 1).ToString();
                if (_Number >= 10)
                {
                    rewardsLabel.text = _Name + "X1";
                    Number = 1;
                }
                Rewards.transform.localRotation = Quaternion.Euler(0, 180, -45);
                Rewards.width = 132;
                Rewards.height = 50;
                return;
            }
        }
    }

    void OnRotateTurnover()
    {
        if (statusMang == 0)
        {
            if (!RotateStare)
            {
                if (IsMoney)
                {
                    // With IsMoney set, a flip costs 5 diamonds; without enough diamonds, shop
                    // page 0 opens and the card stays face down.
                    if (SaveLoad.diamond >= 5)
                    {
                        SaveLoad.diamond -= 5;
                        SaveLoad.SaveDiamond();
                    }
                    else
                    {
                        UIControl.instance.OnShopShow(0);
                        return;
                    }
                }
                statusMang = 1;
                RotateStare = true;
                // 3420° is 9.5 turns, so the spin ends face up at 180°.
                iTween.RotateTo(gameObject, iTween.Hash("seed", 100000, "easeType", iTween.EaseType.easeOutExpo, "islocal", true, "Rotation", new Vector3(0, 3420, 0), "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            }
            else
            {
                return;
            }
        }
    }
    void onComplete()
    {
        // The card is marked revealed before reporting, so OnToRewards can count it when checking
        // whether any card is still face down.
        statusMang = 2;
        TurnoverManger._instance.OnToRewards(Number, Namethis);
        RotateStare = false;
    }
    void OnPositive()//翻牌正面向你
    {
        rewardsBG.depth = bg.depth + 2;
        Rewards.depth = rewardsBG.depth + 2;
        rewardsLabel.depth = rewardsBG.depth + 2;
    }
    public void OnReversetive()//翻牌反面向你
    {
        rewardsBG.depth = bg.depth - 2;
        Rewards.depth = rewardsBG.depth - 2;
        rewardsLabel.depth = rewardsBG.depth - 2;
    }
}
