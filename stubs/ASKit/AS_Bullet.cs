// Stand-in for the AS_ sniper kit's AS_Bullet (outside library): the bullet data a hit zone reads.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
	public int Damage;
	public int HitForce;
	public Vector3 pointShoot;
}
