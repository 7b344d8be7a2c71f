// Stand-in for the game's extended AS_ sniper kit AS_BulletHiter (outside library): the base of a hit zone that bullets report to.
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour
{
	public GameObject RootObject;

	// The kit's default: the hit zone belongs to its topmost object.
	void Awake()
	{
		if (RootObject == null)
		{
			RootObject = transform.root.gameObject;
		}
	}

	public virtual object DamageCtrl
	{
		get { return null; }
	}

	public virtual bool IsDeadHit(float damage)
	{
		return false;
	}

	public virtual float GetWholeDamage(float damage)
	{
		return damage;
	}

	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
	}
}
