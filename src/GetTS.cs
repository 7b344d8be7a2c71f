/*
 * A reward popup that shows the entries of the static, index-aligned arrays type and num one at a
 * time; callers fill them before enabling the object. On enable it shows entry 0, and if
 * TopBar._instance is null it also credits every nonzero entry to SaveLoad through OnSaveData.
 * BtnSure advances n to the next entry or, at the end, closes the popup and runs follow-up hooks.
 * OnDisable clears both arrays for the next use. AwardShow decides which of three sprite groups
 * (goods, weapon, role) and what label text to show. Any type not named in its switch is treated
 * as a 1-based weapon number.
 */
using System;
using UnityEngine;

public class GetTS : MonoBehaviour
{
    /// <summary>
    /// Each type entry is a reward name or a weapon number written as text, and the num entry at
    /// the same index is its amount. A num of 0 marks an unused slot.
    /// </summary>
    public static string[] type = new string[6];
    public static int[] num = new int[6];

    public GameObject tx_jb;
    public GameObject tx_zs;
    public GameObject dialogueUI;

    UILabel name;
    UISprite goods, weapon, role;
    /// <summary>
    /// n is the index of the entry currently shown, from 0 to 5.
    /// </summary>
    int n;
    AudioSource audio;
    public AudioClip audioClip;
    UIButton SureButton;
    void Awake()
    {
        audio = GetComponent<AudioSource>();
        name = transform.Find("bg/name").GetComponent<UILabel>();
        goods = transform.Find("bg/goods").GetComponent<UISprite>();
        weapon = transform.Find("bg/weapon").GetComponent<UISprite>();
        role = transform.Find("bg/role").GetComponent<UISprite>();
        SureButton = transform.Find("bg/sure").GetComponent<UIButton>();
    }
    void OnEnable()
    {
        n = 0;
        AwardShow(n);
        // Crediting happens here only when there is no TopBar instance. Every slot with a nonzero
        // num is credited, even one that comes after a zero slot. AwardShow has already run by
        // this point, so the display sees the state before the reward.
        if (TopBar._instance == null)
        {
            for (int i = 0; i < 6; i++)
            {
                if (num[i]!= 0)
                    OnSaveData(i);
            }
        }
        AudioShow();
    }
    /// <summary>
    /// Clearing all six slots stops a later opening from showing or crediting old rewards.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < num.Length; i++)
        {

            num[i] = 0;
        }
        for (int i = 0; i < type.Length; i++)
        {
            type[i] = null;
        }
        // Rewards may have changed counts that StrengthenUI shows, so its consumption display is
        // refreshed if that panel is open.
        if (TopBar._instance != null && TopBar._instance.strengthenUI.activeSelf)
        {
            StrengthenUI._instance.ConsumeUpDateShow();
        }
    }
    /// <summary>
    /// Hides all three sprite groups and then shows the one passed in, so exactly one is visible.
    /// </summary>
    void TypeShow(UISprite sprite)
    {
        goods.gameObject.SetActive(false);
        weapon.gameObject.SetActive(false);
        role.gameObject.SetActive(false);
        sprite.gameObject.SetActive(true);
    }
    /// <summary>
    /// The decision uses type[0], not the entry at n. The clip plays only when the first reward is
    /// neither gold nor diamond.
    /// </summary>
    void AudioShow()
    {
        audio.Stop();
        if (type[0] != ("金币") && type[0] != ("钻石"))
        {
            audio.clip = audioClip;
            audio.Play();
        }
        else
        {
            audio.Stop();
        }
        
    }
    /// <summary>
    /// The popup closes when n is 5, when the next slot's num is 0, or when num[0] is 0. Because n
    /// == 5 is tested first, num[n + 1] is never read past index 5. Example: with num = {100, 5, 0,
    /// …}, the first press moves n to 1 and the second press closes.
    /// </summary>
    public void BtnSure()
    {
        
        // Both effects are hidden on every press. AwardShow turns the matching one back on for a
        // gold or diamond entry.
        tx_jb.SetActive(false);
        tx_zs.SetActive(false);
        if (n == 5 || (num[n + 1] == 0 && n < 5) || num[0] == 0)
        {
            this.gameObject.SetActive(false);
            if (dialogueUI != null && dialogueUI.activeSelf)
            {
                SaveLoad.guide++;
                DialogueUI._instance.Show();
                dialogueUI.transform.Find("Sprite").gameObject.SetActive(true);
            }
            // Only when the first reward is exactly 2 diamonds and VersionMark.IS_SNIPER is set:
            // SaveLoad.isBoss decides whether ButtonClick or BossUI receives FailPush.
            if (type[0] == "钻石" && num[0] == 2)
            {
                if(!SaveLoad.isBoss && VersionMark.IS_SNIPER)
                ButtonClick._instance.FailPush();
                if (SaveLoad.isBoss && VersionMark.IS_SNIPER)
                BossUI._instance.FailPush();
            }
            // An n above 0 means more than one entry was stepped through, and then
            // ButtonClick.isSweep is cleared.
            if (n > 0)
            {
                ButtonClick.isSweep = false;
            }
            if (SMSsuccess.IsWeaponGiftBuy)
            {
                SMSsuccess._instance.OnGetWeapon(GiftWeaponShow.type, 0);
            }
            

            // The last step of closing runs every delegate in the GameConst.CapacityEnd list.
            EventDelegate.Execute(GameConst.CapacityEnd);
        }
        else
        {
            n++;

            AwardShow(n);
            AudioShow();

        }
    }
    /// <summary>
    /// Adds num[i] to the matching SaveLoad counter and saves it. The four equipment names set
    /// their slot to 1 whatever num is. Any name not listed reaches the default branch, so it must
    /// be a numeric weapon string for Int32.Parse.
    /// </summary>
    void OnSaveData(int i)
    {
        switch (type[i])
        {
            case "金币":
                SaveLoad.gold+=num[i];SaveLoad.SaveGold();
                break;
            case "钻石":
                SaveLoad.diamond+=num[i];SaveLoad.SaveDiamond();
                break;
            case "手雷":
                SaveLoad.Grenades+=num[i];SaveLoad.SaveGrenades();
                break;
            case "火力压制":
                SaveLoad.Airstrike+=num[i];SaveLoad.SaveAirstrike();
                break;
            case "医疗包":
                SaveLoad.Medikit+=num[i];SaveLoad.SaveMedikit();
                break;
            case "强化芯片":
                SaveLoad.chip+=num[i];SaveLoad.SaveChip();
                break;
            case "扫荡券":
                SaveLoad.SDJ+=num[i];SaveLoad.SaveSDJ();
                break;
            case "战术头盔":
                SaveLoad.equip[0] = 1;SaveLoad.SaveEquip(0);
                break;
            case "战术手套":
                SaveLoad.equip[1] = 1;SaveLoad.SaveEquip(1);
                break;
            case "战术护甲":
                SaveLoad.equip[2] = 1;SaveLoad.SaveEquip(2);
                break;
            case "战术战靴":
                SaveLoad.equip[3] = 1;SaveLoad.SaveEquip(3);
                break;
            default://枪
                // Ten or more pieces of a weapon whose column 7 is still 0 are turned into the
                // weapon itself, and the pieces are not added. Example: type "3" with num 10 and
                // weapon[2,7] == 0 calls SaveWeapon(3, 7, 1). If weapon[2,7] is nonzero,
                // weaponDebris[2] gains 10 instead.
                if (num[i] >= 10)
                {
                    if (SaveLoad.weapon[Int32.Parse(type[i]) - 1, 7] == 0)
                    {
                        SaveLoad.SaveWeapon(Int32.Parse(type[i]), 7, 1);
                    }
                    else
                    {
                        SaveLoad.weaponDebris[Int32.Parse(type[i]) - 1] += num[i];
                        SaveLoad.SaveWeaponDebris(Int32.Parse(type[i]) - 1);
                    }
                }
                else
                {
                    SaveLoad.weaponDebris[Int32.Parse(type[i]) - 1] += num[i];
                    SaveLoad.SaveWeaponDebris(Int32.Parse(type[i]) - 1);
                }
                break;
        }
    }
    void AwardShow(int i)
    {
        switch (type[i])
        {
            case "金币":
                OnGetRewardsObject(num[i], type[i]);
                // Overrides the sprite name that OnGetRewardsObject just set from the type.
                goods.spriteName = "金币1";
                tx_jb.SetActive(true);
                break;
            case "钻石":
                OnGetRewardsObject(num[i], type[i]);
                tx_zs.SetActive(true);
                break;
            case "医疗包":
                OnGetRewardsObject(num[i], type[i]);
                // Overrides the atlas-based size that OnGetRewardsObject just applied.
                goods.width = 116;
                goods.height = 126;
                break;
            case "扫荡卷":
            case "扫荡券":
            case "手雷":
            case "火力压制":
            case "体力":
            case "强化芯片":
                OnGetRewardsObject(num[i], type[i]);
                break;
            case "战术头盔"://装备
                OnGetRewardsObject(num[i], type[i]);
                break;
            case "战术手套":
                OnGetRewardsObject(num[i], type[i]);
                break;
            case "战术护甲":
                OnGetRewardsObject(num[i], type[i]);
                break;
            case "战术战靴":
                OnGetRewardsObject(num[i], type[i]);
                break;
            // Role rewards show a fixed display name and sprite, and num is not shown.
            case "男角色":
                TypeShow(role);
                name.text = "铁血雄鹰";
                role.spriteName = "1";
                break;
            case "女角色":
                TypeShow(role);
                name.text = "烈焰玫瑰";
                role.spriteName = "2";
                break;
            default://枪
                // The weapon number is 1-based, so weapon "1" reads weaponName[0].
                OnGetRewardsWeapon(SaveLoad.weaponName[Int32.Parse(type[i]) - 1], num[i], type[i]);
                break;
        }
    }
    /// <summary>
    /// If TopBar exists, the label reads "X n" for one item and uses the piece wording for more. If
    /// TopBar is absent, the piece wording is used, except that ten or more of a weapon with column
    /// 7 still 0 shows as "X1". That matches OnSaveData granting the weapon itself in that case.
    /// </summary>
    void OnGetRewardsWeapon(string _name, int _num, string _type)
    {
        TypeShow(weapon);
        if (TopBar._instance != null)
        {
            name.text = "【"+_name+"】" + "X" + _num;
            if (_num > 1)
            {
                name.text = "【"+_name+"】" + "组件" + " X" + _num;
            }
        }
        else
        {
            name.text = "【" + _name + "】" + "组件" + " X" + _num;
            if (_num >= 10)
            {
                if (SaveLoad.weapon[Int32.Parse(_type) - 1, 7] == 0)
                {
                    _num = 1;
                    name.text = "【" + _name + "】" + "X" + _num;
                }
                else
                {
                    name.text = "【" + _name + "】" + "组件" + " X" + _num;
                }
            }

        }
        // Weapon sprites are named by the weapon number string.
        weapon.spriteName = _type;
    }
    /// <summary>
    /// The label uses the original type name. The four equipment names are then mapped to
    /// img_zb1..img_zb4 sprite names, and any other type is used directly as the sprite name. The
    /// sprite is resized to its atlas dimensions.
    /// </summary>
    void OnGetRewardsObject(int _num, string _type)
    {
        TypeShow(goods);
        name.text = "【" + _type + "】" + " X" + _num;
        switch (_type)
        {
            case "战术头盔":
                _type = "img_zb1";
                break;
            case "战术手套":
                _type = "img_zb2";
                break;
            case "战术护甲":
                _type = "img_zb3";
                break;
            case "战术战靴":
                _type = "img_zb4";
                break;
        }
        goods.spriteName = _type;
        goods.width = goods.GetAtlasSprite().width;
        goods.height = goods.GetAtlasSprite().height;
    }



}
