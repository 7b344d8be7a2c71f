/*
 * Each frame, disables this object's collider while the player's selected weapon has data id 12 or
 * 15 and enables it for any other weapon. Nothing changes while the player, its properties or the
 * selected weapon is null.
 */
using System;
using UnityEngine;

public class ShieldManger : MonoBehaviour
{
	private Collider thiscollider;
	private void Start()
	{
		this.thiscollider = base.GetComponent<Collider>();
	}
	private void Update()
	{
		if (PlayerController.instance != null && PlayerController.instance.properties != null && PlayerController.instance.properties.CurrentSelectedWeapon != null)
		{
			if (PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId == 12 || PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId == 15)
			{
				if (this.thiscollider.enabled)
				{
					this.thiscollider.enabled = false;
				}
			}
			if (PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId != 12 && PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId != 15 && !this.thiscollider.enabled)
			{
				this.thiscollider.enabled = true;
			}
		}
	}
}
