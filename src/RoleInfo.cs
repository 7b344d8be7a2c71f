/// <summary> One playable role: ID 1 the boy, 2 the girl (StoreUI.selectRole, SaveLoad.sex). </summary>
public class RoleInfo
{
	public int ID;
	public string Name;
	public string Des;

	public RoleInfo(int id, string name, string des)
	{
		ID = id;
		Name = name;
		Des = des;
	}
}
