/*
 * Runs a panel of five flip cards whose rewards depend on a pattern that Awake reads from SaveLoad
 * and then advances. Clicking a face-down card spins it in TurnoverSpriteRotaion. When the spin
 * finishes, the card calls OnToRewards with its reward, which writes GetTS, shows the TS object
 * and sets rewardsEnd. When GameConst.CapacityEnd invokes OnEnd, fixed patterns (below 3) reveal
 * the remaining cards with preset rewards and offer a get-all button. Random patterns instead
 * re-roll the unflipped cards from the "Turnover" table and make each later flip cost diamonds.
 * The panel hides itself once no card is face down and TS is inactive.
 */
using UnityEngine;
using LoaderLib.Datas;
using System;
using System.Collections.Generic;
public class TurnoverManger : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the cards reach the panel through it when their spins complete.
    /// </summary>
    public static TurnoverManger _instance;
    /// <summary>
    /// One entry per card, in the order the cards were added to the grid; each card's statusMang
    /// drives which cards get re-rolled or revealed.
    /// </summary>
    TurnoverSpriteRotaion[] card = new TurnoverSpriteRotaion[5];
    GameObject TS;
    UISprite rewards;
    UILabel rewardsName;
    UIGrid gri;
    /// <summary>
    /// Set by every finished flip and cleared by the next OnEnd, so OnEnd acts once per flip.
    /// </summary>
    bool rewardsEnd;
    /// <summary>
    /// Set once no card is face down, or after a get-all; OnEnd then closes the panel as soon as TS
    /// is inactive.
    /// </summary>
    bool rewardsEndAll;
    UIButton getALLRewardsButton;
    UIButton toFail;
    UIButton goOnGame;
    UILabel title;
    UIButton AD;
    /// <summary>
    /// Static, so it stays true for later instances of this panel; OnADSet does its work only while
    /// it is false.
    /// </summary>
    public static bool ADTurnSucc;
    /// <summary>
    /// Next column of Toreward that OnRotateReward hands out; it starts at 0 and is only ever
    /// incremented.
    /// </summary>
    int rewardType;
    UILabel timeDownLabel;
    int pattern = 3;//0是本次免费，1是（30元大礼包），2是（50元大礼包），3是随机
    Turnoverproperty turnover;
    UILabel Tis;
    /// <summary>
    /// The row is the pattern and the column is the reward slot, read in parallel with
    /// TorewardNumber; row 0 of the numbers sums to 1780 (260+370+600+550), the amount
    /// OnToAllRewards grants for pattern 0.
    /// </summary>
    string[,] Toreward = new string[3, 4] { { "金币", "金币", "金币", "金币" }, { "突击者", "手雷", "战术护甲", "钻石" }, { "侵略者", "火力压制", "战术手套", "钻石" } };
    int[,] TorewardNumber = new int[3, 4] { { 260, 370, 600, 550 }, { 10, 5, 1, 66 }, { 10, 1, 1, 88 } };

    /// <summary>
    /// Seconds left on the countdown shown for patterns 1 and 2; Update counts it down from 5.
    /// </summary>
    float timedown = 5;
    /// <summary>
    /// Scratch table filled by OnToRewards2 and indexed by table ID j: column 0 holds the name, 1
    /// the rolled amount as text, 2 the probability as text.
    /// </summary>
    string[,] turnoverpro = new string[26, 3];
    static Dictionary<string, int> rl = null;
    static Dictionary<string, int> rm = null;
    /// <summary>
    /// Tactical items already won on this panel; OnToRewards2 turns later draws of them into coins.
    /// </summary>
    List<string> tacticalSeries = new List<string>();
    void Awake()
    {
        _instance = this;
        // Stored 0 is saved as 3 and any other value is saved one higher: stored 1 makes this
        // panel use 1 and saves 2. Values above 3 take the same branches as 3 everywhere below.
        pattern = SaveLoad.Turnoverpattern;
        if (pattern == 0)
        {
            SaveLoad.Turnoverpattern += 3;

        }
        else
        {
            SaveLoad.Turnoverpattern++;
        }
        SaveLoad.SaveTurnoverpattern();
        gri = transform.Find("Panel/Grid").GetComponent<UIGrid>();
        TS = NGUITools.AddChild(transform.Find("Panel").gameObject, Resources.Load("TS") as GameObject);
        Tis = transform.Find("Panel/TISHI").GetComponent<UILabel>();
        // These coin faces are placeholders: for patterns 0 to 2, OnRotateReward overwrites the
        // unflipped cards, and for random patterns OnToRewards2 re-rolls them after each flip. The
        // random amount is 100 to 400 inclusive, because the int Random.Range excludes its upper
        // bound.
        for (int i = 0; i < 5; i++)
        {
            card[i] = NGUITools.AddChild(gri.gameObject, Resources.Load("TurnoverSprite") as GameObject).GetComponent<TurnoverSpriteRotaion>();
            if (pattern == 0)
            {
                card[i].OnRewardType("金币", 220);
            }
            else if (pattern == 1)
            {
                card[i].OnRewardType("金币", 660);
            }
            else if (pattern == 2)
            {
                card[i].OnRewardType("金币", 880);
            }
            else
            {
                int a = UnityEngine.Random.Range(100, 401);
                card[i].OnRewardType("金币", a);
            }
        }

        title = transform.Find("Panel/Title").GetComponent<UILabel>();
        getALLRewardsButton = transform.Find("Panel/Get").GetComponent<UIButton>();
        getALLRewardsButton.onClick.Add(new EventDelegate(this, "OnGetALLRewards"));
        toFail = transform.Find("Panel/ToFali").GetComponent<UIButton>();
        toFail.onClick.Add(new EventDelegate(this, "OnToFail"));
        AD = transform.Find("Panel/AD").GetComponent<UIButton>();
        AD.onClick.Add(new EventDelegate(this, "adFp"));
        goOnGame = transform.Find("Panel/GoOn").GetComponent<UIButton>();
        goOnGame.onClick.Add(new EventDelegate(this, "OnToFail"));
        timeDownLabel = transform.Find("Panel/TimeDown/Num").GetComponent<UILabel>();
        // OnEnd is the second step after each flip, run whenever CapacityEnd is invoked.
        GameConst.CapacityEnd.Add(new EventDelegate(this, "OnEnd"));
        // Paid patterns relabel the get-all button; pattern 0 keeps the label from the prefab.
        if (pattern != 0)
        {
            getALLRewardsButton.transform.Find("Label").GetComponent<UILabel>().text = "全部购买";
        }
    }
    public void adFp()
    {
        // Uses the same index 7 that OnADSet reads from SaveLoad.seeBnState.
        SMSsuccess._instance.kanShiPinId = 7;
        SMSsuccess._instance.OnADCall();
    }
    void OnADSet()
    {
        // Called only from the random branch of OnToRewards. SMSsuccess.OnDetectionButton may
        // change the AD button; if it is still active, the fail button moves to x 128, and AD is
        // hidden again when seeBnState[7] is 2.
        if (!ADTurnSucc)
        {
            ADTurnSucc = true;
            AD.gameObject.SetActive(true);
            SMSsuccess.OnDetectionButton(AD.gameObject);
            if (pattern != 0)
            {
                if (AD.gameObject.activeSelf)
                {
                    toFail.transform.localPosition = new Vector3(128, toFail.transform.localPosition.y, toFail.transform.localPosition.z);
                    if (SaveLoad.seeBnState[7] == 2)
                    {
                        AD.gameObject.SetActive(false);
                    }
                    else
                    {
                        AD.gameObject.SetActive(true);
                    }
                }

            }
            else
            {
                AD.gameObject.SetActive(false);
            }
        }
    }
    void Start()
    {

    }
    void OnDisable()
    {
        // Closing the panel always hands over to UIControl and clears the static IsMoney, so cards
        // on a later panel start out free.
        UIControl.instance.OnShowSuccessUI3();
        TurnoverSpriteRotaion.IsMoney = false;
    }
    void Update()
    {
        // Runs only after TimeDownStart has activated the countdown parent. The label shows
        // truncated seconds (4.7 shows "4"); once the value drops below zero the countdown hides
        // itself and GoOn appears.
        if ((timeDownLabel.transform.parent).gameObject.activeSelf)
        {
            if (pattern == 1 || pattern == 2)
            {
                timedown -= UnityEngine.Time.deltaTime;
                timeDownLabel.text = ((int)timedown).ToString();
                if (timedown < 0)
                {
                    (timeDownLabel.transform.parent).gameObject.SetActive(false);
                    goOnGame.gameObject.SetActive(true);
                }
            }
        }
    }
    public void OnAdvertisementEnd()
    {
        // Checks activeSelf so an ad that ends after the panel has closed changes nothing.
        // Otherwise it switches the card backs to sprite index 1, clears IsMoney so the next flip
        // is free, hides AD and moves toFail back to x 0.
        if (this.gameObject != null)
        {
            if (this.gameObject.activeSelf)
            {
                title.text = "本次免费";
                OnTurnBG(1);
                TurnoverSpriteRotaion.IsMoney = false;
                AD.gameObject.SetActive(false);
                toFail.transform.localPosition = new Vector3(0, toFail.transform.localPosition.y, toFail.transform.localPosition.z);
            }
        }
    }
    void OnTurnBG(int it)
    {
        // Index 0 selects "huafei5" and index 1 selects "mianf" for all five card backs.
        string[] Name = new string[2] { "huafei5", "mianf" };
        for (int i = 0; i < 5; i++)
        {
            card[i].bg.spriteName = Name[it];
        }
    }
    void OnEnd()
    {
        if (this.gameObject != null)
        {
            if (this.gameObject.activeSelf)
            {
                if (rewardsEnd)
                {
                    // Cleared before acting, so a repeated CapacityEnd without a new flip does
                    // nothing here.
                    rewardsEnd = false;
                    if (pattern >= 3)
                    {
                        // Random patterns stop revealing cards here: each further click costs 5
                        // diamonds through IsMoney.
                        title.text = "点击牌面继续获取奖励卡牌";
                        TurnoverSpriteRotaion.IsMoney = true;
                    }
                    else
                    {
                        OnRotateReward();
                    }
                }
                if (rewardsEndAll)
                {
                    // Waits until TS has been turned off before closing the panel.
                    if (!TS.gameObject.activeSelf)
                    {
                        this.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    //去抽奖
    public void OnToRewards(int _number, string _name)
    {
        // Called by a card's onComplete with its amount and its name or weapon index string; all
        // five GetTS counts are zeroed so only slot 0 carries this reward.
        for (int i = 0; i < 5; i++)
        {
            GetTS.num[i] = 0;
        }
        GetTS.type[0] = _name;
        GetTS.num[0] = _number;
        TS.SetActive(true);
        rewardsEnd = true;
        // Fixed patterns show the get-all button, centred at x 0 for the free pattern.
        if (pattern < 3)
        {
            getALLRewardsButton.gameObject.SetActive(true);
            if (pattern == 0)
            {
                getALLRewardsButton.transform.localPosition = new Vector3(0, getALLRewardsButton.transform.localPosition.y, 0);
            }
        }
        else
        {
            // Random patterns record tactical wins, set up the AD button and the card backs, then
            // re-roll every face-down card.
            switch (_name)
            {
                case "战术头盔":
                case "战术手套":
                case "战术护甲":
                case "战术战靴":
                    tacticalSeries.Add(_name);
                    break;
            }
            OnADSet();
            OnTurnBG(0);
            toFail.gameObject.SetActive(true);
            OnToRewards2();
        }
        // Any face-down card keeps the round open; otherwise rewardsEndAll lets the next OnEnd
        // close the panel.
        for (int i = 0; i < 5; i++)
        {
            if (card[i].statusMang == 0)
            {
                return;
            }
        }
        rewardsEndAll = true;
    }
    void OnToRewards2()
    {
        // Draws a reward for each face-down card by walking table IDs 1 to Count in order.
        Hash<Turnoverproperty> TetrisData = Hash<Turnoverproperty>.LoadFromCache("Turnover");
        for (int i = 0; i < 5; i++)
        {
            if (card[i].statusMang == 0)
            {
                // rom (0 to 999) is compared with the running probability total times 1000, after
                // GameUtils.GetRoundFloat2. Probabilities 0.3, 0.5 and 0.2 give thresholds of
                // about 300, 800 and 1000, so rom 450 fails ID 1 and stops at ID 2.
                int rom = UnityEngine.Random.Range(0, 1000);
                float ts = 0;
                int Num = 0;
                for (int j = 1; j < TetrisData.data.Count + 1; j++)
                {
                    turnover = TetrisData.GetDataByID(j) as Turnoverproperty;
                    turnoverpro[j, 2] = (turnover.Probability).ToString();
                    switch (turnover.Name)
                    {
                        case "战术头盔":
                        case "战术手套":
                        case "战术护甲":
                        case "战术战靴":
                            // rm is created once, is static and holds only zeros, so every
                            // tactical name reaches the check. A name already in tacticalSeries is
                            // rewritten on the loaded record as a fixed 500 "金币".
                            if (rm == null)
                            {
                                rm = new Dictionary<string, int>(4) { { "战术头盔", 0 }, { "战术手套", 0 }, { "战术护甲", 0 }, { "战术战靴", 0 }, };
                            }
                            if (rm.TryGetValue(turnover.Name, out var value))
                            {
                                if (value == 0)
                                {
                                    for (int z = 0; z < tacticalSeries.Count; z++)
                                    {
                                        if (turnover.Name == tacticalSeries[z])
                                        {
                                            turnover.Name = "金币";
                                            turnover.NumberStart = 500;
                                            turnover.NumberEnd = 500;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    ts += float.Parse((turnoverpro[j, 2]));
                    if (rom <= 1000 * ((float)(GameUtils.GetRoundFloat2(ts, 2))))
                    {
                        turnoverpro[j, 0] = turnover.Name;
                        // The amount is drawn from NumberStart to NumberEnd inclusive.
                        turnoverpro[j, 1] = (UnityEngine.Random.Range(turnover.NumberStart, turnover.NumberEnd + 1)).ToString();
                        Num = j;
                        break;
                    }
                }
                card[i].OnRewardType(turnoverpro[Num, 0], int.Parse(turnoverpro[Num, 1]));
            }
        }
    }
    //全部获取
    public void OnGetALLRewards()
    {
        // Paid patterns need at least 200 diamonds, otherwise shop page 1 opens and nothing is
        // granted; this method itself subtracts no diamonds.
        if (pattern != 0)
        {
            if (SaveLoad.diamond >= 200)
            {
                OnToAllRewards();
            }
            else
            {
                UIControl.instance.OnShopShow(1);
            }
        }
        else
        {
            OnToAllRewards();
        }
    }
    public void OnToAllRewards()
    {
        // For paid patterns, the four GetTS slots come from the pattern's row. Slot 0's name is
        // replaced by its 1-based position in SaveLoad.weaponName and written back into Toreward,
        // so later reads of that cell see the index string.
        for (int i = 0; i < 4; i++)
        {
            GetTS.num[i] = 0;
            if (pattern != 0)
            {
                if (i == 0)
                {
                    for (int z = 0; z < SaveLoad.weaponName.Length; z++)
                    {
                        if (Toreward[pattern, 0] == SaveLoad.weaponName[z])
                        {
                            Toreward[pattern, 0] = (z + 1).ToString();
                            break;
                        }
                    }
                }
                GetTS.type[i] = Toreward[pattern, i];
                GetTS.num[i] = TorewardNumber[pattern, i];
            }

        }
        // The free pattern grants a single coin entry equal to row 0's total.
        if (pattern == 0)
        {
            GetTS.type[0] = "金币";
            GetTS.num[0] = 1780;
        }
        TS.SetActive(true);
        SMSsuccess._instance.OnTableCall(2);
        rewardsEndAll = true;
    }
    void OnToFail()
    {
        this.gameObject.SetActive(false);
    }
    public void TimeDownStart()
    {
        // Each card's onCompleteAll calls this after OnRotateReward, so the countdown can be
        // activated more than once; only patterns 1 and 2 show it.
        if (pattern == 1 || pattern == 2)
        {
            (timeDownLabel.transform.parent).gameObject.SetActive(true);
        }
    }

    void OnRotateReward()
    {
        // Runs from OnEnd for patterns 0 to 2. After a single flip, the four face-down cards take
        // Toreward columns 0 to 3 in grid order, and each is spun face up.
        if (pattern == 0)
        {
            title.text = "点击【全部获取】，即可获得全部金币,本次免费。";
        }
        else if (pattern == 1)
        {
            title.text = "价值30元商品现在只需20元。";
        }
        else if (pattern == 2)
        {
            title.text = "价值50元商品现在只需20元。";
        }
        // Tis is shown only for paid patterns when OperatorID is 2.
        if (SaveLoad.OperatorID == 2)
        {
            if (pattern != 0)
            {
                Tis.gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (card[i].statusMang == 0)
            {
                card[i].OnRewardType(Toreward[pattern, rewardType], TorewardNumber[pattern, rewardType]);
                rewardType++;
                card[i].OnRotateReward();
            }
        }


    }

}
