using UnityEngine;

[System.Serializable]
public class FireType {
    /// <summary>
    /// Stored in WeaponObj.FireType. None is the value of an unset field.
    /// </summary>
    public enum Type {
        None,
        Raycast,
        Physics,
        Trajectory
    }
}
