/*
 * Runs a screen driven by the shared guide step and star tables held in SaveLoad. Enabling it
 * opens the dialogue or hides a background for certain steps, and Update checks guide and star
 * values each frame to set a new step, save it and return through TopBar. StartGame swaps this
 * screen for the weapon screen. SDKai opens the SD panel only when all three star entries for the
 * selected level are nonzero, otherwise it shows the TS prompt, which Update hides after two
 * seconds.
 */
using System;
using UnityEngine;

public class ButtonMain : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach this
    /// component.
    /// </summary>
    public static ButtonMain _instance;
    public GameObject weaponUI;
    public GameObject SD;
    public GameObject dialogueUI;
    /// <summary>
    /// Found by path in Awake; if that child is missing, Find returns null and the .gameObject
    /// access throws.
    /// </summary>
    GameObject bg;
    public GameObject storeUI;
    public GameObject giftPrompt;
    public GameObject diamondPopup;
    void Awake()
    {
        _instance = this;
        bg = transform.Find("GK/QY/Bg0").gameObject;
    }
    void OnEnable()
    {
        SaveLoad.isPK = false;
        if (SaveLoad.guide == 5 || SaveLoad.guide == 17)
        {
            dialogueUI.SetActive(true);
        }
        if (SaveLoad.guide == 20)
        {
            bg.SetActive(false);
        }
    }
    /// <summary>
    /// Goes false once the step-36 dialogue opens, so Update opens it at most once per component;
    /// GUO does not reset it.
    /// </summary>
    private bool isOpen = true;
    void Start()
    {
    }
    float time;
    // Update is called once per frame
    void Update()
    {
        // While guide is 9 or 20 this returns through TopBar on every frame; step 20 also saves
        // the guide and hides the background.
        if (SaveLoad.guide == 9 || SaveLoad.guide == 20)
        {
            if (SaveLoad.guide == 20)
            {
                SaveLoad._instance.SaveGuide();
                bg.SetActive(false);
            }
            TopBar._instance.OnReturnClick();
        }
        // Applies when either start counter equals 6; if isCJ is zero, isSD is nonzero and the SD
        // panel is hidden, the guide becomes step 30, is saved and the screen returns.
        if (SaveLoad.Levels_NowGKStart == 6 || SaveLoad.Levels_NowGKStart1 == 6)
        {
            if (SaveLoad.isCJ == 0 && SaveLoad.isSD != 0 && !SD.activeSelf)
            {
                SaveLoad.guide = 30;
                SaveLoad._instance.SaveGuide();
                TopBar._instance.OnReturnClick();
            }
        }
        // Because && binds tighter than ||, this holds when all three row-0 entries of either
        // Xingxing or Xingxing1 are nonzero and isSD is zero.
        if (SaveLoad.Xingxing[0, 1] != 0 && SaveLoad.Xingxing[0, 2] != 0 && SaveLoad.Xingxing[0, 0] != 0 && SaveLoad.isSD == 0 ||
            SaveLoad.Xingxing1[0, 1] != 0 && SaveLoad.Xingxing1[0, 2] != 0 && SaveLoad.Xingxing1[0, 0] != 0 && SaveLoad.isSD == 0)
        {
            if (isOpen && SaveLoad.interfaceJump != 3 && !ButtonClick.isSweep)
            {
                SaveLoad.guide = 36;
                SaveLoad._instance.SaveGuide();
                dialogueUI.SetActive(true);
                isOpen = false;
            }
        }
        // TS hides once the accumulated time exceeds 2 seconds, which is roughly 120 frames at 60
        // fps.
        if (transform.Find("TS").gameObject.activeSelf)
        {
            time += Time.deltaTime;
            if (time > 2f)
            {
                transform.Find("TS").gameObject.SetActive(false);
                time = 0;
            }
        }
    }
    void StarKai()
    {
        StartGame();
        // The time fields are saved when the month, day or minute differs from the stored value;
        // minutes and seconds are saved only while energy is nonzero.
        if (System.DateTime.Now.Month != SaveLoad.month || System.DateTime.Now.Day != SaveLoad.day || System.DateTime.Now.Minute != SaveLoad.Minute)
        {
            SaveLoad._instance.SaveYear();
            SaveLoad._instance.SaveMonth();
            SaveLoad._instance.SaveDay();
            SaveLoad._instance.SaveHour();
            if (SaveLoad.energy != 0)
            {
                SaveLoad._instance.SaveMinutes();
                SaveLoad._instance.SaveSecond();
            }
        }
    }
    public void StartGame()
    {
        // If the dialogue is showing, the guide step goes up by one and the dialogue closes before
        // the screen switch.
        if (dialogueUI.activeSelf)
        {
            SaveLoad.guide++;
            dialogueUI.SetActive(false);
        }
        weaponUI.SetActive(true);
        gameObject.SetActive(false);
        TopBar._instance.OnConv(gameObject, weaponUI);
    }

    void SDKai()
    {
        // isDifficulty chooses which star table is checked; Level_G is 1-based, so level 1 reads
        // row 0.
        if (!SaveLoad.isDifficulty)
        {
            if (SaveLoad.Xingxing[ButtonClick.Level_G - 1, 0] != 0 && SaveLoad.Xingxing[ButtonClick.Level_G - 1, 1] != 0 && SaveLoad.Xingxing[ButtonClick.Level_G - 1, 2] != 0)
            {
                // btnAudio[0] plays when all stars are present and btnAudio[1] when any is
                // missing.
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().Play();
                SD.gameObject.SetActive(true);
                SDManger._instance.Xia();
                // When isSD is zero, guide step 39 is set and the dialogue is opened; this step is
                // not saved here.
                if (SaveLoad.isSD == 0)
                {
                    SaveLoad.guide = 39;
                    dialogueUI.SetActive(true);
                }
            }
            else
            {
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().Play();
                transform.Find("TS").gameObject.SetActive(true);
            }
        }
        else
        {
            if (SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 0] != 0 && SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 1] != 0 && SaveLoad.Xingxing1[ButtonClick.Level_G - 1, 2] != 0)
            {
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().Play();
                SD.gameObject.SetActive(true);
                SDManger._instance.Xia();
                if (SaveLoad.isSD == 0)
                {
                    SaveLoad.guide = 39;
                    dialogueUI.SetActive(true);
                }
            }
            else
            {
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                transform.Find("GK/SD").gameObject.GetComponent<UIPlaySound>().Play();
                transform.Find("TS").gameObject.SetActive(true);
            }
        }

    }
    public void GuideSD()
    {
        // Opens the SD panel as SDKai does but skips the star check, then advances the dialogue.
        SD.gameObject.SetActive(true);
        SDManger._instance.Xia();
        DialogueUI._instance.OnNext();
    }
    public void GUO()
    {
        ButtonClick.IsOpen = true;
        // Deactivating and then reactivating makes OnEnable run again, which resets isPK and
        // repeats its guide checks.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
