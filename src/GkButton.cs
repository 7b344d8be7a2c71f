/*
 * Drives one level button on the level-select map, keyed by gkNum. Buttons below 60 are regular
 * levels whose three-star row comes from SaveLoad.Xingxing or Xingxing1, depending on
 * SaveLoad.isDifficulty; 60 and above are special levels gated by player level. SetNum binds the
 * level's GkInv data and switches the background between the 1 (open) and 2 (closed) sprite
 * variants from saved progress. OnPress, reached from SetNum, Toween or from outside, passes this
 * button to an ancestor's ShowUpdate when the level is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class GkButton : MonoBehaviour
{
    public GkInv xinxi;
    private int id;
    public bool stK;

    private GameObject star;
    private UISprite star1, star2, star3;

    public int gkNum;
    /// <summary>
    /// gknumTSGK, gknumlv and TJString are parallel: special level gknumTSGK[i] needs SaveLoad.LV
    /// of at least gknumlv[i], and TJString[i] is its label while closed.
    /// </summary>
    private int[] gknumTSGK = { 61, 62, 63, 64 };
    private int[] gknumlv = {0,5,10,15};
    private string[] TJString = { "", "5级开启", "10级开启", "15级开启" };

    private bool isShowStar = false;//是否显示了星星
    /// <summary>
    /// When true, OnPress lets a regular level through in normal mode regardless of progress.
    /// </summary>
    public bool kai;

    private UISprite BG;
    private UIButton BGButton;
    private UILabel TJ;

    /// <summary>
    /// Set by Toween; when true OnPress skips the progress check.
    /// </summary>
    private bool isSta;


    private static Dictionary<string, int> su;   //定义一个Dictionary
    private static Dictionary<string, int> sv;   //定义一个Dictionary
    private static Dictionary<string, int> sw;   //定义一个Dictionary
    private static Dictionary<string, int> sx;   //定义一个Dictionary
    private static Dictionary<string, int> sy;   //定义一个Dictionary


    void Awake()
    {


        
        // Only regular buttons get star references and only special ones get TJ, so the stars stay
        // null from 60 up and TJ stays null below 60; each later use is guarded by gkNum to match.
        if (gkNum < 60)
        {
            star = transform.Find("star").gameObject;
            star1 = transform.Find("star/1").GetComponent<UISprite>();
            star2 = transform.Find("star/2").GetComponent<UISprite>();
            star3 = transform.Find("star/3").GetComponent<UISprite>();
        }
        else
        {
            TJ = transform.Find("label/Label").GetComponent<UILabel>();
        }
        BG = GetComponent<UISprite>();
        BGButton = GetComponent<UIButton>();
    }

    private void OnEnable()
    {
        if(gkNum < 60)
        {
            Show();
        }

        // Buttons 31 to 35 hide until normal-mode progress passes 4, 10, 16, 22 and 28, also in
        // difficulty mode; with Levels_NowGKStart 10, button 31 shows and 32 hides because 10 is
        // not above 10.
        if(gkNum == 31)
        {
            if(SaveLoad.Levels_NowGKStart <= 4)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else if (gkNum == 32)
        {
            if (SaveLoad.Levels_NowGKStart <= 10)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else if (gkNum == 33)
        {
            if (SaveLoad.Levels_NowGKStart <= 16)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else if (gkNum == 34)
        {
            if (SaveLoad.Levels_NowGKStart <= 22)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        else if (gkNum == 35)
        {
            if (SaveLoad.Levels_NowGKStart <= 28)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }



        // Example: gkNum 63 matches index 2 and needs LV 10; at LV 9 it gets the closed sprite and
        // TJString[2], at LV 10 the open sprite with the label hidden. Button 60 matches no entry
        // and is left unchanged.
        for (int i = 0; i < gknumTSGK.Length; i++)
        {
            if (gkNum == gknumTSGK[i])
            {
                if(SaveLoad.LV >= gknumlv[i])
                {
                    BG.spriteName = "btn_gk_ts1";
                    BGButton.normalSprite = "btn_gk_ts1";
                    TJ.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    TJ.transform.parent.gameObject.SetActive(true);
                    TJ.text = TJString[i];
                    BG.spriteName = "btn_gk_ts2";
                    BGButton.normalSprite = "btn_gk_ts2";
                }
            }
        }
    }

    private void Update()
    {
        // Polls until the stars have been shown once; a hidden row is rechecked every frame, so
        // stars appear as soon as progress passes the level.
        if (!isShowStar)
        {
            if (gkNum < 60)
            {
                if (!SaveLoad.isDifficulty)//普通关卡
                {
                    // gkNum is 1-based, so level 5 reads row 4; a level exactly at current
                    // progress shows stars only if its first star flag is set.
                    if (SaveLoad.Levels_NowGKStart > gkNum || SaveLoad.Xingxing[gkNum - 1, 0] != 0)//如果背景不是亮色 或者是已经通关过的
                    {
                        star.SetActive(true);
                        ShowStar();
                        isShowStar = true;
                    }
                    else
                    {
                        star.SetActive(false);
                    }

                }

                else//难度关卡
                {
                    if (SaveLoad.Levels_NowGKStart1 > gkNum || SaveLoad.Xingxing1[gkNum - 1, 0] != 0)//如果背景不是亮色
                    {
                        star.SetActive(true);
                        ShowStar();
                        isShowStar = true;
                    }
                    else
                    {
                        star.SetActive(false);
                    }

                }
            }

        }


    }

    /// <summary>
    /// Lights stars from three saved flags: star1 needs flag 0, star2 needs flag 0 plus flag 1 or
    /// 2, star3 needs flag 0 plus both. Flags 1,0,1 light star1 and star2 and leave star3 on 星2;
    /// flags 0,1,1 light none.
    /// </summary>
    private void ShowStar()
    {
        if (!SaveLoad.isDifficulty)
        {
            if (SaveLoad.Xingxing[gkNum - 1, 0] != 0)
            {
                star1.spriteName = "星1";
                {
                    if (SaveLoad.Xingxing[gkNum - 1, 1] != 0 || SaveLoad.Xingxing[gkNum - 1, 2] != 0)
                    {
                        star2.spriteName = "星1";
                        if (SaveLoad.Xingxing[gkNum - 1, 1] != 0 && SaveLoad.Xingxing[gkNum - 1, 2] != 0)
                        {
                            star3.spriteName = "星1";
                        }
                        else
                        {
                            star3.spriteName = "星2";
                        }
                    }
                    else
                    {
                        star2.spriteName = "星2";
                        star3.spriteName = "星2";
                    }

                }
            }
            else
            {
                star1.spriteName = "星2";
                star2.spriteName = "星2";
                star3.spriteName = "星2";
            }
        }
        else
        {
            // Same rule, read from Xingxing1 for difficulty mode.
            if (SaveLoad.Xingxing1[gkNum - 1, 0] != 0)
            {
                star1.spriteName = "星1";
                if (SaveLoad.Xingxing1[gkNum - 1, 1] != 0 || SaveLoad.Xingxing1[gkNum - 1, 2] != 0)
                {
                    star2.spriteName = "星1";
                    if (SaveLoad.Xingxing1[gkNum - 1, 1] != 0 && SaveLoad.Xingxing1[gkNum - 1, 2] != 0)
                    {
                        star3.spriteName = "星1";
                    }
                    else
                    {
                        star3.spriteName = "星2";
                    }
                }
                else
                {
                    star2.spriteName = "星2";
                    star3.spriteName = "星2";
                }
            }
            else
            {
                star1.spriteName = "星2";
                star2.spriteName = "星2";
                star3.spriteName = "星2";
            }
        }

    }

    /// <summary>
    /// Unlike Update, Show applies the star rule on every call without touching isShowStar, so
    /// OnEnable refreshes the row each time the button appears.
    /// </summary>
    public void Show()
    {
        // Special levels (60 and up) have no stars: OnEnable shows only the others.
        if (gkNum >= 60)
            return;
        if (!SaveLoad.isDifficulty)//普通关卡
        {
            if (SaveLoad.Levels_NowGKStart > gkNum || SaveLoad.Xingxing[gkNum - 1, 0] != 0)//如果背景不是亮色 或者是已经通关过的
            {
                star.SetActive(true);
                ShowStar();
            }
            else
            {
                star.SetActive(false);
            }
        }

        else//难度关卡
        {
            if (SaveLoad.Levels_NowGKStart1 > gkNum || SaveLoad.Xingxing1[gkNum - 1, 0] != 0)//如果背景不是亮色 或者是已经通关过的
            {
                star.SetActive(true);
                ShowStar();
            }
            else
            {
                star.SetActive(false);
            }
        }
    }

    public void SetNum(GkInv it)
    {
        xinxi = it;
        // Fetched again so BG and BGButton are set even when SetNum runs before Awake.
        BG = GetComponent<UISprite>();
        BGButton = GetComponent<UIButton>();

        if(gkNum < 60)
        {
            if (!SaveLoad.isDifficulty)
            {
                // Opening is inclusive here: GkNumber equal to progress counts as open, while the
                // star test needs progress strictly greater. Only the three known variants are
                // swapped; any other sprite name is left alone.
                if (it.GkNumber <= SaveLoad.Levels_NowGKStart)
                {
                    switch (BG.spriteName)
                    {
                        case "btn_gk_pt2":
                            BG.spriteName = "btn_gk_pt1";
                            BGButton.normalSprite = "btn_gk_pt1";
                            break;
                        case "btn_gk_ts2":
                            BG.spriteName = "btn_gk_ts1";
                            BGButton.normalSprite = "btn_gk_ts1";
                            break;
                        case "btn_gk_boss2":
                            BG.spriteName = "btn_gk_boss1";
                            BGButton.normalSprite = "btn_gk_boss1";
                            break;
                    }

                    // An opened level is also sent to ShowUpdate, subject to OnPress's own checks.
                    OnPress();
                }
                else
                {
                    switch (BG.spriteName)
                    {
                        case "btn_gk_pt1":
                            BG.spriteName = "btn_gk_pt2";
                            BGButton.normalSprite = "btn_gk_pt2";
                            break;
                        case "btn_gk_ts1":
                            BG.spriteName = "btn_gk_ts2";
                            BGButton.normalSprite = "btn_gk_ts2";
                            break;
                        case "btn_gk_boss1":
                            BG.spriteName = "btn_gk_boss2";
                            BGButton.normalSprite = "btn_gk_boss2";
                            break;
                    }
                }
            }
            else
            {
                // Difficulty mode makes the same swaps against Levels_NowGKStart1.
                if (it.GkNumber <= SaveLoad.Levels_NowGKStart1)
                {
                    switch (BG.spriteName)
                    {
                        case "btn_gk_pt2":
                            BG.spriteName = "btn_gk_pt1";
                            BGButton.normalSprite = "btn_gk_pt1";
                            break;
                        case "btn_gk_ts2":
                            BG.spriteName = "btn_gk_ts1";
                            BGButton.normalSprite = "btn_gk_ts1";
                            break;
                        case "btn_gk_boss2":
                            BG.spriteName = "btn_gk_boss1";
                            BGButton.normalSprite = "btn_gk_boss1";
                            break;
                    }

                    OnPress();
                }
                else
                {
                    switch (BG.spriteName)
                    {
                        case "btn_gk_pt1":
                            BG.spriteName = "btn_gk_pt2";
                            BGButton.normalSprite = "btn_gk_pt2";
                            break;
                        case "btn_gk_ts1":
                            BG.spriteName = "btn_gk_ts2";
                            BGButton.normalSprite = "btn_gk_ts2";
                            break;
                        case "btn_gk_boss1":
                            BG.spriteName = "btn_gk_boss2";
                            BGButton.normalSprite = "btn_gk_boss2";
                            break;
                    }
                }
            }
        }






        if (xinxi != null)
        {
            // Level 1 always goes to OnPress, whatever the progress check above decided.
            if (xinxi.GkNumber == 1)
            {
                OnPress();
            }

            if (xinxi.GkNumber == 61)
            { }

            if (xinxi.GkNumber == 62)
            { }

        }

        // Marks that SetNum has run for this button.
        stK = true;
    }

    public void OnPress()
    {

        // Regular buttons message their great-grandparent and special ones their grandparent;
        // DontRequireReceiver means no error if that object has no ShowUpdate.
        if (!SaveLoad.isDifficulty)
        {
            if(gkNum < 60)
            {
                if (isSta || SaveLoad.Levels_NowGKStart >= gkNum || kai)
                {
                    transform.parent.parent.parent.SendMessage("ShowUpdate", this, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                // A special level passes only while it has the open sprite set by OnEnable's LV
                // check, so its gate is the sprite, not progress.
                if(BG.spriteName == "btn_gk_ts1")
                {
                    transform.parent.parent.SendMessage("ShowUpdate", this, SendMessageOptions.DontRequireReceiver);
                    
                }
            }


        }
        else
        {
            // Difficulty mode has no special-level branch and ignores kai: only isSta or
            // Levels_NowGKStart1 of at least gkNum lets it through.
            if (isSta || SaveLoad.Levels_NowGKStart1 >= gkNum)
            {
                transform.parent.parent.parent.SendMessage("ShowUpdate", this, SendMessageOptions.DontRequireReceiver);
            }
        }

    }

    /// <summary>
    /// Stores sta in isSta either way; only true switches the background to its open variant and
    /// calls OnPress, where isSta then bypasses the progress check. False leaves the sprite as it
    /// is.
    /// </summary>
    public void Toween(bool sta)
    {
        isSta = sta;
        if (sta)
        {
            switch (BG.spriteName)
            {
                case "btn_gk_pt2":
                    BG.spriteName = "btn_gk_pt1";
                    BGButton.normalSprite = "btn_gk_pt1";
                    break;
                case "btn_gk_ts2":
                    BG.spriteName = "btn_gk_ts1";
                    BGButton.normalSprite = "btn_gk_ts1";
                    break;
                case "btn_gk_boss2":
                    BG.spriteName = "btn_gk_boss1";
                    BGButton.normalSprite = "btn_gk_boss1";
                    break;
            }
            OnPress();
        }

    }
}
