using UnityEngine;

/// <summary>
/// What the loading screen (LoadingUI) shows for the coming battle: a tip and the background number
/// ("bg_Loading" + roll). LoadScreen picks both before it loads a scene.
/// </summary>
public class Loading
{
	public static string titx = "";
	public static int roll = 1;

	static readonly string[] tips =
	{
		"提示：瞄准敌人的头部可以造成爆头伤害。",
		"提示：强化武器配件可以大幅提升战斗力。",
		"提示：血量不足时记得使用医疗包。",
		"提示：三星通关的关卡可以使用扫荡券扫荡。",
		"提示：手雷和火力压制可以对付成群的敌人。",
	};

	/// <summary> A random tip and one of the two battle backgrounds (3 is PvP's own). </summary>
	public static void Next()
	{
		titx = tips[Random.Range(0, tips.Length)];
		roll = Random.Range(1, 3);
	}
}
