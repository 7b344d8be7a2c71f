/*
 * Holds a prefab reference and also runs in the editor outside Play mode.
 */
using UnityEngine;
using LitJson;
[ExecuteInEditMode]
public class PrefabInstance : MonoBehaviour {

   public GameObject prefab;
}
