/*
 * Waits until the player is initialized, caches its Spine1 transform, then turns this object to
 * face it every frame.
 */
using UnityEngine;

public class ShootLookAt : MonoBehaviour {
	
	private GameObject player;
	private Transform player_head;
	
	private bool isInit;
	
	void Start () {
	}
	
	void Update () {
		if (!isInit) {
			if (GameSystem.instance.playerInit) {
				player = GameSystem.instance.player;
				player_head = player.GetComponent<AvatarProperties>().Spine1;
				isInit = true;
			}
		}
		else {
			this.gameObject.transform.LookAt(player_head);
		}
	}

}
