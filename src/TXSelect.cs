/*
 * Lets the player pick one of eight portraits, marking the pick by showing the Sprite child under
 * the matching button. Awake looks up the buttons and marks and wires each click to a handler.
 * OnEnable marks the number saved in SaveLoad.txNum each time the screen appears. A portrait click
 * stores its number in txSelect and sets isDown, and Sure then sends either that pick or the saved
 * number to TopBar and, when roleInfo is active, to RoleInfoManager; because OnEnable starts again
 * from the saved number, a pick dropped by Close is not shown on reopening.
 */
using UnityEngine;

/// <summary>
/// Portrait picker with eight buttons TX1..TX8, numbered 1 to 8. Only Sure writes the choice to
/// SaveLoad; Close drops the pick and hides the screen.
/// </summary>
public class TXSelect : MonoBehaviour {
    /// <summary>
    /// Role info panel; RoleInfoManager is told about the portrait only while this object is
    /// active, so a hidden panel is not updated.
    /// </summary>
    public GameObject roleInfo;
    private UIButton btnSure;
    private UIButton btnTX1;
    private UIButton btnTX2;
    private UIButton btnTX3;
    private UIButton btnTX4;
    private UIButton btnTX5;
    private UIButton btnTX6;
    private UIButton btnTX7;
    private UIButton btnTX8;
    private UIButton btnClose;

    /// <summary>
    /// Each txN is the Sprite child of button TXN and serves as its highlight mark; SelectShow
    /// leaves at most one of them active.
    /// </summary>
    private GameObject tx1;
    private GameObject tx2;
    private GameObject tx3;
    private GameObject tx4;
    private GameObject tx5;
    private GameObject tx6;
    private GameObject tx7;
    private GameObject tx8;

    /// <summary>
    /// Holds the last clicked portrait number (1-8). It is meaningful only while isDown is true,
    /// which marks a click since the last confirm or close.
    /// </summary>
    private int txSelect;
    private bool isDown;

    private void Awake()
    {
        // All paths are relative to this object; a missing child makes Find return null and the
        // following GetComponent or gameObject access throws, so the hierarchy must match these
        // strings.
        btnClose = transform.Find("Panel/Bg/Close").GetComponent<UIButton>();
        btnSure = transform.Find("Panel/Sure").GetComponent<UIButton>();
        btnTX1 = transform.Find("Panel/Bg/TX1").GetComponent<UIButton>();
        btnTX2 = transform.Find("Panel/Bg/TX2").GetComponent<UIButton>();
        btnTX3 = transform.Find("Panel/Bg/TX3").GetComponent<UIButton>();
        btnTX4 = transform.Find("Panel/Bg/TX4").GetComponent<UIButton>();
        btnTX5 = transform.Find("Panel/Bg/TX5").GetComponent<UIButton>();
        btnTX6 = transform.Find("Panel/Bg/TX6").GetComponent<UIButton>();
        btnTX7 = transform.Find("Panel/Bg/TX7").GetComponent<UIButton>();
        btnTX8 = transform.Find("Panel/Bg/TX8").GetComponent<UIButton>();

        tx1 = transform.Find("Panel/Bg/TX1/Sprite").gameObject;
        tx2 = transform.Find("Panel/Bg/TX2/Sprite").gameObject; 
        tx3 = transform.Find("Panel/Bg/TX3/Sprite").gameObject; 
        tx4 = transform.Find("Panel/Bg/TX4/Sprite").gameObject; 
        tx5 = transform.Find("Panel/Bg/TX5/Sprite").gameObject; 
        tx6 = transform.Find("Panel/Bg/TX6/Sprite").gameObject; 
        tx7 = transform.Find("Panel/Bg/TX7/Sprite").gameObject; 
        tx8 = transform.Find("Panel/Bg/TX8/Sprite").gameObject;

        // Each EventDelegate names its handler by a string, so renaming a handler method means
        // changing the matching string as well.
        EventDelegate btnSureEvent = new EventDelegate(this, "OnSureClick");
        btnSure.onClick.Add(btnSureEvent);

        EventDelegate btnTX1Event = new EventDelegate(this, "OnTX1Click");
        btnTX1.onClick.Add(btnTX1Event);

        EventDelegate btnTX2Event = new EventDelegate(this, "OnTX2Click");
        btnTX2.onClick.Add(btnTX2Event);

        EventDelegate btnTX3Event = new EventDelegate(this, "OnTX3Click");
        btnTX3.onClick.Add(btnTX3Event);

        EventDelegate btnTX4Event = new EventDelegate(this, "OnTX4Click");
        btnTX4.onClick.Add(btnTX4Event);

        EventDelegate btnTX5Event = new EventDelegate(this, "OnTX5Click");
        btnTX5.onClick.Add(btnTX5Event);

        EventDelegate btnTX6Event = new EventDelegate(this, "OnTX6Click");
        btnTX6.onClick.Add(btnTX6Event);

        EventDelegate btnTX7Event = new EventDelegate(this, "OnTX7Click");
        btnTX7.onClick.Add(btnTX7Event);

        EventDelegate btnTX8Event = new EventDelegate(this, "OnTX8Click");
        btnTX8.onClick.Add(btnTX8Event);

        EventDelegate btnCloseEvent = new EventDelegate(this, "OnCloseClick");
        btnClose.onClick.Add(btnCloseEvent);
    }

    private void OnEnable()
    {
        SelectShow(SaveLoad.txNum);
    }

    /// <summary>
    /// Clears all eight marks before showing one, so switching picks never leaves two marked; any
    /// value outside 1 to 8, such as 0, leaves none marked.
    /// </summary>
    private void SelectShow(int i)
    {
        tx1.SetActive(false);
        tx2.SetActive(false);
        tx3.SetActive(false);
        tx4.SetActive(false);
        tx5.SetActive(false);
        tx6.SetActive(false);
        tx7.SetActive(false);
        tx8.SetActive(false);

        switch (i)
        {
            case 1:
                tx1.SetActive(true);
                break;
            case 2:
                tx2.SetActive(true);
                break;
            case 3:
                tx3.SetActive(true);
                break;
            case 4:
                tx4.SetActive(true);
                break;
            case 5:
                tx5.SetActive(true);
                break;
            case 6:
                tx6.SetActive(true);
                break;
            case 7:
                tx7.SetActive(true);
                break;
            case 8:
                tx8.SetActive(true);
                break;
        }
    }

    void OnSureClick()
    {
        // Hiding the object first does not stop this method; the rest of it still runs in the same
        // call.
        gameObject.SetActive(false);
        // Example: open with 3 saved, click TX5, then Sure: TopBar and role info show 5, txNum
        // becomes 5 and is saved. Pressing Sure with no click re-sends 3 and saves nothing.
        if (isDown)
        {
            TopBar._instance.TXShow(txSelect);
            if (roleInfo.activeSelf)
            {
                RoleInfoManager._instance.TXShow(txSelect);
            }
            SaveLoad.txNum = txSelect;
            SaveLoad._instance.SaveTX();
            // Clearing the flag stops a later Sure without a new click from reusing this txSelect.
            isDown = false;
        }
        else
        {
            // No portrait was clicked since the last confirm or close, so the views get the stored
            // number instead.
            TopBar._instance.TXShow(SaveLoad.txNum);
            if (roleInfo.activeSelf)
            {
                RoleInfoManager._instance.TXShow(SaveLoad.txNum);
            }
        }
    }

    /// <summary>
    /// Every TX handler follows the same order: record the number, move the mark, then set the flag
    /// that Sure checks.
    /// </summary>
    void OnTX1Click()
    {
        txSelect = 1;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX2Click()
    {
        txSelect = 2;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX3Click()
    {
        txSelect = 3;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX4Click()
    {
        txSelect = 4;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX5Click()
    {
        txSelect = 5;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX6Click()
    {
        txSelect = 6;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX7Click()
    {
        txSelect = 7;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnTX8Click()
    {
        txSelect = 8;
        SelectShow(txSelect);
        isDown = true;
    }

    void OnCloseClick()
    {
        // txSelect keeps its value but is ignored while isDown is false; nothing reaches TopBar or
        // SaveLoad.
        isDown = false;
        gameObject.SetActive(false);
    }
}
