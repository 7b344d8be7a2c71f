/*
 * Extends AvatarWeapons with a heavy weapon slot that follows the same steps: skip a repeated
 * index, destroy the previous instance, instantiate the prefab, parent it here and reapply the
 * prefab's pose as a local offset. _HeavyIndex starts at -1 so the first call always runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerWeapons : AvatarWeapons {

    public List<GameObject> HeavyPrefab;

    public WeaponObj CurrentHeavy;

    private int _HeavyIndex = -1;

    void Start() {

    }

    void Update() {

    }

    public void ShowHeavyByIndex(int index) {
        if (_HeavyIndex == index) {
            return;
        }
        _HeavyIndex = index;
        if (CurrentHeavy) {
            Destroy(CurrentHeavy.gameObject);
            CurrentHeavy = null;
        }
        GameObject srPrefab = HeavyPrefab[index];
        if (srPrefab != null) {
            Vector3 posOff = srPrefab.transform.position;
            Quaternion Roff = srPrefab.transform.rotation;
            CurrentHeavy = Instantiate(srPrefab).GetComponent<WeaponObj>();
            Utils.SetParentToObject(CurrentHeavy.gameObject, transform, false);
            CurrentHeavy.transform.localPosition = posOff;
            CurrentHeavy.transform.localRotation = Roff;
        }
    }
}
