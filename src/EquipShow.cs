/*
 * An equipment purchase panel with four slots. On enable, it slides the four rows into view with
 * iTween. It then sets each slot's button from SaveLoad.equip: enabled and white if the slot is
 * unowned, disabled and gray if it is owned. A click with at least 500 gold spends the gold
 * through TopBar, saves the slot as owned and refreshes WeaponUI. A click with less gold opens the
 * top-up panel instead. OnClose only raises a flag. Update then slides the rows out, waits 0.3 s,
 * hands control to WeaponUI and the guide dialogue, and deactivates the panel.
 */
using UnityEngine;

public class EquipShow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static EquipShow _instance;
    UIButton btnEquip1, btnEquip2, btnEquip3, btnEquip4;
    UIButton btnClose;
    public GameObject dialogueUI;
    public GameObject topUpUI;
    /// <summary>
    /// isClose and timer drive the closing sequence in Update. A timer of 0 means the slide-out
    /// tweens have not been started yet.
    /// </summary>
    bool isClose = false;
    float timer;
    GameObject equip1, equip2, equip3, equip4;
    UIPlaySound btn1, btn2, btn3, btn4;
    void Awake()
    {
        _instance = this;
        btnEquip1 = transform.Find("1/ZB").GetComponent<UIButton>();
        btnEquip2 = transform.Find("2/ZB").GetComponent<UIButton>();
        btnEquip3 = transform.Find("3/ZB").GetComponent<UIButton>();
        btnEquip4 = transform.Find("4/ZB").GetComponent<UIButton>();
        btnClose = transform.Find("close").GetComponent<UIButton>();
        equip1 = transform.Find("1").gameObject;
        equip2 = transform.Find("2").gameObject;
        equip3 = transform.Find("3").gameObject;
        equip4 = transform.Find("4").gameObject;

        // These are the same "n/ZB" objects as the buttons. Their UIPlaySound clip is swapped on
        // each click before Play, so one component plays both the success and the failure sound.
        btn1 = transform.Find("1/ZB").GetComponent<UIPlaySound>();
        btn2 = transform.Find("2/ZB").GetComponent<UIPlaySound>();
        btn3 = transform.Find("3/ZB").GetComponent<UIPlaySound>();
        btn4 = transform.Find("4/ZB").GetComponent<UIPlaySound>();
    }
    void OnEnable()
    {
        // Resetting both fields matters when the panel is reopened after a close. Without it,
        // Update would see the old isClose and timer and hide the panel again at once.
        isClose = false;
        timer = 0;
        // Rows tween over 0.3 s to local x = -10, spaced 94 units apart vertically (128, 34, -60,
        // -154). Update reuses the same y values with x = 450 to slide them out.
        iTween.MoveTo(equip1, iTween.Hash("time", 0.3f, "position", new Vector3(-10, 128, 0), "islocal", true));
        iTween.MoveTo(equip2, iTween.Hash("time", 0.3f, "position", new Vector3(-10, 34, 0), "islocal", true));
        iTween.MoveTo(equip3, iTween.Hash("time", 0.3f, "position", new Vector3(-10, -60, 0), "islocal", true));
        iTween.MoveTo(equip4, iTween.Hash("time", 0.3f, "position", new Vector3(-10, -154, 0), "islocal", true));
        // An equip value of 0 means unowned: the button is clickable, white and shows the buy
        // label. Any nonzero value disables it, grays it and shows the owned label. The same test
        // repeats for slots 1 to 3.
        if (SaveLoad.equip[0] == 0)
        {
            btnEquip1.enabled=true;
            btnEquip1.GetComponent<UISprite>().color = Color.white;
            btnEquip1.transform.Find("Label").GetComponent<UILabel>().text = "装备";
        }
        else
        {
            btnEquip1.enabled = false;
            btnEquip1.GetComponent<UISprite>().color = Color.gray;
            btnEquip1.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        if (SaveLoad.equip[1] == 0)
        {
            btnEquip2.enabled = true;
            btnEquip2.GetComponent<UISprite>().color = Color.white;
            btnEquip2.transform.Find("Label").GetComponent<UILabel>().text = "装备";
        }
        else
        {
            btnEquip2.enabled = false;
            btnEquip2.GetComponent<UISprite>().color = Color.gray;
            btnEquip2.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        if (SaveLoad.equip[2] == 0)
        {
            btnEquip3.enabled = true;
            btnEquip3.GetComponent<UISprite>().color = Color.white;
            btnEquip3.transform.Find("Label").GetComponent<UILabel>().text = "装备";
        }
        else
        {
            btnEquip3.enabled = false;
            btnEquip3.GetComponent<UISprite>().color = Color.gray;
            btnEquip3.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        if (SaveLoad.equip[3] == 0)
        {
            btnEquip4.enabled = true;
            btnEquip4.GetComponent<UISprite>().color = Color.white;
            btnEquip4.transform.Find("Label").GetComponent<UILabel>().text = "装备";
        }
        else
        {
            btnEquip4.enabled = false;
            btnEquip4.GetComponent<UISprite>().color = Color.gray;
            btnEquip4.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
    }
    void Start()
    {
        // NGUI's EventDelegate finds the handler by its method-name string on this component.
        // Renaming OnEquip1..4 or OnClose would silently break the binding.
        btnEquip1.onClick.Add(new EventDelegate(this, "OnEquip1"));
        btnEquip2.onClick.Add(new EventDelegate(this, "OnEquip2"));
        btnEquip3.onClick.Add(new EventDelegate(this, "OnEquip3"));
        btnEquip4.onClick.Add(new EventDelegate(this, "OnEquip4"));
        btnClose.onClick.Add(new EventDelegate(this, "OnClose"));
    }
    void Update()
    {
        if (isClose == true)
        {
            // timer is exactly 0 only on the first frame after OnClose, so the slide-out tweens
            // start once. Later frames only accumulate time.
            if (timer == 0)
            {
                iTween.MoveTo(equip1, iTween.Hash("time", 0.3f, "position", new Vector3(450, 128, 0), "islocal", true));
                iTween.MoveTo(equip2, iTween.Hash("time", 0.3f, "position", new Vector3(450, 34, 0), "islocal", true));
                iTween.MoveTo(equip3, iTween.Hash("time", 0.3f, "position", new Vector3(450, -60, 0), "islocal", true));
                iTween.MoveTo(equip4, iTween.Hash("time", 0.3f, "position", new Vector3(450, -154, 0), "islocal", true));
            }
            timer += Time.deltaTime;
            // The wait matches the 0.3 s tween. At 60 fps, timer passes 0.3 after about 19 frames
            // of roughly 0.0167 s each.
            if (timer > 0.3f)
            {
                WeaponUI._instance.OnShow();
                
                // While the guide dialogue is open, closing the panel counts as a guide step. The
                // step counter is advanced before the next dialogue is shown.
                if (dialogueUI.activeSelf)
                {
                    SaveLoad.guide++;
                    DialogueUI._instance.Show();
                }
                // Deactivating stops Update. The next OnEnable clears isClose and timer.
                this.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Slot 1 costs a fixed 500 gold, and the check is inclusive: exactly 500 gold buys and leaves
    /// 0. The success branch uses btnAudio[0]. The failure branch uses btnAudio[1], sets
    /// TopUpUI.type to 1 and opens topUpUI. The chosen clip plays at the end in both cases.
    /// </summary>
    public void OnEquip1()
    {
        if (SaveLoad.gold >= 500)
        {
            btn1.audioClip = SoundUI._instance.btnAudio[0];
            TopBar._instance.OnGold(-500);
            // The owned flag is set in memory first, and then the slot index is passed to
            // SaveEquip.
            SaveLoad.equip[0] = 1; SaveLoad.SaveEquip(0);
            WeaponUI._instance.EquipShow();
            // These three lines mirror the owned state that OnEnable applies, so the button cannot
            // be clicked again while the panel stays open.
            btnEquip1.enabled = false;
            btnEquip1.GetComponent<UISprite>().color = Color.gray;
            btnEquip1.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        else
        {
            btn1.audioClip = SoundUI._instance.btnAudio[1];
            TopUpUI.type = 1;
            topUpUI.SetActive(true);
        }

        btn1.Play();
    }
    /// <summary>
    /// If the guide dialogue is active, slot 2 is granted with no gold check and no charge. The
    /// guide counter is then advanced and the next dialogue shown. Otherwise slot 2 behaves like
    /// slot 1.
    /// </summary>
    public void OnEquip2()
    {
        if (!dialogueUI.activeSelf)
        {
            if (SaveLoad.gold >= 500)
            {
                btn2.audioClip = SoundUI._instance.btnAudio[0];
                TopBar._instance.OnGold(-500);
                SaveLoad.equip[1] = 1; SaveLoad.SaveEquip(1);
                WeaponUI._instance.EquipShow();
                btnEquip2.enabled = false;
                btnEquip2.GetComponent<UISprite>().color = Color.gray;
                btnEquip2.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
            }
            else
            {
                btn2.audioClip = SoundUI._instance.btnAudio[1];
                TopUpUI.type = 1;
                topUpUI.SetActive(true);
            }
        }
        else
        {
            btn2.audioClip = SoundUI._instance.btnAudio[0];
            SaveLoad.equip[1] = 1; SaveLoad.SaveEquip(1);
            WeaponUI._instance.EquipShow();
            btnEquip2.enabled = false;
            btnEquip2.GetComponent<UISprite>().color = Color.gray;
            btnEquip2.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
            SaveLoad.guide++;
            DialogueUI._instance.Show();
        }
        btn2.Play();
    }
    /// <summary>
    /// Same flow as OnEquip1, for equip index 2.
    /// </summary>
    public void OnEquip3()
    {
        if (SaveLoad.gold >= 500)
        {
            btn3.audioClip = SoundUI._instance.btnAudio[0];
            TopBar._instance.OnGold(-500);
            SaveLoad.equip[2] = 1; SaveLoad.SaveEquip(2);
            WeaponUI._instance.EquipShow();
            btnEquip3.enabled = false;
            btnEquip3.GetComponent<UISprite>().color = Color.gray;
            btnEquip3.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        else
        {
            btn3.audioClip = SoundUI._instance.btnAudio[1];
            TopUpUI.type = 1;
            topUpUI.SetActive(true);
        }
        btn3.Play();
    }
    /// <summary>
    /// Same flow as OnEquip1, for equip index 3.
    /// </summary>
    public void OnEquip4()
    {
        if (SaveLoad.gold >= 500)
        {
            btn4.audioClip = SoundUI._instance.btnAudio[0];
            TopBar._instance.OnGold(-500);
            SaveLoad.equip[3] = 1; SaveLoad.SaveEquip(3);
            WeaponUI._instance.EquipShow();
            btnEquip4.enabled = false;
            btnEquip4.GetComponent<UISprite>().color = Color.gray;
            btnEquip4.transform.Find("Label").GetComponent<UILabel>().text = "已装备";
        }
        else
        {
            btn4.audioClip = SoundUI._instance.btnAudio[1];
            TopUpUI.type = 1;
            topUpUI.SetActive(true);
        }
        btn4.Play();
    }
    /// <summary>
    /// This does not hide anything directly. Update sees the flag on its next frame and runs the
    /// timed close.
    /// </summary>
    public void OnClose()
    {
        isClose = true;
    }
}
