using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// The player's weapon hand, a task of the player's tree that other tasks find with FindTask: it selects
/// the config of a weapon slot (1 sniper, 2 rifle, 3 grenade, 4 heavy), fires it and reloads it. It
/// selects the starting weapon (weaponIndexOnInit) whenever the controller has rebuilt the configs.
/// </summary>
[TaskCategory("ShootGame/Player")]
public class WeaponCtrl : Action
{
	public enum WEAPON
	{
		Pistol = 1,
		LongGun = 2,
	}

	public enum WEAPON_THROW
	{
		Granade = 3,
		Flashbang = 4,
	}

	public SharedInt sWeaponId;
	public SharedFloat sReloadTimeout;
	public SharedBool sUseScope;
	public SharedBool sReachMinimumDistance;

	[HideInInspector]
	public WeaponConfig CurrentSelectedWeapon;

	private AvatarProperties properties;

	public bool ReachMinimumDistance
	{
		get { return sReachMinimumDistance != null && sReachMinimumDistance.Value; }
	}

	public override void OnAwake()
	{
		properties = gameObject.GetComponent<AvatarProperties>();
	}

	public override TaskStatus OnUpdate()
	{
		if (properties != null && properties.needUpdateWeapon && properties.weapons != null)
		{
			properties.needUpdateWeapon = false;
			SelectWeapon(properties.weaponIndexOnInit);
		}
		return TaskStatus.Running;
	}

	/// <summary> Slot id = WeaponId = index + 1 in properties.weapons; an empty slot selects nothing. </summary>
	public void SelectWeapon(int id)
	{
		if (properties == null || properties.weapons == null || id < 1 || id > properties.weapons.Length || properties.weapons[id - 1] == null)
		{
			return;
		}
		for (int i = 0; i < properties.weapons.Length; i++)
		{
			if (properties.weapons[i] != null)
			{
				properties.weapons[i].IsSelected = i == id - 1;
			}
		}
		CurrentSelectedWeapon = properties.weapons[id - 1];
		properties.CurrentSelectedWeapon = CurrentSelectedWeapon;
		sWeaponId.Value = id;
		sReloadTimeout.Value = CurrentSelectedWeapon.ReloadTimeout;
		sUseScope.Value = CurrentSelectedWeapon.UseScope;
	}

	/// <summary>
	/// One shot: spends BulletPerShot from the magazine (grenade and heavy spend none), kicks the cursor and
	/// sends the bullet to what the camera aims at, or throws the grenade's shell. An empty magazine only clicks.
	/// </summary>
	public void WhileShooting()
	{
		WeaponConfig weapon = CurrentSelectedWeapon;
		if (weapon == null)
		{
			return;
		}
		WeaponObj obj = weapon.weaponObj;
		if (weapon.BulletsLeft <= 0)
		{
			if (obj != null && obj.NoBulletsSound != null)
			{
				Utils.PlaySoundAtPosition(obj.NoBulletsSound, transform.position, 1f, transform);
			}
			return;
		}
		if (weapon.WeaponId < (int)WEAPON_THROW.Granade)
		{
			weapon.BulletsLeft = Mathf.Max(0, weapon.BulletsLeft - weapon.BulletPerShot);
		}
		PlayerProperties player = properties as PlayerProperties;
		if (player != null)
		{
			player.cursorOffset += weapon.ShootBump;
		}
		if (obj == null)
		{
			return;
		}
		Transform muzzle = obj.MuzzleFlashPosition != null ? obj.MuzzleFlashPosition : obj.transform;
		if (obj.ShootSound != null)
		{
			Utils.PlaySoundAtPosition(obj.ShootSound, muzzle.position, 1f, muzzle);
		}
		if (obj.MuzzleFlash != null)
		{
			GameObject flash = Spawner.Spawn(obj.MuzzleFlash, muzzle.position, muzzle.rotation);
			flash.transform.parent = muzzle;
		}
		if (obj.FireType == FireType.Type.Raycast || obj.FireType == FireType.Type.None)
		{
			FireRay(weapon, muzzle);
		}
		else if (obj.FireType == FireType.Type.Trajectory && obj.PhysicsFireObject != null)
		{
			Throw(weapon, obj);
		}
	}

	/// <summary> The grenade's shell leaves the hand on the player's side, carrying the weapon's damage to its blast. </summary>
	private void Throw(WeaponConfig weapon, WeaponObj obj)
	{
		Transform hand = obj.PhysicsFireObjectPosition != null ? obj.PhysicsFireObjectPosition : obj.transform;
		GameObject shell = (GameObject)Object.Instantiate(obj.PhysicsFireObject, hand.position, hand.rotation);
		shell.tag = gameObject.tag;
		shell.layer = gameObject.layer;
		DamageConfig dc = new DamageConfig();
		dc.Damage = weapon.Damage;
		dc.Power = weapon.Power;
		dc.Sender = gameObject;
		shell.GetComponent<PhysicsFireObject>().DamageInformation = dc;
	}

	private void FireRay(WeaponConfig weapon, Transform muzzle)
	{
		GameSystem system = GameSystem.instance;
		if (system == null || system.CurrentCamera == null || system.CurrentCamera.CameraBase == null)
		{
			return;
		}
		Ray ray = system.CurrentCamera.CameraBase.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, weapon.ShootRange) || hit.collider == null)
		{
			return;
		}
		AS_BulletHiter hiter = hit.collider.GetComponent<AS_BulletHiter>();
		if (hiter == null)
		{
			return;
		}
		GameObject bulletObj = new GameObject("Bullet");
		bulletObj.transform.position = muzzle.position;
		bulletObj.tag = gameObject.tag;
		AS_Bullet bullet = bulletObj.AddComponent<AS_Bullet>();
		bullet.Damage = weapon.Damage;
		bullet.HitForce = weapon.Power;
		bullet.pointShoot = muzzle.position;
		hiter.OnHit(hit, bullet);
		Object.Destroy(bulletObj);
	}

	public void StartReloading()
	{
		if (CurrentSelectedWeapon != null && CurrentSelectedWeapon.weaponObj != null && CurrentSelectedWeapon.weaponObj.ReloadSound != null)
		{
			Utils.PlaySoundAtPosition(CurrentSelectedWeapon.weaponObj.ReloadSound, transform.position, 1f, transform);
		}
	}

	/// <summary> The reload time is over: the magazine is full again, taking a box unless boxes are endless. </summary>
	public void WhileReloading()
	{
		WeaponConfig weapon = CurrentSelectedWeapon;
		if (weapon == null || (!weapon.InfinitBBC && weapon.BulletBoxCount <= 0))
		{
			return;
		}
		if (!weapon.InfinitBBC)
		{
			weapon.BulletBoxCount--;
		}
		weapon.BulletsLeft = weapon.MaxBullets;
	}
}
