/*
 * Drives a character-creation panel: the player picks a male or female role, gets a random name
 * built from a name table loaded once in Awake, and confirms it. The chosen sex is kept in
 * SaveLoad.sex (1 or 2) and doubles as the column index into that table, so every click handler
 * reads or changes it. Confirming checks the name against RoleData.prohibt and a length limit,
 * then saves the choice and either starts the first level or returns to the main face. A rejected
 * name shows the ts tooltip, which Update hides after two seconds.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class CreateRoleUI : MonoBehaviour
{
    public GameObject mainface;
    private GameObject ts;

    private UIButton btnBoy, btnGirl, btnRandom, btnSure;
    private UISprite boySprite, girlSprite, boyName,girlName;
    private UILabel nameLabel;
    private float time;
    private bool isTS;
    /// <summary>
    /// Row is the ID from the JSON file; column 0 holds the surname, 1 the male given name and 2
    /// the female given name, so columns 1 and 2 line up with SaveLoad.sex. An ID outside 0..102
    /// throws in ReandJson.
    /// </summary>
    private string[,] name = new string[103, 3];

    void Awake()
    {
        ReandJson();
        ts = transform.Find("ts").gameObject;
        btnBoy = transform.Find("Boy").GetComponent<UIButton>();
        btnGirl = transform.Find("Girl").GetComponent<UIButton>();
        btnRandom = transform.Find("BG/Name/Random").GetComponent<UIButton>();
        btnSure = transform.Find("BG/Sure").GetComponent<UIButton>();
        boySprite = transform.Find("Boy/Role").GetComponent<UISprite>();
        girlSprite = transform.Find("Girl/Role").GetComponent<UISprite>();
        boyName = transform.Find("Boy/Role/BG/Sex").GetComponent<UISprite>();
        girlName = transform.Find("Girl/Role/BG/Sex").GetComponent<UISprite>();
        nameLabel = transform.Find("BG/Name/Name").GetComponent<UILabel>();

        // NGUI binds these handlers by method name, so renaming OnBoyClick and the others breaks
        // the buttons silently.
        EventDelegate eventBoy = new EventDelegate(this, "OnBoyClick");
        btnBoy.onClick.Add(eventBoy);
        EventDelegate eventGirl = new EventDelegate(this, "OnGirlClick");
        btnGirl.onClick.Add(eventGirl);
        EventDelegate eventRandom = new EventDelegate(this, "OnRandomClick");
        btnRandom.onClick.Add(eventRandom);
        EventDelegate eventSure = new EventDelegate(this, "OnSureClick");
        btnSure.onClick.Add(eventSure);
    }

    void OnEnable()
    {
        // Forcing sex to 1 first makes OnGirlClick's guard pass, so each time the panel is enabled
        // it animates to the female role and rerolls the name.
        SaveLoad.sex = 1;
        OnRandomClick();
        OnGirlClick();

        boySprite.color = Color.gray;
        girlSprite.color = Color.white;
    }

    void Update()
    {
        // isTS and time form a two-second timer started by OnSureClick; resetting time there
        // restarts it on repeated failures.
        if (isTS)
        {
            time += Time.deltaTime;
            if (time > 2)
            {
                ts.SetActive(false);
                isTS = false;
            }
        }
    }

    private void ReandJson()
    {
        // Expects a text asset whose JSON is an array of objects with ID, Xing, MingM and MingW
        // fields.
        string contents = Resources.Load("sniper_custom_name").ToString();
        JSONNode textnames = JSON.Parse(contents);

        JSONArray jsonArray = textnames.AsArray;
        foreach (JSONNode node in jsonArray)
        {
            name[node["ID"].AsInt, 0] = (string)node["Xing"];
            name[node["ID"].AsInt, 1] = (string)node["MingM"];
            name[node["ID"].AsInt, 2] = (string)node["MingW"];
        }
    }

    void OnBoyClick()
    {
        // Acts only when switching from female, so clicking the already selected role does not
        // retween or reroll.
        if (SaveLoad.sex == 2)
        {
            // Raises the selected role's sprite above the other; the name sprite depths keep both
            // labels above their role images.
            boySprite.depth = 28;
            boyName.depth = 30;
            girlSprite.depth = 27;
            girlName.depth = 30;

            iTween.ScaleTo(boySprite.gameObject, new Vector3(1f, 1f, 1f), 0.3f);
            boySprite.color = Color.white;
            iTween.ScaleTo(girlSprite.gameObject, new Vector3(1f, 1f, 1f), 0.3f);
            girlSprite.color = Color.gray;
            SaveLoad.sex = 1;
            OnRandomClick();
        }
    }

    void OnGirlClick()
    {
        if (SaveLoad.sex == 1)
        {
            boySprite.depth = 28;
            boyName.depth = 28;
            girlSprite.depth = 29;
            girlName.depth = 32;

            iTween.ScaleTo(boySprite.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.3f);
            boySprite.color = Color.gray;
            iTween.ScaleTo(girlSprite.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.3f);
            girlSprite.color = Color.white;
            SaveLoad.sex = 2;
            OnRandomClick();
        }
    }

    void OnRandomClick()
    {
        // The int overload of Random.Range excludes the max, so both indices fall in 1..100 and
        // row 0 is never picked. For example, a = 7 and b = 42 with sex 2 give surname 7 followed
        // by female given name 42.
        int a = Random.Range(1, 101);
        int b = Random.Range(1, 101);

        nameLabel.text = name[a, 0] + name[b, SaveLoad.sex];
    }

    void OnSureClick()
    {
        int a = 0;
        // Stops at the first prohibited word found anywhere in the name, compared
        // case-insensitively; a is -1 only if every entry misses.
        for (int i = 0; i < RoleData.prohibt.Count; i++)
        {
            string nameLabel_Text = nameLabel.text.ToLower();
            string RoleData_prohibt = RoleData.prohibt[i].ToLower();

            a = nameLabel_Text.IndexOf(RoleData_prohibt);
            if (a != -1)
                break;
        }

        if (a == -1)
        {
            // Names of at most five characters pass, so a surname plus given name longer than that
            // is rejected.
            if (nameLabel.text.Length < 6)
            {
                // Clip 0 is the success sound and clip 1 the failure sound; whichever is set is
                // played once at the end of the method.
                btnSure.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[0];

                // Each sex gets its own avatar number (5 for male, 1 for female) and marks its own
                // role slot (index 0 or 1) with the value 2.
                if (SaveLoad.sex == 1)
                {
                    SaveLoad.txNum = 5;
                    TopBar._instance.TXShow(5);
                    SaveLoad._instance.SaveSex();
                    SaveLoad._instance.SaveTX();
                    SaveLoad.role[0] = 2;
                    SaveLoad._instance.SaveRole(0, 2);
                }

                if (SaveLoad.sex == 2)
                {
                    SaveLoad.txNum = 1;
                    TopBar._instance.TXShow(1);
                    SaveLoad._instance.SaveSex();
                    SaveLoad._instance.SaveTX();
                    SaveLoad.role[1] = 2;
                    SaveLoad._instance.SaveRole(1, 2);
                }

                SaveLoad.roleName = nameLabel.text;
                SaveLoad.isSelectRole = true;

                // Only a player on the first level at guide step -2 is sent straight into the game
                // scene; the event 71-A is logged just once, guarded by GuideOpenPeople[0].
                if (SaveLoad.Levels_NowGKStart == 1 && SaveLoad.guide == -2)
                {
                    if (SaveLoad.GuideOpenPeople[0] == 0)
                    {
                        GameUtils.DCEvent_OnEvent("71-A", "1");
                        SaveLoad.GuideOpenPeople[0] = 1;
                        SaveLoad._instance.SaveGuideOpenPeople(0);
                    }
                    GameUtils.DCLevels_begin("72-A");
                    SaveLoad.guide++;
                    LogoManger.KAI = true;
                    LogoManger.isMain = true;

                    LoadScreen loadScreen = transform.root.GetComponent<LoadScreen>();
                    GameConst.FromUI = true;
                    GameConst.showMapIndex = 0;
                    GameConst.showWaveIndex = 1;
                    GameConst.playerIsMale = SaveLoad.sex == 1 ? true : false;
                    // The scene name is built from ButtonClick.Level_Z, for example map1 when it
                    // is 1.
                    loadScreen.ScreenName = "map" + ButtonClick.Level_Z;
                    loadScreen.LoadGameScreen();
                }
                else
                {
                    gameObject.SetActive(false);
                    mainface.SetActive(true);
                }

                // Runs on both branches, so the name is shown and saved whether the game scene
                // loads or the main face opens.
                TopBar._instance.NameShow();
                SaveLoad._instance.SavePlayerName();
            }
            else
            {
                btnSure.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
                time = 0;
                ts.transform.Find("Label").GetComponent<UILabel>().text = "名字过长，请重命名！";
                ts.SetActive(true);
                isTS = true;
            }
        }
        else
        {
            btnSure.gameObject.GetComponent<UIPlaySound>().audioClip = SoundUI._instance.btnAudio[1];
            time = 0;
            ts.transform.Find("Label").GetComponent<UILabel>().text = "存在非法字符！";
            ts.SetActive(true);
            isTS = true;
        }

        btnSure.gameObject.GetComponent<UIPlaySound>().Play();
    }

    IEnumerator Show(UISprite go, Color color)
    {
        // The 0.3 second wait matches the iTween scale duration used by the role click handlers.
        yield return new WaitForSeconds(0.3f);
        go.color = color;
    }
}
