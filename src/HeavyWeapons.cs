/*
 * Scene-wide singleton that shows one heavy weapon under this object, chosen from WeaponsPrefab by
 * index, starting with index 0. It does not skip a repeated index, so each call destroys and
 * recreates the weapon, and it publishes the new instance to the Behavior Designer global variable
 * CurrentHeavyWeapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeavyWeapons : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the last awakened instance is the one referenced.
    /// </summary>
    public static HeavyWeapons instance;

    public List < GameObject > WeaponsPrefab;

    [HideInInspector]
    public GameObject CurrentWeapon;

    void Awake() {
        instance = this;
    }

    void Start() {
        ShowWeaponByIndex(0);
    }

    void Update() {

    }

    public void ShowWeaponByIndex(int index) {
        if (CurrentWeapon) {
            Destroy(CurrentWeapon);
            CurrentWeapon = null;
        }
        GameObject srPrefab = WeaponsPrefab[index];
        if (srPrefab != null) {
            Vector3 posOff = srPrefab.transform.position;
            Quaternion Roff = srPrefab.transform.rotation;
            // Spawned at the prefab's pose, reparented with world pose kept, then the same values
            // are rewritten as local pose so the offset is relative to this object.
            CurrentWeapon = (GameObject)Instantiate(srPrefab, posOff, Roff);
            CurrentWeapon.transform.parent = transform;

            CurrentWeapon.transform.localPosition = posOff;
            CurrentWeapon.transform.localRotation = Roff;
            BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("CurrentHeavyWeapon", CurrentWeapon);
            // Activated after registration, so a prefab saved inactive still appears.
            CurrentWeapon.SetActive(true);
        }
    }
}
