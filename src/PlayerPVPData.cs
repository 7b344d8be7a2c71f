/*
 * Holds per-player PvP statistics, with static player and computer counts shared by every record.
 * WeaponNumber is read through EnemyData, and PlayerPVPName and PlayerPVPEnemyData are Data
 * subclasses built from JSON nodes.
 */
using SimpleJSON;
using LoaderLib.Datas;

public class PlayerPVPData
{
	//玩家数量
	public static int PlayerNumber;
	//电脑数量
	public static int EnemyNumber;

	public PlayerPVPData()
	{
	}

	//头像
	public string TX { get; set; }
	//姓名
	public string Name;
	public PlayerPVPName NameData;
	//击杀数
	public int KillNumber { get; set; }
	//死亡人数
	public int DieNumber { get; set; }
	//积分
	public int PointNumber { get; set; }
	//武器
	public int WeaponNumber
	{
		// Dereferences EnemyData, so EnemyData must be assigned before this property is read.
		get { return this.EnemyData.WeaponID; }
	}

	public PlayerPVPEnemyData EnemyData;
}

public class PlayerPVPName : Data {
	public PlayerPVPName(JSONNode node) : base(node) {}

	public string Name1 { get; set; }
	public string Name2 { get; set; }

}

public class PlayerPVPEnemyData : Data {
	public PlayerPVPEnemyData(JSONNode node = null) : base(node) {}

	//佣兵等级
	public int LV { get; set; }
	public int WeaponID { get; set; }
	public int Nowintensify { get; set; }
	public int critAdd { get; set; }
	public int firingRateAdd { get; set; }
	public int cartridgeAdd { get; set; }
	public int accurateAdd { get; set; }
	public int damageAdd { get; set; }
	public int recoilAdd { get; set; }

	/// <summary>
	/// Builds a new instance with a null node and copies all nine int properties; the copy shares
	/// nothing with the source.
	/// </summary>
	public PlayerPVPEnemyData Clone() {
		return new PlayerPVPEnemyData() {
			LV = this.LV,
			WeaponID = this.WeaponID,
			Nowintensify = this.Nowintensify,
			critAdd = this.critAdd,
			firingRateAdd = this.firingRateAdd,
			cartridgeAdd = this.cartridgeAdd,
			accurateAdd = this.accurateAdd,
			damageAdd = this.damageAdd,
			recoilAdd = this.recoilAdd,
		};
	}
}
