/*
 * Resizes the attached particle system each frame from the player's state: 0.3 in cover, and out
 * of cover 0.4 for M4A1 bullets or weapon data ID 18. Other sniper weapons get 1, and anything
 * else keeps its last size. The inequality checks skip writes when the size already matches.
 */
using UnityEngine;

public class WeaknessManger : MonoBehaviour {
    ParticleSystem size;
    float si;
    void Awake()
    {
        size = gameObject.GetComponent<ParticleSystem>();
    }
	void Update () {
        if (PlayerController.instance.IsInCover && size.startSize != 0.3f)
        {
            size.startSize = 0.3f;
        }
        if ((!PlayerController.instance.IsInCover) && size.startSize != 0.4f)
        {
            if ((PlayerController.instance.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.M4A1) ||
                PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId == 18)
            {
                size.startSize = 0.4f;
            }
        }
        if ((!PlayerController.instance.IsInCover) && size.startSize != 1f)
        {
            if (PlayerController.instance.properties.CurrentSelectedWeapon.weaponObj.BulletType == BulletType.Type.Sniper
                && PlayerController.instance.properties.CurrentSelectedWeapon.WeaponDataId != 18)
            {
                size.startSize = 1f;
            }
        }
    }
}
