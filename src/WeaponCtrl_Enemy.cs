using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// An enemy's (or PvP bot's) weapon hand, a task of its tree: holds the selected config, picked by its
/// WeaponId; it follows the tree variable WeaponId that the avatar controller sets at init.
/// </summary>
[TaskCategory("ShootGame/Enemy")]
public class WeaponCtrl_Enemy : Action
{
	public SharedInt sWeaponId;

	[HideInInspector]
	public WeaponConfig CurrentSelectedWeapon;

	private AvatarProperties properties;

	public override void OnAwake()
	{
		properties = gameObject.GetComponent<AvatarProperties>();
	}

	public override TaskStatus OnUpdate()
	{
		if (properties != null && properties.weapons != null && properties.weapons.Length > 0)
		{
			if (CurrentSelectedWeapon == null || properties.needUpdateWeapon || (sWeaponId.Value != 0 && sWeaponId.Value != CurrentSelectedWeapon.WeaponId))
			{
				properties.needUpdateWeapon = false;
				SelectWeapon(sWeaponId.Value);
			}
		}
		return TaskStatus.Running;
	}

	/// <summary> The config whose WeaponId is id; without one, the first config. </summary>
	public void SelectWeapon(int id)
	{
		if (properties == null || properties.weapons == null)
		{
			return;
		}
		WeaponConfig found = null;
		for (int i = 0; i < properties.weapons.Length; i++)
		{
			WeaponConfig w = properties.weapons[i];
			if (w != null && w.WeaponId == id)
			{
				found = w;
			}
			else if (w != null && found == null && CurrentSelectedWeapon == null)
			{
				found = w;
			}
		}
		if (found == null)
		{
			return;
		}
		for (int i = 0; i < properties.weapons.Length; i++)
		{
			if (properties.weapons[i] != null)
			{
				properties.weapons[i].IsSelected = properties.weapons[i] == found;
			}
		}
		CurrentSelectedWeapon = found;
		properties.CurrentSelectedWeapon = found;
		sWeaponId.Value = found.WeaponId;
	}
}
