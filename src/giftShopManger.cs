using UnityEngine;

public class giftShopManger : MonoBehaviour {

    public static giftShopManger _instance;

    UIButton Close;

	// Use this for initialization
    void Awake()
    {
        _instance = this;
    }

	void Start () {
        // Path must match the hierarchy, otherwise this throws.
        Close = transform.Find("Panel/GiftBG/Close").GetComponent<UIButton>();
        // Bound by method name, so renaming OnClose silently unhooks the button.
        Close.onClick.Add(new EventDelegate(this, "OnClose"));
	}
	
    /// <summary>
    /// 退出该界面
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
