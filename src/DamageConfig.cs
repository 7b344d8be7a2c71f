/*
 * Carries one hit's data: the sender, the object struck, its collider, the direction, the contact
 * point, the damage and the power. Only Damage and Power show in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class DamageConfig
{
	[HideInInspector]
	public GameObject Sender;
	[HideInInspector]
	public GameObject Base;
	[HideInInspector]
	public Collider collider;

	[HideInInspector]
	public Vector3 Dir;
	public int Damage;
	public int Power;
	[HideInInspector]
	public Vector3 HitPoint;
	/// <summary>
	/// No constructor sets this, so it stays false unless it is assigned after construction.
	/// </summary>
	[HideInInspector]
	public bool IsExplosion;

	public DamageConfig(GameObject Sender,GameObject Base, Collider collider,Vector3 Dir,Vector3 HitPoint,int Damage,int Power)
	{		
		this.Sender = Sender;
		this.Base = Base;
		this.collider = collider;
		this.Dir = Dir;
		this.HitPoint = HitPoint;
		this.Damage = Damage;
		this.Power = Power;
	}
	/// <summary>
	/// Leaves Sender null, so code that reads this config cannot count on a sender.
	/// </summary>
	public DamageConfig(GameObject Base, Collider collider,Vector3 Dir,Vector3 HitPoint,int Damage,int Power)
	{		
		this.Base = Base;
		this.collider = collider;
		this.Dir = Dir;
		this.HitPoint = HitPoint;
		this.Damage = Damage;
		this.Power = Power;
	}
	public DamageConfig()
	{}
}
