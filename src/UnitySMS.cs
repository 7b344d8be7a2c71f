/*
 * Clicking sends a purchase id as a string to SMSsuccess; when the gift prompt is showing, its
 * current gift number picks the id first and the prompt is hidden.
 */
using UnityEngine;

public class UnitySMS : MonoBehaviour {

    public int SMSid;
    public GameObject giftPrompt;

    private void OnClick()
    {
        if (giftPrompt != null && giftPrompt.activeSelf)
        {
            // A gift number outside 1..4 keeps whatever SMSid already holds.
            switch (GiftPrompt.giftNum)
            {
                case 1:
                    SMSid = 160;
                    break;
                case 2:
                    SMSid = 170;
                    break;
                case 3:
                    SMSid = 180;
                    break;
                case 4:
                    SMSid = 19;
                    break;
            }
            giftPrompt.SetActive(false);
        }
        SMSsuccess._instance.OnIOSCall("" + SMSid);
    }
}
