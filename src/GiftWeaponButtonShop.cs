using UnityEngine;

/// <summary>
/// Shop button for weapon gift packs, type 4 to 6.
/// </summary>
public class GiftWeaponButtonShop : MonoBehaviour {
    public int type;
    private UIButton Buy;
    private int[] needDiamond = new int[]{ 200,300,400};
	void Start () 
    {
        Buy = transform.GetComponent<UIButton>();
        Buy.onClick.Add(new EventDelegate(this, "OnBuy"));
	}
    private void OnBuy()
    {       
        // The price is needDiamond[type - 4], so 4, 5, 6 cost 200, 300, 400; any other type is out
        // of range.
        SMSsuccess._instance.OnGiftWeaponBuy(type, needDiamond[type - 4]);
        if(giftShopManger._instance != null && giftShopManger._instance.gameObject.activeSelf)
        {
            giftShopManger._instance.OnClose();
        }
    }
}
