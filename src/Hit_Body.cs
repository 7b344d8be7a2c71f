/*
 * Body hit zone. A bullet hit on it becomes damage for the root's DamageController, scaled by
 * DamageMult. Each frame its colliders are switched off once the controller reports death, so dead
 * bodies stop catching bullets. IsDeadHit and GetWholeDamage use the same multiplier, so callers
 * can predict whether a shot will kill.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {

    public DamageController damageCtrl;

    private Collider[] colliders;

    public float DamageMult = 1.0f;

	// Use this for initialization
	void Start () {

        colliders = GetComponents<Collider>();
        if (colliders.Length == 0)
        {
            Debug.Log("必须指定至少一个Collider！");
        }
        if (damageCtrl == null)
        {
            // Falls back to the DamageController on RootObject when none was assigned.
            damageCtrl = RootObject.GetComponent(typeof(DamageController)) as DamageController;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (colliders.Length > 0 && damageCtrl != null)
        {
            Collider col = null;
            for (int i = 0, imax = colliders.Length; i < imax; i++)
            {
                col = colliders[i];
                col.enabled = !damageCtrl.properties.isDead;
            }
        }       
	}

    public override object DamageCtrl
    {
        get
        {
            return damageCtrl;
        }
    }

    public override bool IsDeadHit(float damage)
    {
        // Example: hp 30 and damage 25 with multiplier 1.2 gives 30 - 30 = 0, which counts as a
        // killing hit.
        if (damageCtrl.properties.hp - GetWholeDamage(damage) <= 0)
        {
            return true;
        }
        return false;
    }

    public override float GetWholeDamage(float damage)
    {
        return damage * DamageMult;
    }


    public int Suffix = 0;

    /// <summary>
    /// 与子弹碰撞后处理
    /// </summary>
    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {        
        float distance = Vector3.Distance(bullet.pointShoot, hit.point);

        if (damageCtrl != null)
        {
            // The cast truncates: bullet damage 15 with multiplier 1.5 is 22.5, sent as 22.
            int damage = (int)(bullet.Damage * DamageMult);
            Vector3 dir = (hit.point - bullet.pointShoot).normalized;
            damageCtrl.ReceiveDamage(new DamageConfig(bullet.gameObject, hit.collider, dir, hit.point, damage, bullet.HitForce));
        }

        
        // Base handling runs after the damage has been applied.
        base.OnHit(hit, bullet);
    }

}
