using UnityEngine;

/// <summary>
/// 角色部分受击分析
/// </summary>
public class DamagePart : MonoBehaviour {

    //倍乘系数
    public float DamageMutiply;

	// 使用这个去初始化
	void Start () {
	
	}
	
	// 每一帧调用一次
	void Update () {
	
	}
}
