/*
 * Configures an AI avatar from a stored character record. ResetByID sets the ID, InitProperties
 * loads the record for that ID, InitWeapons builds the weapon and grenade from it, and then
 * AIStart runs, so weapons depend on the record loaded first.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FriendController : AvatarController
{
	public static int FRIEND_ID = 0;
	
	PlayerPVPData data;
	
	public int FriendType = 1;//1,小队战友;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		if (m_tree) {
			m_tree.RegisterEvent("BattleStart",OnBattleStart);
			m_tree.RegisterEvent("EnemyTrowBomb",OnEnemyTrowBomb);
		}
		
		_isInit = true;

	}
	
	void OnPlayerLeftMove()
	{}
	
	protected virtual void OnBattleStart ()
	{
	}
	
	protected virtual void OnEnemyTrowBomb ()
	{
	}
	
	public virtual void ResetEnemy ()
	{
	}
	
	protected override void InitProperties ()
	{
		
		// Only on map 5 does this listen to the player's cover event, and the handler is empty.
		if(GameConst.showMapIndex == 5)PlayerController.instance.m_tree.RegisterEvent ("IsInCover", OnPlayerLeftMove);
		
		if (m_tree) {
			m_tree.SetVariableValueSafe ("IsFirst", true);
			m_tree.SetVariableValueSafe ("CubPosGM", null);
			m_tree.SetVariableValueSafe ("OldCubPosGM", null);
			m_tree.SetVariableValueSafe ("SelfGameObject", gameObject);
		}

		// properties.ID must be a valid key into CharacterManger.persondata.
		data = CharacterManger.persondata[properties.ID];

		properties.name = data.Name;
		
		base.InitProperties ();
	}
	
	public void ResetByID (int ID = -1)
	{
		if (ID == -1) {
			// Pre-increment makes the first auto-assigned ID 1; all instances share the counter.
			properties.ID = ++FRIEND_ID;
		} else {
			properties.ID = ID;
		}
		
		InitProperties ();
		InitWeapons ();
		AIStart ();
	}
	
	protected override void 
		OnDisable ()
	{
		base.OnDisable ();
		
		properties.ID = 0;
	}
	
	protected override void InitWeapons ()
	{
		base.InitWeapons ();

		switch (FriendType) {
		
		case 1:
	
			// The array is replaced after the base call, leaving slot 0 from the record and slot 1
			// for the grenade.
			properties.weapons = new WeaponConfig[2];
			
			int wi=1,fri=UnityEngine.Random.Range(0, 7),ca;

			SetWeaponByDataId(data.EnemyData.WeaponID);



			Weapons.ShowGrenadeByIndex (0);

			SetGrenadeWeapon(1f);
			
			properties.weapons [1] = Grenade;
			
			// Grenade damage grows by 200 per level, so LV 3 gives 800.
			Grenade.Damage = 200 + SaveLoad.LV*200;
			
			properties.needUpdateWeapon = true;
			
			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("GrenadeGM", Grenade.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe ("GrenadeStartPos", Grenade.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe ("GrenadeDamage", Grenade.Damage);
				if (properties.weapons [0] != null)
					m_tree.SetVariableValueSafe ("WeaponId", properties.weapons [0].WeaponId);
			}
			
			// IDs up to 4 get 70–99% of the player's max HP and higher IDs get 100–129%, because
			// integer Random.Range excludes its upper bound. Example: with a player max HP of 1000
			// and ca of -10, health is 900.
			if (properties.ID <= 4) {
				ca=UnityEngine.Random.Range(-30, 0);
				properties.hp = properties.maxHp = PlayerController.instance.properties.maxHp*((100+ca)/100f);
			} else {
				ca=UnityEngine.Random.Range(0, 30);
				properties.hp = properties.maxHp = PlayerController.instance.properties.maxHp*((100+ca)/100f);
			}
			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ids 1–8 show rifle index id-1 at level Nowintensify, and ids 9 and up show sniper index id-9
	/// at level 1. Ids of 0 or below leave slot 0 unset, and the bonuses are passed as crit, firing
	/// rate, cartridge, accuracy, damage, recoil.
	/// </summary>
	public override void SetWeaponByDataId (int id)
	{

		var database = LoaderLib.Datas.Hash<ShootGame.Datas.Weapon.WeaponData>.LoadFromCache("weaponData");

		var database1 = LoaderLib.Datas.Hash<ShootGame.Datas.Weapon.WeaponUpgrade>.LoadFromCache("weaponUpgrade");

		var dataInfo = database.GetDataByID(id) as ShootGame.Datas.Weapon.WeaponData;
		var dataInfoup = database1.GetDataByID(id) as ShootGame.Datas.Weapon.WeaponUpgrade;
		
		
			
			if (id > 0) {
			    
				if (id < 9) {
					int guarLV = data.EnemyData.Nowintensify;
					int[] tu=new int[]{data.EnemyData.critAdd,data.EnemyData.firingRateAdd,data.EnemyData.cartridgeAdd,data.EnemyData.accurateAdd,data.EnemyData.damageAdd,data.EnemyData.recoilAdd};

					Weapons.ShowRifleByIndex (id - 1);
				SetRifleWeapon(dataInfo,dataInfoup,guarLV,tu[0],tu[1],tu[2],tu[3],tu[4],tu[5]);
					properties.weapons [0] = Rifle;
				} else {
					int guarLV = 1;
					int[] tu=new int[]{data.EnemyData.critAdd,data.EnemyData.firingRateAdd,data.EnemyData.cartridgeAdd,data.EnemyData.accurateAdd,data.EnemyData.damageAdd,data.EnemyData.recoilAdd};
					Weapons.ShowSniperByIndex (id - 9);
					SetSniperWeapon(dataInfo,dataInfoup,guarLV,tu[0],tu[1],tu[2],tu[3],tu[4],tu[5]);
					properties.weapons [0] = Sniper;
				}
				
			}
		
	}
}
