/*
 * Each frame aims the cannon horizontally at the player, snaps it to the WhereCannonPut anchor and
 * pushes Pa 0.1 units along its own forward axis.
 */
using UnityEngine;

/// <summary>
/// 火炮更新.
/// </summary>
public class CannonUpdate : MonoBehaviour
{
	//火炮的位置
	public Transform Cannon;
	//目标位置
	public Transform Target;
	//玩家位置
	public Transform Player;

	public Transform WhereCannonPut;

	//打开炮弹穿透特效
	public Transform Pa;

    void Start ()
	{
		
	}

	void Update ()
	{
		//实例化一个target位置为玩家的x坐标和火炮的y坐标和玩家的z坐标
		UpdateSome ();
		UpdateCannonPos ();
		// The step is per frame and not scaled by Time.deltaTime, so Pa's speed follows the frame
		// rate.
		this.Pa.transform.Translate(0f,0f,0.1f);
	}

	/// <summary>
	/// (火炮与目标位置的更新集合)
	/// </summary>
	private void UpdateSome ()
	{
		// Target takes the cannon's height, so LookAt turns the cannon only around the vertical
		// axis; that height is read before UpdateCannonPos moves the cannon.
		float tempx = Player.position.x;
		float tempy = Cannon.position.y;
		float tempz = Player.position.z;
		Target.position = new Vector3 (tempx, tempy, tempz);
		//火炮看着目标位置
		Cannon.LookAt (Target);
		
	}
	private void UpdateCannonPos(){
		float tempx = WhereCannonPut.position.x;
		float tempy = WhereCannonPut.position.y;
		float tempz = WhereCannonPut.position.z;
		Cannon.position = new Vector3 (tempx, tempy, tempz);
	}
}
