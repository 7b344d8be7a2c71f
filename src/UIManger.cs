/*
 * Empty MonoBehaviour; its Start and Update have no body.
 */
using UnityEngine;

public class UIManger : MonoBehaviour {
    void Start () {
	}
	void Update () {
	}
}
