using UnityEngine;

/// <summary>
/// A role's card in the shop's role list: name, portrait and state; its button previews the role
/// (StoreUI.RoleClick with selectRole set).
/// </summary>
public class RoleCard : MonoBehaviour
{
	RoleInfo role;
	UILabel name;
	UISprite icon;
	UILabel state;

	void Awake()
	{
		name = transform.Find("Name").GetComponent<UILabel>();
		icon = transform.Find("Icon").GetComponent<UISprite>();
		state = transform.Find("Btn/Label").GetComponent<UILabel>();
		transform.Find("Btn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnBtnClick"));
	}

	public void SetRole(RoleInfo info)
	{
		role = info;
		name.text = info.Name;
		icon.spriteName = info.ID.ToString();
		BtnShow();
	}

	/// <summary> In use (the save's sex), owned (its role slot is set) or not owned. </summary>
	public void BtnShow()
	{
		if (role == null)
			return;
		if (SaveLoad.sex == role.ID)
			state.text = "使用中";
		else if (SaveLoad.role[role.ID - 1] != 0)
			state.text = "已拥有";
		else
			state.text = "未拥有";
	}

	void OnBtnClick()
	{
		StoreUI._instance.selectRole = role.ID;
		StoreUI._instance.RoleClick();
	}
}
