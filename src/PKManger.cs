/*
 * Shows the player's model with both equipped weapons on the PK screen, spawning it on each enable
 * and destroying it on disable. Awake caches the box-slot, button and power-label references and
 * reads box types and durations from CarePackageType into private tables. Start binds the three
 * buttons by method name.
 */
using UnityEngine;
using SimpleJSON;
using LitJson;

public class PKManger : MonoBehaviour
{
    private GameObject role=null;
    private GameObject go1;
    private GameObject go2;
    private Transform roleTF=null;
    private UIButton btnBox1 = null;
    private UIButton btnBox2 = null;
    private UIButton btnGO = null;
    private UILabel boxTime1=null;
    private UILabel boxTime2 = null;
    private UILabel boxMaxTime1 = null;
    private UILabel boxMaxTime2 = null;
    private UILabel boxUse1 = null;
    private UILabel boxUse2 = null;
    private GameObject box1 = null;
    private GameObject box2 = null;
    private UILabel ZDL = null;
    
    private string[] boxType = new string[4];
    /// <summary>
    /// Opening duration in seconds per box type, indexed by ID−1. It is private, so unlike
    /// PKManager's static table it is not shared.
    /// </summary>
    private int[] boxTime = new int[4];

	// Use this for initialization
	void Awake () {
        // These paths must match this prefab's hierarchy; here the closed-box child is named
        // notOpen.
        roleTF = transform.Find("PlayerShow/Role").transform;
        btnBox1 = transform.Find("box1/box/Sprite").GetComponent<UIButton>();
        btnBox2 = transform.Find("box2/box/Sprite").GetComponent<UIButton>();
        btnGO = transform.Find("btnGO").GetComponent<UIButton>();
        boxTime1 = transform.Find("box1/box/open/time").GetComponent<UILabel>();
        boxTime2 = transform.Find("box2/box/open/time").GetComponent<UILabel>();
        boxMaxTime1 = transform.Find("box1/box/notOpen/time").GetComponent<UILabel>();
        boxMaxTime2 = transform.Find("box2/box/notOpen/time").GetComponent<UILabel>();
        boxUse1 = transform.Find("box1/box/open/Label").GetComponent<UILabel>();
        boxUse2 = transform.Find("box2/box/open/Label").GetComponent<UILabel>();
        box1 = transform.Find("box1/box").gameObject;
        box2 = transform.Find("box2/box").gameObject;
        ZDL = transform.Find("ZDL/Label").GetComponent<UILabel>();

        // Loaded in Awake, so the tables are ready before the first enable.
        ReandJson();
    }
    void OnEnable()
    {
        // The role must be created first, because its bones provide the hand (tuji) and spine
        // (juji) mounts passed to RoleWeaponShow.
        RoleShow();
        RoleWeaponShow(role.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/tuji").GetComponent<Transform>(), role.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/juji").GetComponent<Transform>());
    }
    void OnDisable()
    {
        // Destroys the model and, with it, the weapons parented under its bones.
        Destroy(role);
    }
	void Start () {
        // Bound by name through EventDelegate, so the method names must stay as written.
        btnBox1.onClick.Add(new EventDelegate(this, "OnBox1"));
        btnBox2.onClick.Add(new EventDelegate(this, "OnBox2"));
        btnGO.onClick.Add(new EventDelegate(this, "OnGO"));
	}

    void BoxShow()
    {

    }
    void OnBox1()
    {

    }
    void OnBox2()
    {

    }
    void OnGO()
    {
      
    }

    void RoleShow()
    {
        // A sex value of 1 loads the boy model; any other value loads the girl.
        if (SaveLoad.sex == 1)
        {
            role = Instantiate(Resources.Load("role/boy")) as GameObject;
        }
        else
        {
            role = Instantiate(Resources.Load("role/girl")) as GameObject;
        }
        role.transform.parent = roleTF;
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.identity;
        role.transform.localScale = new Vector3(300, 300, 300);
    }

    void RoleWeaponShow(Transform t1, Transform t2)
    {
        // Weapon prefabs are loaded by ID from Resources/Weapon.
        go1 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon1)) as GameObject;
        go2 = Instantiate(Resources.Load("Weapon/" + SaveLoad.useWeapon2)) as GameObject;
        //装备是盾牌
        if (WeaponData._intance.GetWeaponType(SaveLoad.useWeapon1) == 1)
        {
            // A type-1 first weapon goes to the hand mount and the second to the spine; otherwise
            // the two swap.
            go1.transform.parent = t1;
            go2.transform.parent = t2;
        }
        else
        {
            go1.transform.parent = t2;
            go2.transform.parent = t1;
        }
        // Setting parent keeps the world pose, so the local values are reset to sit on the mount.
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localRotation = Quaternion.identity;
        go1.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform child in go1.GetComponentsInChildren<Transform>())
        {

            // All children go to layer 11, or to layer 31 for the prefabs named 7 and 15, matched
            // through the (Clone) suffix that Instantiate adds.
            child.gameObject.layer = 11;
            if (go1.name == "7(Clone)" || go1.name == "15(Clone)")
            {
                child.gameObject.layer = 31;
            }

        }
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localRotation = Quaternion.identity;
        go2.transform.localScale = new Vector3(1, 1, 1);
        foreach (Transform child in go2.GetComponentsInChildren<Transform>())
        {

            child.gameObject.layer = 11;
            if (go2.name == "7(Clone)" || go2.name == "15(Clone)")
            {
                child.gameObject.layer = 31;
            }

        }
    }

    void ReandJson()
    {
        string data = Resources.Load("CarePackageType").ToString();
        JSONNode node = JSON.Parse(data);
        JSONArray array = node.AsArray;
        foreach (JSONNode item in array)
        {
            // IDs are 1-based; one outside 1–4 throws IndexOutOfRangeException.
            boxType[item["ID"].AsInt - 1] = (string)item["box"];
            boxTime[item["ID"].AsInt - 1] = item["time"].AsInt;
        }
    }
}
