/*
 * Holds a character's combat stats, weapon list and flags, and on Awake finds bone and IK helper
 * transforms under the character by fixed hierarchy paths. Each limb path is built by extending
 * its parent's path. Subclasses that override Awake must call the base Awake, or these references
 * stay unset.
 */
using UnityEngine;

public class AvatarProperties: MonoBehaviour
{

	public int ID;
	public string name;
	public bool IsEnemy;
	public bool IsKillTarget;
	public WeaponConfig[] weapons;
	public int CacheCount;

	public float maxHp = 1000;
	public float hp = 1000;
	public float lv = 10;
	public float maxHitcount = 20;
	public float hitcount = 20;
	public int weaponIndexOnInit = 1;

	public float xuebao { get; set; }
	public float kongxi { get; set; }
	public float shoulei { get; set; }


	/// <summary>
	/// Static initializers run in the order they are written, so each composed path must be
	/// declared below the paths it extends; for example AVATAR_HEAD_PATH becomes the Spine1 path
	/// plus "/Bip001 Spine2/Bip001 Neck/Bip001 Head".
	/// </summary>
	public static string AVATAR_SPINE_PATH = "Bip001/Bip001 Pelvis/Bip001 Spine";
	public static string AVATAR_SPINE1_PATH = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1";
	public static string AVATAR_SPINE2_PATH = AVATAR_SPINE1_PATH+"/Bip001 Spine2" ;
	public static string AVATAR_NECK_PATH = AVATAR_SPINE2_PATH+"/Bip001 Neck" ;
	public static string AVATAR_HEAD_PATH = AVATAR_NECK_PATH+"/Bip001 Head" ;

	/// <summary>
	/// Both clavicle chains branch from the neck path, not from a spine path.
	/// </summary>
	public static string AVATAR_L_CLAVICLE_PATH = AVATAR_NECK_PATH+"/Bip001 L Clavicle" ;
	public static string AVATAR_L_UPPERARM_PATH = AVATAR_L_CLAVICLE_PATH+"/Bip001 L UpperArm" ;
	public static string AVATAR_L_FOREARM_PATH = AVATAR_L_UPPERARM_PATH+"/Bip001 L Forearm" ;
	public static string AVATAR_L_HAND = AVATAR_L_FOREARM_PATH+"/Bip001 L Hand" ;


	public static string AVATAR_R_CLAVICLE_PATH = AVATAR_NECK_PATH+"/Bip001 R Clavicle" ;
	public static string AVATAR_R_UPPERARM_PATH = AVATAR_R_CLAVICLE_PATH+"/Bip001 R UpperArm" ;
	public static string AVATAR_R_FOREARM_PATH = AVATAR_R_UPPERARM_PATH+"/Bip001 R Forearm" ;
	public static string AVATAR_R_HAND = AVATAR_R_FOREARM_PATH+"/Bip001 R Hand" ;

	/// <summary>
	/// These two names contain no slash, so they are looked up as direct children of the root,
	/// while the elbow target sits under Spine1.
	/// </summary>
	public static string IK_ARM_CONTAINER = "IK_leftArm";
	public static string DIR_TARGET = "LookAt";
	public static string ELBOW_TARGET = AVATAR_SPINE1_PATH+"/ElbowTarget";
	public Transform Head {get; set;}
	public Transform Spine1 {get; set;}
	public Transform RightHand {get; set;}
	public Transform IkArmContainer {get; set;}
	public Transform LUpperArm {get; set;}
	public Transform LForearm {get; set;}
	public Transform LeftHand {get; set;}
	public Transform ElbowTarget {get; set;}
	public Transform DirTarget {get; set;}
	public WeaponConfig CurrentSelectedWeapon {get; set;}

	public bool isDead {get; set;}
	public bool needUpdateWeapon {get; set;}
	public bool isNoHurt {get; set;}
	/// <summary>
	/// Each reference is filled only while it is still null, so one set before Awake runs is kept;
	/// a path with no matching child leaves the reference null.
	/// </summary>
	protected virtual void Awake()
	{
		if(Head == null)
		{
			Head = gameObject.transform.FindChild(AVATAR_HEAD_PATH);
		}
		if(Spine1 == null)
		{
			Spine1 = gameObject.transform.FindChild(AVATAR_SPINE1_PATH);
		}
		if(RightHand == null)
		{
			RightHand = gameObject.transform.FindChild(AVATAR_R_HAND);
		}	
		if(IkArmContainer == null)
		{
			IkArmContainer = gameObject.transform.FindChild(IK_ARM_CONTAINER);
		}
		if(LUpperArm == null)
		{
			LUpperArm = gameObject.transform.FindChild(AVATAR_L_UPPERARM_PATH);
		}
		if(LForearm == null)
		{
			LForearm = gameObject.transform.FindChild(AVATAR_L_FOREARM_PATH);
		}
		if(LeftHand == null)
		{
			LeftHand = gameObject.transform.FindChild(AVATAR_L_HAND);
		}	
		if(ElbowTarget == null)
		{
			ElbowTarget = gameObject.transform.FindChild(ELBOW_TARGET);
		}
		if(DirTarget == null)
		{
			DirTarget = gameObject.transform.FindChild(DIR_TARGET);
		}	
	}


	/// <summary>
	/// Only "Head" is recognised; any other name, including a different letter case, returns null.
	/// </summary>
	public GameObject GetPartByName(string PartName)
	{
		GameObject o = null;
		switch (PartName)
		{
		case "Head":
			o = Head.gameObject;			
			break;
		default:

			break;
		}
		return o;
	}


	protected virtual void Update()
	{
	}

}
