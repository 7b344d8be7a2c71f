/*
 * A shop card whose item is identified by the text of its "name" label. NumShow writes the owned
 * count of that item from SaveLoad on enable. The buy button records the item in TopBar.addType
 * and opens promptUI2 for grenades, medikit and airstrike, or promptUI for chips and sweep
 * tickets. Label texts not listed leave the count and the prompts untouched.
 */
using UnityEngine;

public class GoodsCard : MonoBehaviour
{

    /// <summary>
    /// Several cards can exist, but this holds only whichever one ran Awake last.
    /// </summary>
    public static GoodsCard _instance;
    UILabel name;
    UIButton btn;
    UILabel num;
    public GameObject promptUI;
    public GameObject promptUI2;


         void Awake()
    {
        _instance = this;
        name = transform.Find("name").GetComponent<UILabel>();
        btn = transform.Find("btn").GetComponent<UIButton>();
        num = transform.Find("Sprite/num").GetComponent<UILabel>();
        btn.onClick.Add(new EventDelegate(this, "BtnBuy"));
    }
    void OnEnable()
    {
        NumShow();
    }
    /// <summary>
    /// Public, so the count can be refreshed outside OnEnable.
    /// </summary>
    public void NumShow()
    {
        switch (name.text)
        {
            case "手雷":
                num.text = SaveLoad.Grenades + "";
                break;
            case "医疗包":
                num.text = SaveLoad.Medikit + "";
                break;
            case "火力压制":
                num.text = SaveLoad.Airstrike + "";
                break;
            case "强化芯片":
                num.text = SaveLoad.chip + "";
                break;
            case "扫荡券":
                num.text = SaveLoad.SDJ + "";
                break;
        }
    }
    void BtnBuy()
    {
        // The item is read from the label at click time, so each card's label text must match one
        // of these cases exactly.
        switch (name.text)
        {
            case "手雷":
                TopBar.addType = "手雷";
                promptUI2.SetActive(true);
                break;
            case "医疗包":
                TopBar.addType = "医疗包";
                promptUI2.SetActive(true);
                break;
            case "火力压制":
                TopBar.addType = "火力压制";
                promptUI2.SetActive(true);
                break;
            case "强化芯片":
                TopBar.addType = "强化芯片";
                promptUI.SetActive(true);
                break;
            case "扫荡券":
                TopBar.addType = "扫荡券";
                promptUI.SetActive(true);
                break;
        }
    }
}
