/*
 * Shows and grants the award picked by AwardDate.Select whenever the award panel is enabled, and
 * closes the panel on confirmation. Show looks up selectID in AwardDate.awardList and branches by
 * ID range: 1–16 are weapons, above 42 are weapon components, and the rest are resources credited
 * through TopBar by award name. OnSure notifies SMSsuccess depending on the PK screen and the ad
 * flag, then hides the effects and the panel.
 */
using UnityEngine;
using System.Collections.Generic;

//奖励界面
public class AwardUI : MonoBehaviour {
    /// <summary>
    /// Written by AwardDate.Select and read by Show each time the panel is enabled.
    /// </summary>
    public static int selectID = 0;

    public GameObject boxEffects;

    private UIButton btnSure;
    /// <summary>
    /// 物品 UI
    /// </summary>
    private UISprite goods;
    /// <summary>  
    /// 物品资源
    /// </summary>
    private UISprite goods1;
    private UILabel name;

    private AudioSource audio;
    public AudioClip clip;
	private GameObject fx_jb;
	private GameObject fx_zs;

    private static Dictionary<string, int> sm;

    void Awake() {
        btnSure = transform.Find("bg/sure").GetComponent<UIButton>();
        goods = transform.Find("bg/goods").GetComponent<UISprite>();
        goods1 = transform.Find("bg/Sprite").GetComponent<UISprite>();
        name = transform.Find("bg/name").GetComponent<UILabel>();
        audio = GetComponent<AudioSource>();
		fx_jb = transform.Find ("FX_JB").gameObject;
		fx_zs = transform.Find ("FX_ZS").gameObject;
        btnSure.onClick.Add(new EventDelegate(this, "OnSure"));
    }

    void OnEnable() {
        // Show grants the award as well as displaying it, so every enable credits selectID again.
        Show();
        if (SaveLoad.weapon[1, 7] == 0 && selectID == 2) {
            audio.clip = clip;
            audio.Play();
        }
    }

    private void Show() {
        // Only the first row with a matching ID is used; if none matches, nothing is granted and
        // the widgets keep their previous content.
        foreach (AwardAttribute aa in AwardDate.awardList) {
            if (selectID == aa.ID) {
                //组件
                if (selectID <= 16) {
                    goods.gameObject.SetActive(true);
                    goods.spriteName = aa.ID + "";
                    goods1.gameObject.SetActive(false);
                    //如果没有这把枪
                    if (SaveLoad.weapon[selectID - 1, 7] == 0) {
                        // An unowned weapon is unlocked, saved, announced with the clip and passed
                        // to SMSsuccess, while an already owned one yields a single component
                        // instead.
                        SaveLoad.weapon[selectID - 1, 7] = 1;
                        WeaponData._intance.UpdateHave();
                        SaveLoad.SaveWeapon(selectID, 7, 1);
                        name.text = "【" + aa.Award + "】 X1";
                        audio.clip = clip;
                        audio.Play();
                        SMSsuccess._instance.OnRoleWeapon(selectID);
                    }
                    //如果拥有这把枪
                    else if (SaveLoad.weapon[selectID - 1, 7] == 1) {
                        SaveLoad.weaponDebris[selectID - 1]++;
                        SaveLoad.SaveWeaponDebris(selectID - 1);
                        name.text = "【" + aa.Award + "】组件 X1";
                        audio.Stop();
                    }
                }
                //碎片
                else if (selectID > 42) {
                    goods.gameObject.SetActive(true);
                    goods.spriteName = (aa.ID - 42) + "";
                    goods1.gameObject.SetActive(false);
                    // Component IDs sit 42 above the weapon number, so ID 45 adds three components
                    // to debris index 2 and shows sprite 3.
                    SaveLoad.weaponDebris[selectID - 43] += 3;
                    SaveLoad.SaveWeaponDebris(selectID - 43);
                    name.text = "【" + aa.Award + "】组件 X3";
                    audio.Stop();
                }
                //其他
                else {
                    audio.Stop();
                    goods1.gameObject.SetActive(true);
                    goods1.spriteName = aa.Award;
                    goods.gameObject.SetActive(false);
                    // The award name selects the TopBar credit; a name not listed here still shows
                    // its sprite and label but credits nothing.
                    switch (aa.Award) {
                        case "金币":
                            goods1.spriteName = "金币1";
                            fx_jb.SetActive(true);
                            TopBar._instance.OnGold(aa.Num);
                            break;
                        case "钻石":
						fx_zs.SetActive(true);
                            TopBar._instance.OnDiamond(aa.Num);
                            break;
                        case "体力":
                            TopBar._instance.OnEnergy(aa.Num);
                            break;
                        case "手雷":
                            TopBar._instance.OnGrenades(aa.Num);
                            break;
                        case "医疗包":
                            TopBar._instance.OnMedikit(aa.Num);
                            break;
                        case "火力压制":
                            TopBar._instance.OnAirstrike(aa.Num);
                            break;
                        case "强化芯片":
                            TopBar._instance.OnChip(aa.Num);
                            break;
                        case "扫荡券":
                            TopBar._instance.OnSDJ(aa.Num);
                            break; 
                    }
                    //改变图片大小
                    goods1.width = goods1.GetAtlasSprite().width;
                    goods1.height = goods1.GetAtlasSprite().height;
                    if (aa.Award == "医疗包") {
                        goods1.width = 116;
                        goods1.height = 126;
                    }
                    name.text = "【" + aa.Award + "】 X" + aa.Num;
                }
                return;
            }
        }
    }

    void OnSure() {
        // The ad flag is cleared before its call, so a later confirm does not report the ad again.
        if (PKManager._instance != null && PKManager._instance.gameObject.activeSelf) {
            SMSsuccess._instance.OnTableCall(2);
        }
        if (LuckyDrawUI.ADSHOW) {
            LuckyDrawUI.ADSHOW = false;
            SMSsuccess._instance.OnTableCall(3);
        }
		fx_jb.SetActive (false);
		fx_zs.SetActive (false);
        gameObject.SetActive(false);
        if (boxEffects != null) {
            boxEffects.SetActive(false);
        }
    }
}
