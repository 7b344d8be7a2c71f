using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// The battle's singleton, on the scene root "System". At start it makes the player from the save (a
/// plain one built here), whose PlayerController then takes the equipped
/// weapons, armour and HP from the save; it holds the cameras, the action camera and the grenade warning
/// halo, and tells the other parts when the player is ready (playerInit, IsAllInitOK).
/// </summary>
public class GameSystem : MonoBehaviour
{
	public enum CameraType
	{
		TPCamera = 0,
		AnimCamera = 1,
	}

	public static GameSystem instance;

	public Transform PlayerSpawnPoint;

	public GameCamera TPCamera;
	[HideInInspector]
	public GameCamera CurrentCamera;
	[HideInInspector]
	public CameraType CamType;

	public AS_ActionCamera actionCam;
	public GameObject WarningHalo;
	public WaveManager currentWave;

	[HideInInspector]
	public GameObject player;
	[HideInInspector]
	public bool playerInit;
	[HideInInspector]
	public bool playerIsMale;

	/// <summary> The player has run its first frame, taken its weapons from the save and holds one. </summary>
	public bool IsAllInitOK
	{
		get
		{
			if (!playerInit || player == null)
			{
				return false;
			}
			PlayerController ctrl = player.GetComponent<PlayerController>();
			return ctrl != null && ctrl.IsInit && ctrl.properties.CurrentSelectedWeapon != null;
		}
	}

	/// <summary> The level's difficulty factor from its coefficient; a level without one (0: PvP, a missing row) counts 1. </summary>
	public static float OnMaxStar(float coefficient)
	{
		return coefficient > 0f ? coefficient : 1f;
	}

	void Awake()
	{
		instance = this;
		playerIsMale = SaveLoad.sex != 2;
		GameConst.playerIsMale = playerIsMale;
	}

	void Start()
	{
		if (currentWave == null)
		{
			currentWave = WaveManager.instance;
		}
		if (actionCam == null)
		{
			actionCam = FindObjectOfType<AS_ActionCamera>();
		}
		if (actionCam == null)
		{
			actionCam = gameObject.AddComponent<AS_ActionCamera>();
		}
		if (TPCamera == null)
		{
			TPCamera = MakeCamera("TPCamera");
		}
		if (WarningHalo == null)
		{
			WarningHalo = new GameObject("WarningHalo");
			WarningHalo.transform.parent = transform;
			WarningHalo.SetActive(false);
		}
		Transform audioEnv = transform.Find("AudioEnv");
		if (audioEnv.GetComponent<AudioSource>() == null)
		{
			audioEnv.gameObject.AddComponent<AudioSource>();
		}
		ChangeCameraByType(CameraType.TPCamera);
		BuildPlayer();
	}

	/// <summary> TPCamera, the scene's only camera, stays active and becomes CurrentCamera; CamType keeps the type asked for. </summary>
	public void ChangeCameraByType(CameraType type)
	{
		GameCamera next = TPCamera;
		if (CurrentCamera != null && CurrentCamera != next)
		{
			CurrentCamera.gameObject.SetActive(false);
		}
		next.gameObject.SetActive(true);
		CurrentCamera = next;
		CamType = type;
	}

	private void BuildPlayer()
	{
		FillWeaponsFromSave();
		Vector3 position = PlayerSpawnPoint != null ? PlayerSpawnPoint.position : Vector3.zero;
		Quaternion rotation = PlayerSpawnPoint != null ? PlayerSpawnPoint.rotation : Quaternion.identity;
		player = MakePlayer(position, rotation);
		player.name = "Player";
	}

	/// <summary>
	/// A save whose equipped pair was never laid out by the weapon screen (both positions 0) gets them
	/// here: handWeapon and backWeapon are the rifle's and the sniper's place in their kind (17 and 18
	/// are the ninth), and their part levels come from the weapon rows.
	/// </summary>
	private static void FillWeaponsFromSave()
	{
		if (SaveLoad.handWeapon != 0 || SaveLoad.backWeapon != 0)
		{
			return;
		}
		int[] ids = { SaveLoad.useWeapon1, SaveLoad.useWeapon2 };
		foreach (int id in ids)
		{
			if (id < 1 || id > 18)
			{
				continue;
			}
			bool rifle = id < 9 || id == 17;
			int[] levels = rifle ? SaveLoad.assaultLevel : SaveLoad.sniperLevel;
			for (int c = 0; c < levels.Length; c++)
			{
				levels[c] = SaveLoad.weapon[id - 1, c];
			}
			if (rifle)
			{
				SaveLoad.handWeapon = id == 17 ? 9 : id;
			}
			else
			{
				SaveLoad.backWeapon = id == 18 ? 9 : id - 8;
			}
		}
	}

	private GameCamera MakeCamera(string name)
	{
		GameCamera cam = new GameObject(name).AddComponent<GameCamera>();
		cam.transform.parent = transform;
		GameObject camBase = new GameObject("Main Camera");
		camBase.tag = "MainCamera";
		camBase.transform.parent = cam.transform;
		cam.CameraBase = camBase.AddComponent<Camera>();
		camBase.AddComponent<vp_FPCamera2>();
		cam.Target = new GameObject("Target");
		cam.Target.transform.parent = cam.transform;
		return cam;
	}

	/// <summary>
	/// The plain player: the components PlayerController needs, a
	/// tree with the variables the player's code reads and the WeaponCtrl task, and weapon models of
	/// the right kinds (WeaponObj only).
	/// </summary>
	private GameObject MakePlayer(Vector3 position, Quaternion rotation)
	{
		GameObject go = new GameObject("Player");
		go.SetActive(false);
		go.tag = GameTagMask.LocalPlayer;
		go.layer = GameLayerMask.LocalPlayer;
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<PlayerProperties>();
		BehaviorTree tree = go.AddComponent<BehaviorTree>();
		foreach (string name in new string[] { "IsReload", "IsSwap", "IsHoldingGrenade", "IsHeavyWeapon", "IsInCover", "IsPress", "IsRevive", "IsDead", "IsAim", "IsAttack", "ActiveScope", "UseScope", "CanReload", "IsHoldingWeapon", "IsGameOver", "ReachMinimumDistance" })
		{
			tree.SetVariable(name, new SharedBool());
		}
		foreach (string name in new string[] { "WeaponId", "OldWeaponId", "ToId", "IsReviveType" })
		{
			tree.SetVariable(name, new SharedInt());
		}
		foreach (string name in new string[] { "ReloadTimeout", "Spine1RotationAdjust", "Spine1RotationOffsetY" })
		{
			tree.SetVariable(name, new SharedFloat());
		}
		// The player's hit zone, where the model's body is: enemies' shots and blasts reach the controller through it.
		GameObject body = new GameObject("Body");
		body.layer = GameLayerMask.LocalPlayer;
		body.transform.parent = go.transform;
		body.transform.localPosition = Vector3.zero;
		BoxCollider bodyZone = body.AddComponent<BoxCollider>();
		bodyZone.center = new Vector3(0f, 0.9f, 0f);
		bodyZone.size = new Vector3(0.6f, 1.8f, 0.4f);
		tree.SetVariable("SelfGameObject", new SharedGameObject());
		tree.SetVariable("AimGo", new SharedGameObject());
		tree.SetVariable("LookAt", new SharedTransform());
		tree.SetVariable("Cubes", new SharedGameObjectList());
		tree.SetVariable("RevivePos", new SharedTransformList());
		tree.AddTask(new WeaponCtrl());
		tree.AddTask(new BehaviorDesigner.Runtime.Tasks.PlayerCamera());
		tree.AddTask(new WeaponCheck());
		tree.AddTask(new ShootEnemy());
		tree.AddTask(new Aim { sActive = (SharedBool)tree.GetVariable("IsAim") });
		tree.AddTask(new Sight());
		// PvP: a revived player (IsReviveType 1) comes back at a spot of RevivePos.
		if (GameConst.IsPvP)
		{
			tree.AddTask(new Sequence { Children = { new CompareSharedInt { variable = new SharedInt { Name = "IsReviveType" }, compareTo = 1 }, new GetRevivePos { sStorePos = new SharedVector3 { Name = "RevivePoint" } }, new ReviveAt() } });
		}
		PlayerTreeBranches(tree, go.GetComponent<Animator>());

		GameObject models = new GameObject("WeaponModels");
		models.transform.parent = go.transform;
		models.SetActive(false);
		PlayerWeapons weapons = go.AddComponent<PlayerWeapons>();
		weapons.RiflePrefab = WeaponModels(models, 1, 17, BulletType.Type.M4A1);
		weapons.SniperPrefab = WeaponModels(models, 9, 18, BulletType.Type.Sniper);
		weapons.GrenadePrefab = new List<GameObject> { WeaponModel(models, "Grenade", BulletType.Type.Grenade) };
		// The grenade's shell: it bursts 1.5 s after it leaves the hand, hurting what stands in its range.
		GameObject shell = new GameObject("GrenadeShell");
		shell.transform.parent = models.transform;
		PhysicsFireObject blast = shell.AddComponent<PhysicsFireObject>();
		blast.AutoExplode = true;
		blast.LifeCycle = 1.5f;
		blast.AffectRangeLayer = new LayerMask { value = ~0 };
		weapons.GrenadePrefab[0].GetComponent<WeaponObj>().PhysicsFireObject = shell;
		weapons.HeavyPrefab = new List<GameObject> { WeaponModel(models, "Heavy", BulletType.Type.Heavy) };
		PlayerController ctrl = go.AddComponent<PlayerController>();
		ctrl.Weapons = weapons;
		ctrl.playerWeapons = weapons;
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// The branches of the player's tree asset (missing) that its events start. Attack press throws the grenade in hand, or
	/// leaves cover, aims and fires while held; reload (until done) when the magazine is not full; swap; cover; the
	/// airstrike's heavy weapon for FPWeaponTimer seconds.
	/// </summary>
	private static void PlayerTreeBranches(BehaviorTree tree, Animator anim)
	{
		SwapWeapon swap = new SwapWeapon();
		Cover cover = new Cover();
		UnCover unCover = new UnCover();
		PlayerReload reload = new PlayerReload();
		bool reloading = false;
		tree.RegisterEvent("AttackPress", () =>
		{
			tree.SetVariableValue("IsPress", true);
			if ((bool)tree.GetVariable("IsHoldingGrenade").GetValue())
			{
				// The grenade in hand is thrown, then the gun held before is back in hand.
				tree.SetVariableValue("IsHoldingGrenade", false);
				WeaponCtrl hand = tree.FindTask<WeaponCtrl>();
				int held = (int)tree.GetVariable("WeaponId").GetValue();
				hand.SelectWeapon((int)WeaponCtrl.WEAPON_THROW.Granade);
				hand.WhileShooting();
				hand.SelectWeapon(held);
				return;
			}
			if ((bool)tree.GetVariable("IsInCover").GetValue())
			{
				tree.SetVariableValue("IsInCover", false);
				tree.Tick(unCover);
				tree.SendEvent("UnCover");
			}
			tree.SetVariableValue("IsAim", true);
			tree.SetVariableValue("IsAttack", true);
			anim.SetBool("Aim", true);
		});
		tree.RegisterEvent("AttackRelease", () =>
		{
			tree.SetVariableValue("IsPress", false);
			tree.SetVariableValue("IsAttack", false);
		});
		tree.RegisterEvent("Reload", () =>
		{
			tree.SetVariableValue("IsReload", tree.GetVariable("CanReload").GetValue());
			if (!reloading && (bool)tree.GetVariable("IsReload").GetValue())
			{
				reloading = true;
				instance.StartCoroutine(Ticks(tree, reload, () => reloading = false));
			}
		});
		tree.RegisterEvent("SwapWeapon", () => tree.Tick(swap));
		tree.RegisterEvent("Cover", () =>
		{
			tree.Tick(cover);
			tree.SetVariableValue("IsInCover", true);
			tree.SetVariableValue("IsAim", false);
			tree.SetVariableValue("IsAttack", false);
			anim.SetBool("Aim", false);
		});
		tree.RegisterEvent("EnableHeavy", () =>
		{
			tree.SetVariableValue("IsHeavyWeapon", true);
			tree.SetVariableValue("ToId", 4);
			tree.Tick(swap);
			instance.StartCoroutine(After((float)GlobalVariables.Instance.GetVariable("FPWeaponTimer").GetValue(), () => tree.SendEvent("DisableHeavy")));
		});
		tree.RegisterEvent("DisableHeavy", () =>
		{
			if (!(bool)tree.GetVariable("IsHeavyWeapon").GetValue())
			{
				return;
			}
			tree.SetVariableValue("IsHeavyWeapon", false);
			tree.SetVariableValue("ToId", tree.GetVariable("OldWeaponId").GetValue());
			tree.Tick(swap);
			tree.SetVariableValue("OldWeaponId", 0);
		});
	}

	/// <summary>
	/// The player's tree step that reads what the sight rests on, the ray from the camera through the screen's centre:
	/// an enemy there is AimGo and turns the cursor red.
	/// </summary>
	private class Sight : Action
	{
		public SharedGameObject sAimGo;

		public override TaskStatus OnUpdate()
		{
			GameObject aim = null;
			RaycastHit hit;
			if (Physics.Raycast(instance.CurrentCamera.CameraBase.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)), out hit, 1000f))
			{
				for (Transform t = hit.collider.transform; t != null && aim == null; t = t.parent)
				{
					if (t.tag == GameTagMask.Enemy && t.GetComponent<AvatarController>() != null)
					{
						aim = t.gameObject;
					}
				}
			}
			sAimGo.Value = aim;
			gameObject.GetComponent<PlayerProperties>().cursorRed = aim != null;
			return TaskStatus.Running;
		}
	}

	/// <summary> A PvP revive's last step: the player stands at the spot GetRevivePos picked, and the revive is done. </summary>
	private class ReviveAt : Action
	{
		public SharedVector3 sRevivePoint;
		public SharedInt sIsReviveType;

		public override TaskStatus OnUpdate()
		{
			transform.position = sRevivePoint.Value;
			sIsReviveType.Value = 0;
			return TaskStatus.Success;
		}
	}

	/// <summary> Ticks the task each frame while it runs. </summary>
	private static System.Collections.IEnumerator Ticks(BehaviorTree tree, Task task, System.Action done)
	{
		while (tree.Tick(task) == TaskStatus.Running)
		{
			yield return null;
		}
		done();
	}

	private static System.Collections.IEnumerator After(float seconds, System.Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	/// <summary> Nine models of a kind: ids first..first+7, then the special id. </summary>
	private static List<GameObject> WeaponModels(GameObject parent, int first, int special, BulletType.Type type)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < 9; i++)
		{
			list.Add(WeaponModel(parent, "Weapon" + (i < 8 ? first + i : special), type));
		}
		return list;
	}

	private static GameObject WeaponModel(GameObject parent, string name, BulletType.Type type)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		WeaponObj obj = go.AddComponent<WeaponObj>();
		obj.BulletType = type;
		obj.FireType = type == BulletType.Type.Grenade ? FireType.Type.Trajectory : FireType.Type.Raycast;
		return go;
	}
}
