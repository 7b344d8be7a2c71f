/*
 * Keeps one attached instance each of a sniper, rifle and grenade weapon under this object, picked
 * by index from the matching prefab lists. Each Show method checks the index against its slot in
 * _AvatarWeaponIndex, destroys the current instance, instantiates the prefab, parents it here and
 * reapplies the prefab's own pose as a local offset. The three methods share the index array but
 * each touches only its own slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarWeapons : MonoBehaviour {

    public List<GameObject> SniperPrefab;
    public List<GameObject> RiflePrefab;
    public List<GameObject> GrenadePrefab;

    [HideInInspector]
    public WeaponObj CurrentSniper;
    [HideInInspector]
    public WeaponObj CurrentRifle;
    [HideInInspector]
    public WeaponObj CurrentGrenade;

    /// <summary>
    /// Slot 0 is the sniper, 1 the rifle and 2 the grenade; -1 means nothing shown yet, so the
    /// first call with any index passes the early return.
    /// </summary>
    private int[] _AvatarWeaponIndex = new int[] { -1, -1, -1 };

    void Start() {

    }

    void Update() {

    }

    public void ShowSniperByIndex(int index) {
        if (_AvatarWeaponIndex[0] == index) {
            return;
        }
        // The index is recorded before the prefab is checked, so a null list entry still destroys
        // the old weapon, leaves the slot empty, and makes a repeat call with that index do
        // nothing.
        _AvatarWeaponIndex[0] = index;
        if (CurrentSniper) {
            Destroy(CurrentSniper.gameObject);
            CurrentSniper = null;
        }
        GameObject srPrefab = SniperPrefab[index];
        if (srPrefab != null) {
            // The prefab root's own position and rotation serve as the mount offset, e.g. a prefab
            // saved at (0, 1.2, 0.3) ends up at local (0, 1.2, 0.3) under this object.
            Vector3 posOff = srPrefab.transform.position;
            Quaternion Roff = srPrefab.transform.rotation;
            CurrentSniper = Instantiate(srPrefab).GetComponent<WeaponObj>();
            Utils.SetParentToObject(CurrentSniper.gameObject, transform, false);
            // Local pose is written after parenting so that it is relative to this transform.
            CurrentSniper.transform.localPosition = posOff;
            CurrentSniper.transform.localRotation = Roff;
        }

    }

    /// <summary>
    /// Same steps as ShowSniperByIndex, using slot 1 and RiflePrefab.
    /// </summary>
    public void ShowRifleByIndex(int index) {
        if (_AvatarWeaponIndex[1] == index) {
            return;
        }
        _AvatarWeaponIndex[1] = index;
        if (CurrentRifle) {
            Destroy(CurrentRifle.gameObject);
            CurrentRifle = null;
        }
        GameObject srPrefab = RiflePrefab[index];
        if (srPrefab != null) {
            Vector3 posOff = srPrefab.transform.position;
            Quaternion Roff = srPrefab.transform.rotation;
            CurrentRifle = Instantiate(srPrefab).GetComponent<WeaponObj>();
            Utils.SetParentToObject(CurrentRifle.gameObject, transform, false);
            CurrentRifle.transform.localPosition = posOff;
            CurrentRifle.transform.localRotation = Roff;
        }
    }

    /// <summary>
    /// Same steps as ShowSniperByIndex, using slot 2 and GrenadePrefab.
    /// </summary>
    public void ShowGrenadeByIndex(int index) {
        if (_AvatarWeaponIndex[2] == index) {
            return;
        }
        _AvatarWeaponIndex[2] = index;
        if (CurrentGrenade) {
            Destroy(CurrentGrenade.gameObject);
            CurrentGrenade = null;
        }
        GameObject srPrefab = GrenadePrefab[index];
        if (srPrefab != null) {
            Vector3 posOff = srPrefab.transform.position;
            Quaternion Roff = srPrefab.transform.rotation;
            CurrentGrenade = Instantiate(srPrefab).GetComponent<WeaponObj>();
            Utils.SetParentToObject(CurrentGrenade.gameObject, transform, false);
            CurrentGrenade.transform.localPosition = posOff;
            CurrentGrenade.transform.localRotation = Roff;
        }
    }
}
