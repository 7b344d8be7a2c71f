/*
 * Builds and shows a roster of ten PvP entries held in the static persondata array, which
 * PersonManger also writes avatar names into. When IsPvPload is false, ReandJson fills the roster
 * with random names and opponents, slot 0 is overwritten with the player, and the personReand
 * slots under Grid are shown. When IsPvPload is true, the stored roster is shown through the
 * personShow slots under GridSure instead. OnDisable sets IsPvPload, so the next Start skips
 * regeneration and shows the stored roster.
 */
using UnityEngine;

public class CharacterManger : MonoBehaviour 
{
    public static CharacterManger _instance;
    public static PlayerPVPData[] persondata = new PlayerPVPData[10];
    public PersonManger[] personReand;
    public PersonManger[] personShow;
    public static bool IsPvPload = false;
    private GameObject grid;
    private GameObject gridsure;
    private PersonManger go;

	void Awake () 
    {
        _instance = this;
	}
	void Start () 
    {
        // ReandJson runs before the flag is decided, so a fresh roster exists even when the flag
        // then flips to true.
        if (!IsPvPload)
        {
            ReandJson();
        }
        // The flag stays false only for a fresh load reached from the UI. A fresh load without
        // FromUI regenerates the data and goes straight to the GridSure view.
        if(!IsPvPload && GameConst.FromUI)
        {
            IsPvPload = false;
        }
        else 
        {
            IsPvPload = true;
        }
        grid = transform.Find("Grid").gameObject;
        gridsure = transform.Find("GridSure").gameObject;
        for(int i = 0;i < persondata.Length;i ++)
        {
            if(!IsPvPload)
            {
                grid.gameObject.SetActive(true);
                if (i == 0)
                {
                    // Slot 0 always belongs to the player, so its avatar, name and weapon come
                    // from SaveLoad rather than the random table.
                    persondata[0].TX = "img_topbar_tx" + SaveLoad.txNum;

                    persondata[0].Name = SaveLoad.roleName;

                    // The table row is replaced by its Clone result before the weapon fields are
                    // set.
                    persondata[0].EnemyData = persondata[0].EnemyData.Clone();
                    persondata[0].EnemyData.WeaponID = SaveLoad.useWeapon1;
                    // The weaponStar index is the weapon ID minus 1, so weapon 3 reads
                    // weaponStar[2].
                    persondata[0].EnemyData.Nowintensify = SaveLoad.weaponStar[SaveLoad.useWeapon1 - 1];
                    personReand[0].shu = 0;
                    personReand[0].OnShowPerson(persondata[0].TX);
                    personReand[0].OnShowPersonName(persondata[0].Name);
                }
                else
                {
                    personReand[i].shu = i;
                }
            }
            else
            {
                gridsure.gameObject.SetActive(true);
                personShow[i].shu = i;
                // A slot whose avatar was never set falls back to avatar 2.
                if (persondata[i].TX == null)
                {
                    persondata[i].TX = "img_topbar_tx" + 2;
                }
                personShow[i].OnShowPerson(persondata[i].TX);
                personShow[i].OnShowPersonName(persondata[i].Name);
            }
        }      
	}
    void OnDisable()
    {
        IsPvPload = true;
    }
	void Update () 
    {
		
	}
    /// <summary>
    /// The default index 0 returns the player's own slot.
    /// </summary>
    public PlayerPVPData OnGetPersonData(int i = 0)
    {
        return persondata[i];
    }
    public void ReandJson()
    {
        int minid = 0;
        int maxid = 0;
        LoaderLib.Datas.Hash<PlayerPVPName> playerpvpname = LoaderLib.Datas.Hash<PlayerPVPName>.LoadFromCache("PersonData");
        LoaderLib.Datas.Hash<PlayerPVPEnemyData> playerpvpenemydata = LoaderLib.Datas.Hash<PlayerPVPEnemyData>.LoadFromCache("PKAIData");
        // Finds the first run of rows whose LV equals PKLevel + 1: minid is its first row and
        // maxid is the first row after it. For example, with rows 5 to 8 matching and row 9 not,
        // minid is 5 and maxid is 9.
        for (int i = 1; i < playerpvpenemydata.data.Count; i++)
        {
            if ((playerpvpenemydata.GetDataByID(i) as PlayerPVPEnemyData).LV == SaveLoad.PKLevel + 1)
            {
                if (minid == 0)
                {
                    minid = i;
                }
            }
            else
            {
                if (minid != 0)
                {
                    maxid = i;
                    break;
                }
            }
        }
        if (minid == 0)
        {
            minid = 1;
        }
        if (maxid == 0)
        {
            maxid = playerpvpenemydata.data.Count;
        }
        for (int i = 0; i < persondata.Length; i++)
        {
            persondata[i] = new PlayerPVPData();
            // Name1 and Name2 come from two independent random rows. The integer Random.Range
            // excludes its upper bound, so the row with ID Count is never picked.
            string Name1 = (playerpvpname.GetDataByID(Random.Range(1, playerpvpname.data.Count)) as PlayerPVPName).Name1;
            string Name2 = (playerpvpname.GetDataByID(Random.Range(1, playerpvpname.data.Count)) as PlayerPVPName).Name2;
            persondata[i].Name = Name1 + Name2;
            // A run reaching the table end extends to the last row; with no match, any row but 0.
            persondata[i].EnemyData = playerpvpenemydata.GetDataByID(Random.Range(minid, maxid)) as PlayerPVPEnemyData;
        }

    } 
}
