/*
 * Serializable holder for the enum naming the bullet kinds a weapon uses.
 */
using UnityEngine;

[System.Serializable]
public class BulletType {
    public enum Type {
        None,
        Sniper,
        M4A1,
        M134,
        Grenade,
        Heavy
    }
}
