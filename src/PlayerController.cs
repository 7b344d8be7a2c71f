/*
 * Connects the player character to the UI, the behavior tree and saved progress. Awake caches the
 * singleton, nav agent, animator and the player-specific property and weapon objects. Start then
 * builds the loadout and health from saved data and registers behavior tree events. Most action
 * state (reload, swap, grenade, heavy weapon, cover, press, revive) lives in behavior tree
 * variables, so UI handlers check canIntractiveUI and then send tree events. The damage entry
 * points funnel into dealDamage, and those taking a DamageConfig share currentDMGConfig so a
 * repeated hit with the same Base is ignored.
 */
using UnityEngine;

public class PlayerController : AvatarController
{
		/// <summary>
		/// Assigned in Awake, so it refers to the player whose Awake ran last.
		/// </summary>
		public static PlayerController instance ;

		[HideInInspector]
		public PlayerProperties playerProperties ;
		[HideInInspector]
		public PlayerWeapons playerWeapons ;

		public GameObject kongXi ;

		/// <summary>
		/// Floor applied to hp in dealDamage after damage is subtracted; with a positive value hp
		/// cannot reach zero there, so that path never marks the player dead.
		/// </summary>
		public int MinHp ;

		/// <summary>
		/// Both values are handed to the behavior tree in initProperties.
		/// </summary>
		public float Spine1RotationAdjust;
		public float Spine1RotationOffsetY;

		private UIControl uIControl;

		protected override void Awake ()
		{
				base.Awake();
				instance = this ;

				thisNav = GetComponent<NavMeshAgent>();

				m_animator = gameObject.GetComponent<Animator>();

				playerProperties = properties as PlayerProperties;
				playerWeapons = Weapons as PlayerWeapons ;
		}

		void Start ()
		{
				uIControl = UIControl.instance ;
				// The animator's IsGirl flag is the inverse of the selected gender.
				m_animator.SetBool("IsGirl" , !GameSystem.instance.playerIsMale) ;
				// Turns the player around Y by the current wave's world rotation.
				transform.Rotate(new Vector3(0f , GameSystem.instance.currentWave.GameWorldRotationY , 0f)) ;
				// initProperties runs before initBehaviorEvent because it fills tree variables and
				// weapon slots; _isInit is set only after both finish.
				initProperties() ;
				initBehaviorEvent() ;
				if (GameConst.IsPvP)
				{
						m_tree.SetVariableValueSafe("RevivePos" , WaveManager.instance.PlayerSpawnPointsNear) ;
				}
				_isInit = true ;
		}

		void Update ()
		{
				// On the first Update the tree is enabled and the shared playerInit flag is
				// raised, and the rest of the logic waits for the next frame.
				if(GameSystem.instance.playerInit == false)
				{
						if(m_tree)
								m_tree.enabled = true ;
						GameSystem.instance.playerInit = true ;
				}
				else
				{
						if(uIControl.mainUI.isInit)
						{

						}
						// Decays the cursor offset toward zero at 70 units per second, so an
						// offset of 35 is gone after 0.5 s.
						playerProperties.cursorOffset = Mathf.MoveTowards(playerProperties.cursorOffset , 0 , Time.deltaTime * 70f) ;
						// While the action camera plays, an active press is released. Otherwise a
						// held UI button is re-sent each frame until the tree reports IsPress, so
						// the press is retried after canIntractiveUI had blocked it.
						if(GameSystem.instance.actionCam && GameSystem.instance.actionCam.InAction)
						{
								if(IsPress)
								{
										AttackReleaseHandler();
								}
						}
						else
						{
								if(WaveManager.instance.IsGameOver || IsDead)
								{
										// Game over or death drops the held button so it stops
										// being retried.
										_IsUIAttackPress = false ;
								}
								if(_IsUIAttackPress && !IsPress)
								{
										AttackPressHandler();
								}
						}
				}
		}

		private NavMeshAgent thisNav ;
		/// <summary>
		/// Whether the UI attack button is held; set by AttackPressHandler and cleared by
		/// AttackReleaseHandler and Update.
		/// </summary>
		private bool _IsUIAttackPress;

		/// <summary>
		/// 伤害计算方式
		/// </summary>
		public void dealDamage(int Damage, float scale = 1)
		{
				// The isNoHurt check runs before scaling, so no state changes at all for an
				// invulnerable player.
				if(properties.isNoHurt) return ;

				// Scales and truncates but never goes below 1: 10 at 0.3 gives 3, while 2 at 0.3
				// gives 0 and is raised to 1.
				Damage = Mathf.Max(1, (int) (Damage * scale));

				if(WaveManager.instance.IsGameOver)
				{
						return ;
				}
				// Damage is subtracted only while hp is positive, then clamped: hp 50 hit for 80
				// with MinHp 0 gives -30, raised to 0.
				if (properties.hp > 0)
				{
						properties.hp -= Damage;

						properties.hp = Mathf.Max(MinHp, properties.hp);
				}
				// On death the tree and property flags are set and currentDMGConfig is cleared, so
				// the duplicate-hit check starts fresh after a revive.
				if (properties.hp <= 0)
				{
						m_tree.SetVariableValueSafe("IsDead", true);
						properties.isDead = true ;

						currentDMGConfig = null ;
				}
		}

		
		public void ReviveMe()
		{
				// Revive refills the current weapon's bullets and hp and tells the tree revive
				// type 1; UnReviveMe only sends type 2 without healing.
				if(properties.hp == 0 || properties.isDead)
				{
						properties.CurrentSelectedWeapon.BulletsLeft = properties.CurrentSelectedWeapon.MaxBullets ;
						properties.hp = properties.maxHp ;
						properties.isDead = false ;
						m_tree.SetVariableValueSafe("IsReviveType" , 1);
				}
		}

		public void UnReviveMe()
		{
				if(properties.hp == 0 || properties.isDead)
				{
						m_tree.SetVariableValueSafe("IsReviveType" , 2);
				}
		}

		/// <summary>
		/// The last DamageConfig accepted; a new one with an equal Base is dropped by the
		/// DamageConfig handlers.
		/// </summary>
		DamageConfig currentDMGConfig = null ;
		Animator m_animator ;

		public void DamageFromAxe(DamageConfig dmg)
		{
				// Same as the grenade path, but blocked while using the heavy weapon and also
				// shows tool mark 2.
				if(CanDamaged == false || IsHeavyWeapon)		return ;
				MainUI._instance.OnToolMark(2);
				DamageFromGrenade(dmg);
		}

		public void DamageFromGrenade(DamageConfig dmg)
		{
				if(CanDamaged == false) return ;

				// The duplicate check and recording happen before the self-hit check, so even the
				// player's own config is recorded.
				if(currentDMGConfig != null && currentDMGConfig.Base == dmg.Base)
				{
						return ;
				}
				currentDMGConfig = dmg ;
				if(dmg.Sender == gameObject || IsHeavyWeapon)
				{
						return ;
				}

				// Without a main camera the config is recorded but no damage is applied.
				if(Camera.main == null || Camera.main.tag != "MainCamera")
				{
						return;
				}

				// Grenade damage is not reduced by cover, unlike ReceiveDamage and Damage.
				dealDamage(dmg.Damage) ;

				if(dmg.Sender)
				{
						// Converts the sender's position to an offset from screen centre: on
						// 1920x1080 a point at (1500, 300) becomes (540, -240).
						Vector2 offset = Camera.main.WorldToScreenPoint(dmg.Sender.transform.position);
						offset.x -= Screen.width/2 ;
						offset.y -= Screen.height/2 ;
						uIControl.mainUI.AttackerDirUpdate(offset);

						if(GameConst.IsPvP && IsDead)
						{
								// The killer ID falls back to 0 when the sender has no
								// AvatarProperties; the assist ID stays 0.
								int killerID = 0;
								int assistID = 0;
								AvatarProperties tempAvatar = dmg.Sender.GetComponent<AvatarProperties>();
								if (tempAvatar != null)
								{
										killerID = tempAvatar.ID;
								}
								MainUI._instance.OnPvPKillCount(killerID, assistID);
						}
				}
		}

		public void ReceiveDamage(DamageConfig dmg)
		{
				if(CanDamaged == false) return ;
				if(dmg.Sender == gameObject || IsHeavyWeapon)		return ;

				if(currentDMGConfig != null && currentDMGConfig.Base == dmg.Base)
				{
						return ;
				}
				currentDMGConfig = dmg ;

				// Cover cuts damage to 30%, and it is applied before the camera check, so damage
				// lands even without a main camera.
				dealDamage(dmg.Damage, IsInCover ? 0.3f:1f) ;

				if(Camera.main == null || Camera.main.tag != "MainCamera")
				{
						return;
				}

				if(dmg.Sender)
				{
						// Projection here uses the third-person camera base rather than
						// Camera.main.
						Vector2 offset = GameSystem.instance.TPCamera.CameraBase.WorldToScreenPoint(dmg.Sender.transform.position);
						offset.x -= Screen.width/2 ;
						offset.y -= Screen.height/2 ;
						uIControl.mainUI.AttackerDirUpdate(offset);
				}
		}

		public void Damage(vp_DamageInfo dmg)
		{
				if(CanDamaged == false) return ;

				// vp_DamageInfo hits have no duplicate filter; each call deals damage.
				if(dmg.Source == transform || IsHeavyWeapon)		return ;

				dealDamage((int) dmg.Damage, IsInCover ? 0.3f:1f) ;

				if(Camera.main == null || Camera.main.tag != "MainCamera")
				{
						return;
				}

				if(dmg.Source)
				{
						Vector2 offset = GameSystem.instance.TPCamera.CameraBase.WorldToScreenPoint(dmg.Source.position);
						offset.x -= Screen.width/2 ;
						offset.y -= Screen.height/2 ;
						uIControl.mainUI.AttackerDirUpdate(offset);
				}

				if(GameConst.IsPvP && IsDead)
				{
						// The killer is found through the shooter's Root; if OriginalSource has no
						// vp_Shooter, no kill is reported.
						vp_Shooter tempShooter = dmg.OriginalSource.GetComponent<vp_Shooter>();
						if (tempShooter != null)
						{
								int killerID = 0;
								int assistID = 0;
								AvatarProperties tempAvatar = tempShooter.Root.GetComponent<AvatarProperties>();
								if (tempAvatar != null)
								{
										killerID = tempAvatar.ID;
								}
								MainUI._instance.OnPvPKillCount(killerID, assistID);
						}
				}
		}
		/// <summary>
		/// 恢复HP
		/// </summary>
		public void RecoveryHP()
		{
				if(!CanDamaged)		return ;
				// The billing prompt appears whenever no medkits remain, before the other checks
				// decide whether to heal.
				if(properties.xuebao <= 0)
				{
						MainUI._instance.OnBilling(1);
				}
				// Healing is refused when dead, without medkits or already at full hp, so a medkit
				// is never spent for nothing.
				if(IsDead || properties.xuebao <= 0 || properties.hp == properties.maxHp)
				{
						return ;
				}
				properties.xuebao -- ;
				properties.hp = properties.maxHp ;
				Utils.PlaySoundAtPosition(MainUI._instance.GuideSound[15] , Vector3.zero, 1f, this.transform , 1f) ;

				// The effect is parented and placed on the player so it follows them.
				GameObject obj = Spawner.Spawn(BuffParticles.Instance.SelectParticle("RecoverHP")) ;
				obj.transform.parent = this.gameObject.transform ;
				obj.transform.position = this.gameObject.transform.position ;
				// The live counter, two saved counters and their saves are updated after each
				// successful heal.
				DCEventManger.Medikitnumber++;
				SaveLoad.SYYL ++;
				SaveLoad.SaveSYYL();
				SaveLoad.Medikit -- ;
				SaveLoad.SaveMedikit() ;
		}
		/// <summary>
		/// 空袭操作
		/// </summary>
		public void KongXi()
		{
				// With no airstrikes the billing prompt is shown and nothing else happens.
				if(properties.kongxi <= 0)
				{
						MainUI._instance.OnBilling(2);
				}
				if(!canIntractiveUI() || properties.kongxi <= 0)
				{
						return ;
				}
				// Toggles the heavy weapon: switching on spends one airstrike from the live count
				// and saved stock, switching off is free.
				if(!IsHeavyWeapon)
				{
						m_tree.SendEvent("EnableHeavy");
						DCEventManger.Suppressnumber++;
						SaveLoad.SYHL++;
						SaveLoad.SaveSYHL();
						SaveLoad.Airstrike--;
						SaveLoad.SaveAirstrike();
						properties.kongxi-- ;
				}
				else
				{
						m_tree.SendEvent("DisableHeavy");
				}
		}
		/// <summary>
		/// 拖动屏幕开始事件
		/// </summary>
		public void DragScreenStartHandler()
		{

		}
		/// <summary>
		/// 屏幕拖动结束事件
		/// </summary>
		public void DragScreeReleaseHandler()
		{

		}
		/// <summary>
		/// 换弹夹事件
		/// </summary>
		public void ReloadWeaponHandler()
		{
				// Reload is blocked while a grenade is held; no other checks apply.
				if(IsHoldingGrenade)
				{
						return ;
				}
				m_tree.SendEvent("Reload");
		}
		/// <summary>
		/// 换武器事件
		/// </summary>
		public bool ChangeWeaponHandler()
		{
				// Returns whether the swap event was actually sent.
				if(!canIntractiveUI())
				{
						return false ;
				}
				m_tree.SendEvent("SwapWeapon");

				return true ;
		}
		/// <summary>
		/// 手雷事件
		/// </summary>
		public void HoldingGrenade()
		{
				// Two separate checks: the first shows the billing prompt, the second stops when
				// no grenades remain.
				if(properties.shoulei <= 0)
				{
						MainUI._instance.OnBilling(3);
				}
				if(properties.shoulei <= 0)
				{
						return ;
				}
				if(!canIntractiveUI() || IsHoldingGrenade)
				{
						return ;
				}
				// A cover request is sent first; CoverHandler checks canIntractiveUI itself.
				CoverHandler() ;
				// Flips the tree's IsHoldingGrenade and cancels any reload.
				m_tree.SetVariableValueSafe("IsHoldingGrenade" , !(bool)m_tree.GetVariable("IsHoldingGrenade").GetValue());
				m_tree.SetVariableValueSafe("IsReload", false);
				// This counter is bumped whether the flip picked up or put away the grenade.
				DCEventManger.Grenadesnumber++;
				// A grenade is taken from the live and saved counts only when the flip ended in
				// holding; otherwise the saved stock is given back.
				if ((bool)m_tree.GetVariable("IsHoldingGrenade").GetValue()) //投掷手雷
				{
						properties.shoulei -- ;
						SaveLoad.Grenades -- ;
						SaveLoad.SYSL++;
						SaveLoad.SaveSYSL();
						SaveLoad.SaveGrenades();
				}
				else
				{
						SaveLoad.Grenades ++ ;
						SaveLoad.SYSL--;
						SaveLoad.SaveSYSL();
						SaveLoad.SaveGrenades();
				}
		}
		/// <summary>
		/// 自动掩体事件
		/// </summary>
		public void CoverHandler()
		{
				if(!canIntractiveUI())
				{
						return;
				}
				m_tree.SendEvent("Cover");
		}
		/// <summary>
		/// 攻击按下事件
		/// </summary>
		public void AttackPressHandler()
		{
				// The press is remembered before the checks so that Update can retry it once
				// interaction is allowed.
				_IsUIAttackPress = true ;
				if(!canIntractiveUI())
				{
						return ;
				}
				// No attack while the animator is in its bomb-throw state.
				if(m_animator.GetBool("ThrowBomb"))
				{
						return ;
				}
				m_tree.SendEvent("AttackPress");
		}
		/// <summary>
		/// 攻击松开事件
		/// </summary>
		public void AttackReleaseHandler()
		{
				// Release always clears the flag and is always sent, so a press can't stay stuck.
				_IsUIAttackPress = false ;
				m_tree.SendEvent("AttackRelease");
		}
		/// <summary>
		/// 向左移动事件
		/// </summary>
		public void MoveLeftHandler()
		{
				m_tree.SendEvent("MoveLeft");
		}
		/// <summary>
		/// 向右移动事件
		/// </summary>
		public void MoveRightHandler()
		{
				m_tree.SendEvent("MoveRight");
		}
		/// <summary>
		/// 下滑屏幕
		/// </summary>
		public void ReleaseIntractive()
		{
		}

		/// <summary>
		/// 是否可以进行交互操作
		/// </summary>
		private bool canIntractiveUI()
		{
				// Interaction is allowed only when not moving to cover, reloading, swapping, dead,
				// already pressing, or in the action camera.
				bool isReload = (bool)m_tree.GetVariable("IsReload").GetValue();
				bool isSwap = (bool)m_tree.GetVariable("IsSwap").GetValue();
				return !IsPlayerMoveToCover && !isReload && !isSwap && !IsDead && !IsPress && !GameConst.IsActionCameraInAction;
		}

		/// <summary>
		/// 初始化玩家属性
		/// </summary>
		private void initProperties()
		{
				// Slot order: 0 sniper and 1 rifle (filled by SetWeaponByDataId), 2 grenade, 3
				// heavy.
				properties.weapons = new WeaponConfig[4];

				int waveIndex = 0;
				float coefficient = 0;
				ShootGame.Datas.Wave.Checkpoint checkPointData = null ;
				LoaderLib.Datas.Hash<ShootGame.Datas.Wave.Checkpoint> checkPointsHash = GameConstData.GetHashByName<ShootGame.Datas.Wave.Checkpoint>(GameConstData.DATA_TYPE.CHECK_POINT) ;
				// Checkpoint ID from map and wave, six waves per map. Values of 31 and up are
				// shifted by 30, 68 becomes 63, and non-positive values become 1. Map 3 wave 2
				// gives 14; map 7 wave 2 gives 38, then 68, then 63.
				waveIndex = (GameConst.showMapIndex - 1) * 6 + GameConst.showWaveIndex ;

				if(waveIndex >= 31)
				{
						waveIndex += 30 ;
				}
				if(waveIndex == 68)
				{
						waveIndex = 63 ;
				}
				waveIndex = waveIndex <= 0 ? 1 : waveIndex;

				checkPointData = checkPointsHash.GetDataByID(waveIndex) as ShootGame.Datas.Wave.Checkpoint ;
				// Fixed checkpoint IDs replace the computed one for these map/wave pairs and, in
				// boss mode, for waves 3, 4, 6 and 7.
				if(GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 6)
				{
						checkPointData = checkPointsHash.GetDataByID(23) as ShootGame.Datas.Wave.Checkpoint ;
				}
				if(GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 7)
				{
						checkPointData = checkPointsHash.GetDataByID(30) as ShootGame.Datas.Wave.Checkpoint ;
				}
				if(SaveLoad.isBoss)
				{
						switch(GameConst.showWaveIndex)
						{
						case 3:
								checkPointData = checkPointsHash.GetDataByID(100) as ShootGame.Datas.Wave.Checkpoint ;
								break;
						case 4:
								checkPointData = checkPointsHash.GetDataByID(101) as ShootGame.Datas.Wave.Checkpoint ;
								break;
						case 6:
								checkPointData = checkPointsHash.GetDataByID(102) as ShootGame.Datas.Wave.Checkpoint ;
								break;
						case 7:
								checkPointData = checkPointsHash.GetDataByID(103) as ShootGame.Datas.Wave.Checkpoint ;
								break;
						}
				}
				// In PvP the coefficient stays 0, and doubling it still gives 0.
				if(!GameConst.IsPvP)
				{
						coefficient = checkPointData.coefficient ;
				}
				// Difficulty mode doubles the coefficient except in boss mode.
				if(SaveLoad.isDifficulty && !SaveLoad.isBoss)
				{
						coefficient *= 2f;
				}

				m_tree.SetVariableValueSafe("SelfGameObject" , gameObject);
				m_tree.SetVariableValueSafe("Cubes" , WaveManager.instance.Team1Cubs);
				m_tree.SetVariableValueSafe("LookAt" , properties.DirTarget);
				m_tree.SetVariableValueSafe("Spine1RotationAdjust" , Spine1RotationAdjust);
				m_tree.SetVariableValueSafe("Spine1RotationOffsetY" , Spine1RotationOffsetY);


				BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("MaxCubPosGM" , WaveManager.instance.MaxCubPos);
				BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("MinCubPosGM" , WaveManager.instance.MinCubPos);

				// Saved weapon numbers are 1-based and clamped to 0..8. Sniper IDs then span 9..17
				// with 17 moved to 18, and rifle IDs span 1..9 with 9 moved to 17. A back weapon
				// of 9 gives idx 8, then 17, then 18.
				int idx1 = Mathf.Clamp(SaveLoad.backWeapon - 1, 0, 8);
				int idx2 = Mathf.Clamp(SaveLoad.handWeapon - 1, 0, 8);
				playerWeapons.ShowGrenadeByIndex(0);
				playerWeapons.ShowHeavyByIndex(0);

				int sniperWID  = idx1 + 9 ;
				int rifleWID = idx2 + 1 ;
				if(rifleWID == 9)
				{
						rifleWID = 17 ;
				}
				if(sniperWID == 17)
				{
						sniperWID = 18 ;
				}
				// These map/wave pairs replace the saved weapon choices with fixed IDs.
				if(GameConst.showMapIndex == 6 && GameConst.showWaveIndex == 1)
				{
						rifleWID = 4 ;
				}
				if(GameConst.showMapIndex == 6 && GameConst.showWaveIndex == 2)
				{
					sniperWID = 12 ;
				}
				// 教学关 直接只用黄金级
				if(GameConst.showMapIndex == 7 && GameConst.showWaveIndex == 2)
				{
						rifleWID = 5 ;
						sniperWID = 13 ;
				}
				if(GameConst.showMapIndex == 6 && GameConst.showWaveIndex == 4)
				{
						rifleWID = 6 ;
						sniperWID = 14 ;
				}
				// Each call fills its own slot, sniper into 0 and rifle into 1.
				SetWeaponByDataId(sniperWID) ;
				SetWeaponByDataId(rifleWID) ;

				// In PvP grenade damage comes from player level; otherwise the checkpoint
				// coefficient is passed.
				if(GameConst.IsPvP)
				{
						SetGrenadeWeaponPvP();
				}
				else
				{
						SetGrenadeWeapon(coefficient) ;
				}
				// The heavy weapon uses the coefficient in every mode.
				SetHeavyWeapon(coefficient) ;

				// Max hp from level: LV 5, LevelHP 20 and InitHP 100 give 200, and equip slot 2
				// raises it by half, to 300.
				properties.hp = properties.maxHp = SaveLoad.LV * SaveLoad.LevelHP + SaveLoad.InitHP;
				if(SaveLoad.equip[2] == 1)
				{
						properties.hp = properties.maxHp *= 1.5f ;
				}
				if(SaveLoad.equip[3] == 1)
				{
						// Equip slot 3 sets the nav agent speed to 20.
						thisNav.speed = 20f ;
				}
				properties.weapons[2] = Grenade ;
				properties.weapons[3] = Heavy ;

				// Chooses the weapon index on spawn from the saved selections: 1 or 2 depending on
				// whether the hand weapon matches useWeapon1, forced to 1 when useWeapon2 is 17 or
				// on map 6 wave 2, and 2 when useWeapon1 is 17.
				if(SaveLoad.useWeapon1 != 17)
				{
						properties.weaponIndexOnInit = (SaveLoad.handWeapon == SaveLoad.useWeapon1)? 2 : 1;
						if(SaveLoad.useWeapon2 == 17)
						{
								properties.weaponIndexOnInit = 1;
						}
						if(GameConst.showMapIndex == 6 && GameConst.showWaveIndex == 2)
						{
								properties.weaponIndexOnInit = 1 ;
						}
				}
				else
				{
						properties.weaponIndexOnInit = 2 ;
				}

		}

		public override void SetWeaponByDataId(int id)
		{
				// Both tables are looked up with the same ID. IDs 17 and 18 map to model index 8
				// with star slots 16 and 17; 1..8 are rifles at index id-1; others are snipers at
				// id-9 with star slot id-1, so 12 gives index 3 and star 11.
				var _dict1 = LoaderLib.Datas.Hash<ShootGame.Datas.Weapon.WeaponData>.LoadFromCache("weaponData");
				var _dict2 = LoaderLib.Datas.Hash<ShootGame.Datas.Weapon.WeaponUpgrade>.LoadFromCache("weaponUpgrade");
				ShootGame.Datas.Weapon.WeaponData data1 = _dict1.GetDataByID(id) as ShootGame.Datas.Weapon.WeaponData;
				ShootGame.Datas.Weapon.WeaponUpgrade data2 = _dict2.GetDataByID(id) as ShootGame.Datas.Weapon.WeaponUpgrade;
				if(id > 0)
				{
						if(id == 17)
						{
								Weapons.ShowRifleByIndex(8) ;
								SetRifleWeapon(data1 , data2 , SaveLoad.weaponStar[16] , SaveLoad.assaultLevel[0] , SaveLoad.assaultLevel[1] ,SaveLoad.assaultLevel[2] , SaveLoad.assaultLevel[3] , SaveLoad.assaultLevel[4] , SaveLoad.assaultLevel[5]) ;
								properties.weapons[1] = Rifle ;
						}
						else if(id == 18)
						{
								Weapons.ShowSniperByIndex(8) ;
								SetSniperWeapon(data1 , data2 , SaveLoad.weaponStar[17] , SaveLoad.sniperLevel[0] , SaveLoad.sniperLevel[1] ,SaveLoad.sniperLevel[2] , SaveLoad.sniperLevel[3] , SaveLoad.sniperLevel[4] , SaveLoad.sniperLevel[5]) ;
								properties.weapons[0] = Sniper ;
						}
						else
						{
								if(id < 9)
								{
										Weapons.ShowRifleByIndex(id - 1) ;
										SetRifleWeapon(data1 , data2 , SaveLoad.weaponStar[id - 1] , SaveLoad.assaultLevel[0] , SaveLoad.assaultLevel[1] ,SaveLoad.assaultLevel[2] , SaveLoad.assaultLevel[3] , SaveLoad.assaultLevel[4] , SaveLoad.assaultLevel[5]) ;
										properties.weapons[1] = Rifle ;
								}
								else
								{
										Weapons.ShowSniperByIndex(id - 9) ;
										SetSniperWeapon(data1 , data2 , SaveLoad.weaponStar[id - 1] , SaveLoad.sniperLevel[0] , SaveLoad.sniperLevel[1] ,SaveLoad.sniperLevel[2] , SaveLoad.sniperLevel[3] , SaveLoad.sniperLevel[4] , SaveLoad.sniperLevel[5]) ;
										properties.weapons[0] = Sniper ;
								}
						}
				}

				// Set even when the ID is not positive and no slot changed.
				properties.needUpdateWeapon = true;
		}

		public void SetHeavyWeapon(float coefficient)
		{
				// A fresh config is built each call; only damage depends on the coefficient, as
				// OnMaxStar(coefficient) times 50, truncated.
				Heavy = new WeaponConfig();
				Heavy.weaponObj = playerWeapons.CurrentHeavy;
				Heavy.WeaponId = 4 ;
				Heavy.Name = "重型武器";         //名字
				Heavy.BulletBoxCount = 0;        //有多少个子弹盒
				Heavy.BulletsLeft = 99;
				Heavy.MaxBullets = 99;           //目前的子弹量
				Heavy.BulletPerShot = 1;         //一次射击消耗多少个子弹
				Heavy.Damage = (int)(GameSystem.OnMaxStar(coefficient) * 50f);        //伤害
				Heavy.Power = 10;                //穿透力：只对能穿透的子弹有效
				Heavy.HasWeapon = true;          //是否已经取得了这把武器
				Heavy.ShootTimeout = 0.1f;       //射击间隔
				Heavy.ReloadTimeout = 5f;        //换弹间隔
				Heavy.ShootRange = 800;          //射程
				Heavy.UseScope = false;          //是否启用瞄准镜
				Heavy.CanSeries = true;          //是否能进行连续射击
				Heavy.IdleScopeScale = 30;       //准星待机状态时的尺寸
				Heavy.AimScopeScale = 8;         //准星Aim状态时的尺寸
				Heavy.ShootBump = 0.2f;
		}

		public void SetGrenadeWeaponPvP()
		{
				Grenade = new WeaponConfig();
				Grenade.weaponObj = Weapons.CurrentGrenade;
				Grenade.WeaponId = 3 ;
				Grenade.Name = "手雷";           //名字
				Grenade.BulletBoxCount = 0;        //有多少个子弹盒
				Grenade.BulletsLeft = 99;
				Grenade.MaxBullets = 99;           //目前的子弹量
				Grenade.BulletPerShot = 1;         //一次射击消耗多少个子弹
				// Level-based damage: LV 3 gives 200 + 600 = 800.
				Grenade.Damage = 200 + SaveLoad.LV * 200;        //伤害
				Grenade.Power = 100;                //穿透力：只对能穿透的子弹有效
				Grenade.HasWeapon = true;          //是否已经取得了这把武器
				Grenade.ShootTimeout = 0.5f;       //射击间隔
				Grenade.ReloadTimeout = 5f;        //换弹间隔
				Grenade.ShootRange = 800;          //射程
				Grenade.UseScope = false;          //是否启用瞄准镜
				Grenade.CanSeries = false;          //是否能进行连续射击
				Grenade.IdleScopeScale = 30;       //准星待机状态时的尺寸
				Grenade.AimScopeScale = 8;         //准星Aim状态时的尺寸
		}

		private void initBehaviorEvent()
		{
				// The damage handlers cast their payload to int, so senders must pass a boxed int.
				m_tree.RegisterEvent<object>("PerformDamage", OnPerformDamage);
				m_tree.RegisterEvent<object>("PerformDamageZhua", OnPerformDamageZhua);
				m_tree.RegisterEvent<object>("PerformDamageZombie", OnPerformDamageZombie);
				m_tree.RegisterEvent<object>("PerformDamageNoMove", OnPerformDamageNoMove);
				// EnableHeavy and DisableHeavy, also sent by KongXi, only switch the heavy-weapon
				// UI.
				m_tree.RegisterEvent("EnableHeavy", OnEnableHeavy);
				m_tree.RegisterEvent("DisableHeavy", OnDisableHeavy);
		}

		private void OnEnableHeavy()
		{
				UIControl.instance.mainUI.SwapHeavyWeaponOpen(true);
		}

		private void OnDisableHeavy()
		{
				UIControl.instance.mainUI.SwapHeavyWeaponOpen(false);
		}

		void OnPerformDamageNoMove(object damage)
		{
				// Blocked by heavy weapon or cover; with no sender, every hurt direction is shown.
				if(!CanDamaged)		return ;
				if(IsHeavyWeapon || IsInCover)		return ;
				uIControl.mainUI.hurtDirUI.ShowAllDir() ;
				dealDamage((int)damage) ;
		}

		void OnPerformDamage(object damage)
		{
				if(!CanDamaged)		return ;
				// Plain tree damage: only the heavy weapon blocks it, and cover does not reduce
				// it.
				if(IsHeavyWeapon)		return ;
				dealDamage((int)damage) ;
		}

		void OnPerformDamageZombie(object damage)
		{
				if(!CanDamaged)		return ;
				if(IsHeavyWeapon)		return ;
				MainUI._instance.OnToolMark(10);
				dealDamage((int)damage) ;
		}

		/// <summary>
		/// Follows the grenade path (duplicate filter, self check, camera check) and shows tool
		/// mark 11 after the damage.
		/// </summary>
		public void OnPerformDamageZombie2(DamageConfig dmg)
		{
				if(CanDamaged == false)		return ;
				if(currentDMGConfig != null && currentDMGConfig.Base == dmg.Base)
				{
						return ;
				}
				currentDMGConfig = dmg ;
				if(dmg.Sender == gameObject || IsHeavyWeapon)
				{
						return ;
				}

				if(Camera.main == null || Camera.main.tag != "MainCamera")
				{
						return;
				}

				dealDamage(dmg.Damage) ;
				MainUI._instance.OnToolMark(11);
				if(dmg.Sender)
				{
						Vector2 offset = Camera.main.WorldToScreenPoint(dmg.Sender.transform.position);
						offset.x -= Screen.width/2 ;
						offset.y -= Screen.height/2 ;
						uIControl.mainUI.AttackerDirUpdate(offset);
				}
		}

		/// <summary>
		/// Same as OnPerformDamageZombie2 except for tool mark 12.
		/// </summary>
		public void OnPerformDamageZombie3(DamageConfig dmg)
		{
				if(CanDamaged == false)		return ;
				if(currentDMGConfig != null && currentDMGConfig.Base == dmg.Base)
				{
						return ;
				}
				currentDMGConfig = dmg ;
				if(dmg.Sender == gameObject || IsHeavyWeapon)
				{
						return ;
				}

				if(Camera.main == null || Camera.main.tag != "MainCamera")
				{
						return;
				}

				dealDamage(dmg.Damage) ;
				MainUI._instance.OnToolMark(12);
				if(dmg.Sender)
				{
						Vector2 offset = Camera.main.WorldToScreenPoint(dmg.Sender.transform.position);
						offset.x -= Screen.width/2 ;
						offset.y -= Screen.height/2 ;
						uIControl.mainUI.AttackerDirUpdate(offset);
				}
		}

		/// <summary>
		/// Same as OnPerformDamage plus tool mark 4.
		/// </summary>
		void OnPerformDamageZhua(object damage)
		{
				if(!CanDamaged)		return ;
				if(IsHeavyWeapon)		return ;
				MainUI._instance.OnToolMark(4);
				dealDamage((int)damage) ;
		}

		public bool IsAimAnimor
		{
				get
				{
						return m_animator.GetBool("Aim") ;
				}
		}

		public bool IsWinner
		{
				get
				{
						return m_animator.GetBool("IsWinner") ;
				}
		}

		/// <summary>
		/// These flags read and write behavior tree variables, so their values follow the tree
		/// rather than fields here.
		/// </summary>
		public bool IsHoldingGrenade
		{
				get
				{
						return (bool)m_tree.GetVariable("IsHoldingGrenade").GetValue();
				}
				set
				{
						m_tree.SetVariableValueSafe("IsHoldingGrenade", value);
				}
		}

		public bool IsSwap
		{
				get
				{
						return (bool)m_tree.GetVariable("IsSwap").GetValue();
				}
				set
				{
						m_tree.SetVariableValueSafe("IsSwap", value);
				}
		}

		public bool IsHeavyWeapon
		{
				get
				{
						return (bool)m_tree.GetVariable("IsHeavyWeapon").GetValue();
				}
				set
				{
						m_tree.SetVariableValueSafe("IsHeavyWeapon", value);
				}
		}

		public bool IsInCover
		{
				get
				{
						return (bool)m_tree.GetVariable("IsInCover").GetValue();
				}
				set
				{
						m_tree.SetVariableValueSafe("IsInCover", value);
				}
		}

		/// <summary>
		/// Kept in the global variables, unlike the per-tree flags above.
		/// </summary>
		public bool IsPlayerMoveToCover
		{
				get
				{
						return (bool) BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("IsPlayerMoveToCover").GetValue();
				}
				set
				{
						BehaviorDesigner.Runtime.GlobalVariables.Instance.SetVariableValue("IsPlayerMoveToCover" , value);
				}
		}

		public bool IsDead
		{
				get
				{
						// Dead when the flag is set or hp is at or below zero, so hp alone can
						// mark death.
						return properties.isDead || properties.hp <= 0 ;
				}
		}

		public bool IsPress
		{
				get
				{
						return (bool)m_tree.GetVariable("IsPress").GetValue();
				}
		}

		public bool IsRevive
		{
				get
				{
						return (bool)m_tree.GetVariable("IsRevive").GetValue();
				}
		}

		public bool CanDamaged
		{
				get
				{
						// Damage is refused while dead or while the tree reports a revive in
						// progress.
						return !IsDead && !IsRevive ;
				}
		}
}
