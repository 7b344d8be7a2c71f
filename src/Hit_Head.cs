/*
 * Head hit zone that works like the body zone, except that its multiplier follows the player's
 * current weapon. It is 1.5 for M4A1 bullets, 2 for sniper bullets, and keeps its last value for
 * any other bullet type. A hit that takes the target from alive to dead sets a head-shot display
 * flag in Behavior Designer's global variables, then adds one to SaveLoad.BTSL and saves it.
 * Colliders are switched off once the controller reports death.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class Hit_Head : AS_BulletHiter {

    public DamageController damageCtrl;

    private Collider[] colliders;

    public float DamageMult = 2.0f;

	// Use this for initialization
	void Start () {

        colliders = GetComponents<Collider>();
        if (damageCtrl == null)
        {
            damageCtrl = RootObject.GetComponent(typeof(DamageController)) as DamageController;
        }
	}
	
	// Update is called once per frame
	void Update () {

        // The weapon checks wait until GameSystem reports that all setup is done, because they
        // read through the player's selected weapon object.
        if (GameSystem.instance.IsAllInitOK)
        {
            // The != tests only skip writing a value that is already set. A bullet type outside
            // these two leaves DamageMult as it was.
            if (PlayerController.instance.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1 && DamageMult != 1.5f)
            {
                DamageMult = 1.5f;
            }
            else if (PlayerController.instance.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper && DamageMult != 2f)
            {
                DamageMult = 2.0f;
            }
        }

        if (colliders.Length > 0)
        {
            Collider col = null;
            for (int i = 0, imax = colliders.Length; i < imax; i++)
            {
                col = colliders[i];

                if (!damageCtrl.properties.isDead)
                {
                    col.enabled = true;
                }
                else
                {
                    col.enabled = false;
                }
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

    /// <summary>
    /// 与子弹碰撞后处理
    /// </summary>
    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        float distance = Vector3.Distance(bullet.pointShoot, hit.point);

        if (damageCtrl)
        {
            // Example: bullet damage 40 at multiplier 1.5 sends 60.
            int damage = (int)(bullet.Damage * DamageMult);
            Vector3 dir = (hit.point - bullet.pointShoot).normalized;
            // Read before the damage is applied, so the kill test below can tell a killing shot
            // from a hit on a target that was already dead.
            bool alive = damageCtrl.properties && !damageCtrl.properties.isDead;
            damageCtrl.ReceiveDamage(new DamageConfig(bullet.gameObject, hit.collider, dir, hit.point, damage, bullet.HitForce));
            //是否爆头效果
            if(damageCtrl.properties && damageCtrl.properties.isDead)
            {
                // The flag is set on any hit that leaves the target dead, including a hit on a
                // target that was already dead.
                GlobalVariables.Instance.SetVariableValue("IsHeadShotShow", true);
                // This hit killed: a head-shot kill of the day (daily tasks).
                if (alive)
                {
                    SaveLoad.BTSL++;
                    SaveLoad.SaveBTSL();
                }
            }
        }

        base.OnHit(hit, bullet);
    }

}
