using System.Collections.Generic;

/// <summary>
/// The roles the shop lists and the words a new role's name may not contain (matched ignoring case,
/// anywhere in the name).
/// </summary>
public static class RoleData
{
	public static List<RoleInfo> roleList = new List<RoleInfo>
	{
		new RoleInfo(1, "铁血雄鹰", "身经百战的特种兵，冲锋陷阵，擅长突击作战。"),
		new RoleInfo(2, "烈焰玫瑰", "冷静果敢的女狙击手，百步穿杨，一击致命。"),
	};

	public static List<string> prohibt = new List<string>
	{
		"admin", "gm", "管理员", "客服", "官方", "系统", "fuck", "傻逼", "操你",
	};
}
