/*
 * Drives the sign-in window, whose four tab buttons each pair with a content panel. Awake
 * publishes the static _instance that SignInManger uses to call PointShow. Each OnEnable
 * recomputes the dian markers, then opens the day7 tab while SevenDaySign is below 7 and the addUp
 * tab otherwise. Every tab click goes through UpdateShow, which hides all panels, resets all
 * buttons to btn2 and highlights the chosen one.
 */
using UnityEngine;
using System;
using SimpleJSON;//必须导入的类（在SimpleJson.cs文件中）
using LoaderLib;


public class SignInUI : MonoBehaviour
{
    public static SignInUI _instance;
    private UIButton btnSevenDay;
    private UIButton btnAddUp;
    private UIButton btnVipWeek;
    private UIButton btnVipMonth;
    private UIButton btnClose;
    private GameObject day7;
    private GameObject addUp;
    private GameObject vipWeek;
    private GameObject vipMonth;

    private Color colorbtn;
    void Awake()
    {
        _instance = this;
        // Highlight color for the selected tab, RGBA (0, 0.5, 1, 1), via Unity's implicit Vector4
        // to Color conversion.
        colorbtn = new Vector4(0, 0.5f, 1, 1);
        btnSevenDay = transform.Find("Panel/BG/btnDay").GetComponent<UIButton>();
        btnAddUp = transform.Find("Panel/BG/btnAddUp").GetComponent<UIButton>();
        btnVipWeek = transform.Find("Panel/BG/btnVipWeek").GetComponent<UIButton>();
        btnVipMonth = transform.Find("Panel/BG/btnVipMonth").GetComponent<UIButton>();
        btnClose = transform.Find("Panel/BG/close").GetComponent<UIButton>();
        day7 = transform.Find("Panel/BG/7day").gameObject;
        addUp = transform.Find("Panel/BG/addup").gameObject;
        vipWeek = transform.Find("Panel/BG/vipWeek").gameObject;
        vipMonth = transform.Find("Panel/BG/vipMonth").gameObject;
    }
    /// <summary>
    /// Runs on every activation, so markers and the opened tab reflect the saved state each time
    /// the window is shown.
    /// </summary>
    void OnEnable()
    {
        PointShow();
        if (SaveLoad.SevenDaySign < 7)
        {
            OnSevenDay();
        }
        else
        {
            OnAddUp();
        }
    }
    // Use this for initialization
    void Start()
    {
        btnSevenDay.onClick.Add(new EventDelegate(this, "OnSevenDay"));
        btnAddUp.onClick.Add(new EventDelegate(this, "OnAddUp"));
        btnVipWeek.onClick.Add(new EventDelegate(this, "OnVipWeek"));
        btnVipMonth.onClick.Add(new EventDelegate(this, "OnVipMonth"));
        btnClose.onClick.Add(new EventDelegate(this, "OnClose"));
    }
    void Update()
    {

    }
    public void PointShow() 
    {
        if (SaveLoad.SevenDaySign < 7)
        {
            // Compares against today's short date string, so the result depends on the current
            // culture's date format matching the stored LastGetTime.
            if (SaveLoad.LastGetTime != DateTime.Now.ToShortDateString().ToString())
            {
                btnSevenDay.transform.Find("dian").gameObject.SetActive(true);
            }
            else {
                btnSevenDay.transform.Find("dian").gameObject.SetActive(false);
            }
        }
        else {
            btnSevenDay.transform.Find("dian").gameObject.SetActive(false);
        }

        // The addUp marker lights on the same available-day test as SignInManger.BtnShow, or when
        // a gift slot is unclaimed at its threshold. For example, AddUpSign 5 with SignInGiftGet
        // {1, 0, 0} lights it through the second slot.
        if ((DateTime.Now.Day - SaveLoad.NowSign > 0 && SaveLoad.NowSign < 31)
            )
        {
            btnAddUp.transform.Find("dian").gameObject.SetActive(true);
        }
        else if (
            (SaveLoad.SignInGiftGet[0] == 0 && SaveLoad.AddUpSign >= 3)
            || (SaveLoad.SignInGiftGet[1] == 0 && SaveLoad.AddUpSign >= 5)
            || (SaveLoad.SignInGiftGet[2] == 0 && SaveLoad.AddUpSign >= 7)
            ) 
        {
            btnAddUp.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btnAddUp.transform.Find("dian").gameObject.SetActive(false);
        }

        // The marker stays hidden only when the count is 1 to 6 and today's flag is 1; counts of 0
        // or less, 7 or more, or any other flag show it. The month card uses the same rule with
        // 30.
        if (SaveLoad.GetWeekCardNum >= 7 || SaveLoad.IsGetTodayWeekCard != 1 || SaveLoad.GetWeekCardNum <= 0)
        {
            btnVipWeek.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btnVipWeek.transform.Find("dian").gameObject.SetActive(false);
        }

        if (SaveLoad.GetMonthCardNum >= 30 || SaveLoad.IsGetTodayMonthCard != 1 || SaveLoad.GetMonthCardNum <= 0)
        {
            btnVipMonth.transform.Find("dian").gameObject.SetActive(true);
        }
        else
        {
            btnVipMonth.transform.Find("dian").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// All buttons are reset before the chosen one is restyled; reversing the order would overwrite
    /// the highlight.
    /// </summary>
    void UpdateShow(GameObject go, UIButton btn)
    {
        //显示图片关闭
        day7.SetActive(false); addUp.SetActive(false); vipWeek.SetActive(false); vipMonth.SetActive(false);
        //btn不被按下
        BtnShow(btnSevenDay); BtnShow(btnAddUp); BtnShow(btnVipWeek); BtnShow(btnVipMonth);
        //打开图片
        go.SetActive(true);
        btn.GetComponent<UISprite>().spriteName = "btn1";
        btn.normalSprite = "btn1";
        btn.defaultColor = colorbtn;
        btn.GetComponent<UISprite>().color = colorbtn;
    }
    void BtnShow(UIButton btn){
        btn.GetComponent<UISprite>().spriteName = "btn2";
        btn.normalSprite = "btn2";
        btn.defaultColor = Color.white;
        btn.GetComponent<UISprite>().color = Color.white;
    }
    void OnSevenDay()
    {
        UpdateShow(day7, btnSevenDay);
    }
    void OnAddUp()
    {
        UpdateShow(addUp, btnAddUp);
    }
    void OnVipWeek()
    {
        UpdateShow(vipWeek, btnVipWeek);
    }
    void OnVipMonth()
    {
        UpdateShow(vipMonth, btnVipMonth);
    }
    void OnClose()
    {
        // Hiding the window first lets MainButtonClick refresh its sign-in marker. Guide step 25
        // then shows the next guide.
        this.gameObject.SetActive(false);
        MainButtonClick._instance.SignInPointShow();
        if (SaveLoad.guide == 25)
        {
            MainButtonClick._instance.GuideShow();
        }
    }

}
