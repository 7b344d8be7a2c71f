/*
 * Configures enemy avatars: pushes target and weapon data into the enemy's behavior tree, picks
 * rows from the enemy and wave tables, and scales damage and health by the wave coefficient.
 * InitProperties registers OnPlayerLeftMove on the player's "IsInCover" tree event, sets tree
 * variables, then runs InitWeapons before base initialization, and ResetAvatar reruns this chain.
 * InitWeapons applies fixed per-type weapon settings first and then overwrites first-weapon damage
 * and health from table values. OnPause keeps each tree's "IsPause" variable in step with a static
 * flag shared by all enemies.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class EnemyController : AvatarController
{
	/// <summary>
	/// Chooses weapon layout, stat row, sound and tree setup; types 16–19 get grenade tree
	/// variables, and 301–305 and 201 read other enemy table rows.
	/// </summary>
	public int enemyType;

	public GameObject UAV;

	float rand;

	float timezombie;

	/// <summary>
	/// Becomes 3 in Awake on map 5 waves 1–3, otherwise stays -3.
	/// </summary>
	int playerPosZ = -3;

	public static int[] posplayer=new int[]{10,10,10};

	public static int typeplayer = 0;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		if (m_tree) {
			m_tree.RegisterEvent("BattleStart",OnBattleStart);
			m_tree.RegisterEvent("EnemyTrowBomb",OnEnemyTrowBomb);
		}
		if(GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 1 || GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 2 || GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 3)
			playerPosZ = 3;
		
	}

	void OnEnable()
	{

		// Brings the tree's pause flag in line with the shared flag each time the object becomes
		// enabled.
		OnPause ();
	}

	/// <summary>
	/// Runs on the player's "IsInCover" tree event and recomputes the tree's "CubPos" aim point
	/// from the player's current position. Types 16/17 aim 3 units ahead of the player with up to 2
	/// units of sideways jitter, 18 aims at the player's position, and 19 aims 4.5 units ahead.
	/// </summary>
	void OnPlayerLeftMove()
	{
		if(m_tree)
		{
			if(enemyType == 16||enemyType == 17)
			{
				m_tree.SetVariableValueSafe("CubPos",OnExcursionPos(3f,-2f,2f));
			}
			if(enemyType == 18)
			{
				m_tree.SetVariableValueSafe("CubPos",GameSystem.instance.player.transform.position);
			}
			if(m_tree &&enemyType == 19)
			{
				m_tree.SetVariableValueSafe("CubPos",OnExcursionPos(4.5f,-2f,2f));
				// Off map 5, a random distance of 4–5 replaces the fixed 4.5 just written.
				if(GameConst.showMapIndex != 5)
					m_tree.SetVariableValueSafe("CubPos",OnExcursionPos(Random.RandomRange(4f,5f),-2f,2f));

			}

		}
	}

	void OnPlayerRightMove()
	{
		if (m_tree&& enemyType != 19) {
		}
		if (m_tree && enemyType == 19) {
		}
	}
	
	protected virtual void OnEnemyTrowBomb ()
	{
	}
	
	protected virtual void OnBattleStart ()
	{
	}
	
	/// <summary>
	/// Rebuilds base state, then reruns InitProperties, which registers the cover event again and
	/// rebuilds weapons and stats.
	/// </summary>
	public override void ResetAvatar ()
	{
		base.ResetAvatar ();
		
		InitProperties ();
	}

	public static bool Ispausestatic;

	/// <summary>
	/// Does nothing if the tree has no "IsPause" variable or the variable already matches
	/// Ispausestatic. Otherwise it writes the flag and schedules itself 3 seconds later; that call
	/// finds the values equal and stops, unless the static flag changed in between. m_tree must be
	/// non-null here.
	/// </summary>
	public void OnPause()
	{

		if(m_tree.GetVariable("IsPause")!=null)
		if((bool)m_tree.GetVariable("IsPause").GetValue() != Ispausestatic)
		{
			TimerUtil.In(3f, OnPause);
			m_tree.SetVariableValueSafe("IsPause",Ispausestatic);
		}
	}

	
	protected override void InitProperties ()
	{
		
		// This registration happens on every call, including each ResetAvatar.
		PlayerController.instance.m_tree.RegisterEvent ("IsInCover", OnPlayerLeftMove);
		
		if (m_tree) {
			// Resets tree state for a fresh run: "IsFirst" is true and both cover object
			// references are null.
			m_tree.SetVariableValueSafe ("IsFirst", true);
			m_tree.SetVariableValueSafe ("CubPosGM", null);
			m_tree.SetVariableValueSafe ("OldCubPosGM", null);
			m_tree.SetVariableValueSafe ("SelfGameObject", gameObject);
			m_tree.SetVariableValueSafe ("LookAtGameObject",GameSystem.instance.player);
		
		}
		// Weapons and stats are set before the base initialization runs.
		InitWeapons ();
		
		base.InitProperties ();
	}
	/// <summary>
	/// Returns a point distance units along the player's forward axis (TransformPoint applies the
	/// player's rotation and scale), shifted along its right axis by a random amount between a and
	/// b. Example: a player at the origin facing +Z with unit scale, distance 3 and a random value
	/// of 1.5 gives (1.5, 0, 3).
	/// </summary>
	Vector3 OnExcursionPos(float distance = 0f,float a = -2,float b = 2)
	{
		Vector3 cubpos = Vector3.zero;
		cubpos = GameSystem.instance.player.transform.TransformPoint(Vector3.forward*distance);
		cubpos+= GameSystem.instance.player.transform.right*Random.RandomRange(a,b);
		return cubpos;
	}

	float OnRandPlayer(float a=-2f,float b=2f)
	{
		rand = Random.Range(a,b);
		return rand;
	}
	/// <summary>
	/// Handles the "Sound" tree event, which types 16, 17 and 19 register, and plays guide sound
	/// 42–45 by type at the player's position. Type 17 passes the player's transform where the
	/// other types pass this enemy's transform.
	/// </summary>
	void OnSound()
	{  
		switch(enemyType)
		{
			case 16:
				
				Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[42],PlayerController.instance.gameObject.transform.position,1,transform,1);
			break;
			case 17:
				Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[43],PlayerController.instance.gameObject.transform.position,1,PlayerController.instance.gameObject.transform,1);
			
					break;
			case 18:
				
				Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[44],PlayerController.instance.gameObject.transform.position,1,transform,1);
				break;
			case 19:
				
				Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[45],PlayerController.instance.gameObject.transform.position,1,transform,1);
				break;
		}
	}
	
	/// <summary>
	/// Picks the enemy row and the wave coefficient, fills properties.weapons and tree variables
	/// per type, then derives damage and health. properties.weapons must already hold index 0, and
	/// also index 1 for types 1, 6, 301, 302 and 305.
	/// </summary>
	protected virtual void 
		InitWeapons ()
	{

		var dataEnemy = LoaderLib.Datas.Hash<ShootGame.Datas.Enemy.EnemyInfo>.LoadFromCache("EnemyInfo");
		var datas = LoaderLib.Datas.Hash<ShootGame.Datas.Wave.Checkpoint>.LoadFromCache("CheckPoint");
		var datas0 = LoaderLib.Datas.Hash<ShootGame.Datas.Wave.Checkpoint0>.LoadFromCache("guide");
		// Defaults to the row whose id equals enemyType. The switch and the 201 check redirect
		// some types: 301→12, 302→13, 303→14, 304→15, 305→21 and 201→8.
		var enemyinfo = dataEnemy.GetDataByID(enemyType) as ShootGame.Datas.Enemy.EnemyInfo;
		switch(enemyType)
		{
			case 301:
				enemyinfo = dataEnemy.GetDataByID(12) as ShootGame.Datas.Enemy.EnemyInfo;

				
				break;

			case 302:
				
				enemyinfo = dataEnemy.GetDataByID(13) as ShootGame.Datas.Enemy.EnemyInfo;
				
				break;

			case 303:
				
				enemyinfo = dataEnemy.GetDataByID(14) as ShootGame.Datas.Enemy.EnemyInfo;
				
				break;
			case 304:
				
				enemyinfo = dataEnemy.GetDataByID(15) as ShootGame.Datas.Enemy.EnemyInfo;
				
				break;
			case 305:
				enemyinfo = dataEnemy.GetDataByID(21) as ShootGame.Datas.Enemy.EnemyInfo;
				
				break;
		}
		if(enemyType == 201)enemyinfo = dataEnemy.GetDataByID(8) as ShootGame.Datas.Enemy.EnemyInfo;

		ShootGame.Datas.Wave.Checkpoint data=null;
		ShootGame.Datas.Wave.Checkpoint0 data0=null;
		int showwave = 0;
		float coefficien = 0;
		// Map 0 reads the guide table by wave index; if no row exists, the coefficient stays 0.
		if(GameConst.showMapIndex == 0)
		{
			var d =(datas0.GetDataByID(GameConst.showWaveIndex));
			if(d != null)
			{
				data0 = d as ShootGame.Datas.Wave.Checkpoint0;
				coefficien = data0.coefficient;
			}
		}else{
			// Six waves per map; ids of 31 or more are shifted up by 30, and 68 is remapped to 63.
			// Example: map 3 wave 4 gives 2*6+4=16, and map 7 wave 2 gives 38, then 68, then 63.
			showwave = (GameConst.showMapIndex-1)*6+GameConst.showWaveIndex;
			if(showwave >=31)
				showwave += 30;
			if(showwave == 68)showwave = 63;
			data =(datas.GetDataByID(showwave)) as ShootGame.Datas.Wave.Checkpoint;
			// Two specific map/wave pairs replace the computed id with a fixed one.
			if (GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 6) {
					data = datas.GetDataByID(23) as ShootGame.Datas.Wave.Checkpoint;
			}
			if(GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
			{
				data = datas.GetDataByID(30) as ShootGame.Datas.Wave.Checkpoint;
				
			}
			// The boss and TSGK flags override the row by wave index. TSGK is checked last, so it
			// wins when both are set, and wave indices outside a switch keep the earlier row.
			if(SaveLoad.isBoss)
			{
				switch(GameConst.showWaveIndex)
				{
				case 3:
					data = datas.GetDataByID(100) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 4:
					data = datas.GetDataByID(101) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 6:
					data = datas.GetDataByID(102) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 7:
					data = datas.GetDataByID(103) as ShootGame.Datas.Wave.Checkpoint;
					break;
				}

			}
			if(SaveLoad.TSGK)
			{
				switch(GameConst.showWaveIndex)
				{
				case 1:
					data = datas.GetDataByID(51) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 2:
					data = datas.GetDataByID(52) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 3:
					data = datas.GetDataByID(53) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 4:
					data = datas.GetDataByID(54) as ShootGame.Datas.Wave.Checkpoint;
					break;
				case 5:
					data = datas.GetDataByID(55) as ShootGame.Datas.Wave.Checkpoint;
					break;
				}
				
			}
			
			// The chosen id must exist, since data is read without a null check. Difficulty mode
			// doubles the coefficient except in boss mode, so 1.5 becomes 3.
			coefficien = data.coefficient;
			if(SaveLoad.isDifficulty && !SaveLoad.isBoss)
			coefficien *= 2;
		}
		WeaponConfig weaponFirst = null;
		WeaponConfig weaponSecond = null;
		// Damage values set here for the first weapon are overwritten after the switch. Types
		// without a case, such as 303, leave weaponFirst null and skip the damage and health step.
		switch (enemyType) {
			case 1:
		
				weaponFirst = properties.weapons [0];
			
				weaponFirst.WeaponId = 2;
				weaponFirst.Name = "冲锋枪";
				weaponFirst.Accuracy = 0;
				weaponFirst.BulletBoxCount = 100;
				weaponFirst.BulletsLeft = 36;
				weaponFirst.MaxBullets = 36;

				weaponFirst.Damage = 50;
				weaponFirst.HasWeapon = true;
				weaponFirst.ShootTimeout = 0.16f;
				weaponFirst.ShootRange = 800;
				weaponFirst.UseScope = false;

				weaponSecond = properties.weapons [1];

				weaponSecond.WeaponId = 3;
				weaponSecond.Name = "手雷";
				weaponSecond.BulletBoxCount = 100;
				weaponSecond.BulletsLeft = 1;
				weaponSecond.MaxBullets = 1;

				// The grenade deals 30% of the player's max HP, so 1000 gives 300; nothing
				// overwrites this value later.
				weaponSecond.Damage = (int)(PlayerController.instance.properties.maxHp*0.3f);

				weaponSecond.HasWeapon = true;
				weaponSecond.ShootTimeout = 0f;
				weaponSecond.ShootRange = 800;
				weaponSecond.UseScope = false;
			
			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
			}

				break;
			case 2:
		
				weaponFirst = properties.weapons [0];
			
				weaponFirst.WeaponId = 100;
				weaponFirst.Name = "加特林";
				weaponFirst.Accuracy = 0;
				weaponFirst.BulletBoxCount = 100;
				weaponFirst.BulletsLeft = 36;
				weaponFirst.MaxBullets = 36;

				weaponFirst.Damage = 20;
				weaponFirst.HasWeapon = true;
				weaponFirst.ShootTimeout = 0.08f;
				weaponFirst.ShootRange = 800;
				weaponFirst.UseScope = false;

			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
			}

				break;
			case 3:
		
				weaponFirst = properties.weapons[0];
			
				weaponFirst.WeaponId = 2;
				weaponFirst.Name = "冲锋枪";
				weaponFirst.Accuracy = 0;
				weaponFirst.BulletBoxCount = 100;
				weaponFirst.BulletsLeft = 36;
				weaponFirst.MaxBullets = 36;

				weaponFirst.Damage = 50;
				weaponFirst.HasWeapon = true;
				weaponFirst.ShootTimeout = 0.16f;
				weaponFirst.ShootRange = 800;
				weaponFirst.UseScope = false;

				
			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
			}
			break;
			
		case 4:
		
			weaponFirst = properties.weapons [0];
			
			weaponFirst.WeaponId = 1;
			weaponFirst.Name = "狙击枪";
			weaponFirst.Accuracy = 0;
			weaponFirst.BulletBoxCount = 100;
			weaponFirst.BulletsLeft = 1;
			weaponFirst.MaxBullets = 1;

			weaponFirst.Damage = 200;
			weaponFirst.HasWeapon = true;
			weaponFirst.ShootTimeout = 3f;
			weaponFirst.ShootRange = 800;
			weaponFirst.UseScope = true;
			
			// Uses the "WeaponSlot" child as the laser object when none is assigned; if that child
			// is missing, the laser object stays null.
			if (weaponFirst.weaponObj.LaserObject == null) {
				
				var tt = weaponFirst.weaponObj.transform.FindChild ("WeaponSlot");
				if (tt != null)
					weaponFirst.weaponObj.LaserObject = tt.gameObject;
			}
			
			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
			}
			break;
			
		case 5:
		
			weaponFirst = properties.weapons[0];
			
			weaponFirst.WeaponId = 4;
			weaponFirst.Name = "手枪";
			weaponFirst.Accuracy = 0;
			weaponFirst.BulletBoxCount = 100;
			weaponFirst.BulletsLeft = 36;
			weaponFirst.MaxBullets = 36;

				weaponFirst.Damage = 100;
			weaponFirst.HasWeapon = true;
			weaponFirst.ShootTimeout = 0.16f;
			weaponFirst.ShootRange = 800;
			weaponFirst.UseScope = false;
			
			
			if (m_tree) {
				
				m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
			}
			break;

			case 6:
			
				weaponFirst = properties.weapons[0];
				
				weaponFirst.WeaponId = 2;
				weaponFirst.Name = "冲锋枪";
				weaponFirst.Accuracy = 0;
				weaponFirst.BulletBoxCount = 100;
				weaponFirst.BulletsLeft = 36;
				weaponFirst.MaxBullets = 36;

				weaponFirst.Damage = 50;
				weaponFirst.HasWeapon = true;
				weaponFirst.ShootTimeout = 0.16f;
				weaponFirst.ShootRange = 800;
				weaponFirst.UseScope = false;
				
				weaponSecond = properties.weapons [1];
				
				weaponSecond.WeaponId = 1;
				weaponSecond.Name = "炸弹";
				weaponSecond.HasWeapon = true;
				
			
				if (m_tree) {
				
					m_tree.SetVariableValueSafe ("WeaponId", weaponFirst.WeaponId);
					// This type also hands the tree the UAV object and the coefficient.
					m_tree.SetVariableValueSafe ("UAVGameObject", UAV);
					m_tree.SetVariableValueSafe ("Coefficient", coefficien);
				}
				break;
		case 16:
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			if (m_tree) {
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("CubPos", OnExcursionPos(3f,-2f,2f));
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
				m_tree.RegisterEvent("Sound",OnSound);	
			}
			break;
		case 17:
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			if (m_tree) {
				m_tree.RegisterEvent("Sound",OnSound);	
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("CubPos", OnExcursionPos(3f,-2f,2f));
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
			}
			break;
		case 18:
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			if (m_tree) {
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("CubPos",GameSystem.instance.player.transform.position);
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
			}
			break;
		case 19:
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			if (m_tree) {
				m_tree.RegisterEvent("Sound",OnSound);	
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("CubPos", OnExcursionPos(4.5f,-2f,2f));
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
			}
			break;
			case 301:
				weaponFirst = properties.weapons[0];
				weaponFirst.WeaponId = 100;
				weaponFirst.Name = "加特林";
				weaponFirst.Accuracy = 0;
				weaponFirst.BulletBoxCount = 100;
				weaponFirst.BulletsLeft = 36;
				weaponFirst.MaxBullets = 36;

			weaponFirst.Damage = 20;
				
				weaponFirst.HasWeapon = true;
				weaponFirst.ShootTimeout = 0.08f;
				weaponFirst.ShootRange = 800;
				weaponFirst.UseScope = false;

				weaponSecond = properties.weapons[1];
				weaponSecond.Damage = 100;
				
				if (m_tree) {
					m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
					// This type takes its grenade object from the second weapon, while 302, 304
					// and 305 use the first.
					m_tree.SetVariableValueSafe("GrenadeGM", weaponSecond.weaponObj.PhysicsFireObject);
					m_tree.SetVariableValueSafe("GrenadeStartPos", weaponSecond.weaponObj.PhysicsFireObjectPosition);
					m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
				}
			break;
		case 302:
				weaponFirst = properties.weapons[0];
				weaponFirst.Damage = 100;
				
				weaponSecond = properties.weapons[1];
			weaponSecond.Damage = 800;
				if (m_tree) {
					m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
					m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
					m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
					m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
				}
			break;
		case 304:
			
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			
			if (m_tree) {
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
			}
			break;
		case 305:
			weaponFirst = properties.weapons[0];
			weaponFirst.Damage = 100;
			
			weaponSecond = properties.weapons[1];
			weaponSecond.Damage = 800;
			if (m_tree) {
				m_tree.SetVariableValueSafe("WeaponId", weaponFirst.WeaponId);
				m_tree.SetVariableValueSafe("GrenadeGM", weaponFirst.weaponObj.PhysicsFireObject);
				m_tree.SetVariableValueSafe("GrenadeStartPos", weaponFirst.weaponObj.PhysicsFireObjectPosition);
				m_tree.SetVariableValueSafe("WaveGM",WaveManager.instance.gameObject);
			}
			break;
		case 201:
			weaponFirst = properties.weapons[0];
			
			break;
		}

		if (weaponFirst != null) {
			// Damage and health are the row's base values times GameSystem.OnMaxStar(coefficien);
			// enemyinfo must be non-null here.
			weaponFirst.Damage = (int)(enemyinfo.baseAtk*GameSystem.OnMaxStar(coefficien));

			properties.hp = properties.maxHp = (enemyinfo.baseHp*GameSystem.OnMaxStar(coefficien));
			// Map 1 wave 6 sets health to 100 regardless of the row.
			if(GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6)
				properties.hp = properties.maxHp = 100;

			if(m_tree)
			{

				switch(enemyType)
				{
				// On map 0 wave 3, damage is 1 and "Damage2" is 250. Elsewhere, damage keeps its
				// computed value and "Damage2" is 60% of the player's max HP, so 1000 gives 600.
				case 301:
					int a = 1;
					int b = 250;
					if(GameConst.showMapIndex != 0 ||GameConst.showWaveIndex != 3)
					{a = weaponFirst.Damage;
						b=(int)(PlayerController.instance.properties.maxHp*0.6f);}
					weaponFirst.Damage = a;
					m_tree.SetVariableValueSafe("Damage",a);
					m_tree.SetVariableValueSafe("Damage2",b);
					break;
				case 302:
				case 304:
					// The tree gets 40% of the player's max HP, while the weapon keeps its
					// computed damage.
					m_tree.SetVariableValueSafe("Damage",(int)(PlayerController.instance.properties.maxHp*0.4f));
					break;
				default:
					m_tree.SetVariableValueSafe("Damage",weaponFirst.Damage);
					break;
				}
			}
			
		}
	}


}
