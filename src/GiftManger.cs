using UnityEngine;

public class GiftManger : MonoBehaviour {
    private UIButton Buy;
    private UIButton Close;
    public int BuyNumber;
    // Use this for initialization
    void Start()
    {
        Buy = transform.Find("Buy").GetComponent<UIButton>();
        Buy.onClick.Add(new EventDelegate(this, "OnBuy"));
        Close = transform.Find("Close").GetComponent<UIButton>();
        Close.onClick.Add(new EventDelegate(this, "OnClose"));
    }

    // Update is called once per frame
    void Update()
    {

    }
    //购买礼包
    private void OnBuy()
    {
        // Unity defers Destroy to the end of the frame, so the purchase call below still runs.
        OnClose();
        SMSsuccess._instance.OnIOSCall(BuyNumber.ToString());
    }
    //关闭礼包
    private void OnClose()
    {
        Destroy(this.gameObject);
    }
}
