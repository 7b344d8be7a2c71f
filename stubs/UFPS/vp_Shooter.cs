// Stand-in for the game's modified UFPS vp_Shooter (outside library): fires at ProjectileInfo.Target when the firing rate allows.
using System;
using UnityEngine;

public class vp_Shooter : vp_Component
{
	// The game's addition: what the next shot aims at and deals.
	[Serializable]
	public class ShotInfo
	{
		public bool OneShootOneHit = true;
		public Vector3 Target;
		public float Damage;
	}

	public ShotInfo ProjectileInfo = new ShotInfo();
	public float ProjectileFiringRate = 0.3f;

	private GameObject m_MuzzleFlash;
	private float m_NextAllowedFireTime;

	// Stands for the flash made from the muzzle flash prefab.
	public GameObject MuzzleFlash
	{
		get
		{
			if (m_MuzzleFlash == null)
			{
				m_MuzzleFlash = new GameObject("MuzzleFlash");
				m_MuzzleFlash.transform.parent = transform;
			}
			return m_MuzzleFlash;
		}
	}

	public void EnableFiring()
	{
		m_NextAllowedFireTime = Time.time;
	}

	public bool TryFire()
	{
		if (Time.time < m_NextAllowedFireTime)
		{
			return false;
		}
		Fire();
		return true;
	}

	// The shot goes from the shooter to the target; what it hits receives "Damage" with this shooter as the original source.
	protected void Fire()
	{
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;
		Vector3 dir = ProjectileInfo.Target - transform.position;
		RaycastHit hit;
		if (dir != Vector3.zero && Physics.Raycast(new Ray(transform.position, dir), out hit, 1000f) && hit.collider != null)
		{
			hit.collider.SendMessageUpwards("Damage", new vp_DamageInfo(ProjectileInfo.Damage, Root, transform), SendMessageOptions.DontRequireReceiver);
		}
	}
}
