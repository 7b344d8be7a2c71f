/*
 * Makes an enemy fire its selected weapon at a target's head while it is alive and the shared
 * attack flag is set. OnUpdate picks up a new look-at object, then WhileShooting limits the fire
 * rate with the weapon's timeout and branches on fire type. Raycast weapons spawn a bullet, while
 * trajectory weapons throw a physics projectile toward the stored player position with a solved
 * launch velocity. The weapon comes from the WeaponCtrl_Enemy task found in OnStart, so OnStart
 * must run before any shot.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("ShootGame/Enemy")]
    public class ShootTarget : Action
    {
        //Variable
        public SharedGameObject sSelfGameObject;
        public SharedGameObject sLookAtGameObject;

        /// <summary>
        /// When true, bullets are aimed straight at the target head; otherwise they leave along the
        /// muzzle's own rotation.
        /// </summary>
        public SharedBool sIsBulletFocus = true;
        public SharedBool sIsRepeat = false;
        public SharedBool sIsDead;
        public SharedBool sIsAttack;
		public SharedBool sIsHoldingGrenade;
        public SharedBool sIsHideBullet = false;
        /// <summary>
        /// Landing point for thrown projectiles, and the spot where the warning halo is placed.
        /// </summary>
        public SharedVector3 sPlayerStaticPos;

        //Adjust
        public float DistanceToTarget = 100;
        
        private AvatarProperties properties;
        private GameObject lookAtGameObject;
        /// <summary>
        /// Holds the earliest time of the next allowed shot, not the time of the last one.
        /// </summary>
        private float lastShootTime;

        private Transform AimTarget;
        private WeaponCtrl_Enemy weapon_ctrl;
        private Vector3 everyTimePos;

        private float startTime;

        private PathologicalGames.SpawnPool ObjectsPool;

        public override void OnStart()
        {
            base.OnStart();
            properties = sSelfGameObject.Value.GetComponent<AvatarProperties>();
            weapon_ctrl = base.Owner.FindTask<WeaponCtrl_Enemy>();

            lookAtGameObject = sLookAtGameObject.Value;
            if (lookAtGameObject)
            {
                AimTarget = lookAtGameObject.GetComponent<AvatarProperties>().Head;
            }

            startTime = Time.time;

            ObjectsPool = PathologicalGames.PoolManager.Pools.ContainsKey("Objects") ? PathologicalGames.PoolManager.Pools["Objects"] : null;
        }

        public override TaskStatus OnUpdate()
        {
            //重置了Target时，要求重新获取这些已知变量，例如瞄准目标改变
            if (sLookAtGameObject.Value != null && sLookAtGameObject.Value != lookAtGameObject)
            {
                lookAtGameObject = sLookAtGameObject.Value;
                AimTarget = lookAtGameObject.GetComponent<AvatarProperties>().Head;
            }

            if (lookAtGameObject != null && AimTarget != null)
            {
                if (!sIsDead.Value && sIsAttack.Value)
                {
                    everyTimePos = AimTarget.position;

                    //开始射击
                    WhileShooting();

                    // Weapons that cannot fire in series clear the attack flag after this tick, so
                    // one attack trigger yields at most one shot.
                    if (!weapon_ctrl.CurrentSelectedWeapon.CanSeries)
                    {
                        sIsAttack.SetValue(false);
                    }

                    CalculateDistance(800);
                }
                else
                {
                    startTime = Time.time;
                }
            }

            // With sIsRepeat the task keeps running and fires again after each timeout; otherwise
            // it succeeds after a single tick.
            if (sIsRepeat.Value)
                return TaskStatus.Running;
            return TaskStatus.Success;
        }

        //持续射击信号
        public void WhileShooting()
        {
            // Example: with a ShootTimeout of 0.5 s, a shot at 10.0 s sets the next allowed shot
            // to 10.5 s, and ticks before then do nothing.
            if (lastShootTime < Time.time)
            {
                lastShootTime = Time.time + weapon_ctrl.CurrentSelectedWeapon.ShootTimeout;

                //Play Sound
                if (weapon_ctrl.CurrentSelectedWeapon.weaponObj.ShootSound != null)
                {
                    Utils.PlaySoundAtPosition(
                        weapon_ctrl.CurrentSelectedWeapon.weaponObj.ShootSound,
                        weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition.transform.position, 0.2f,
                        weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition, 1f, false);
                }

                //fire
                if (weapon_ctrl.CurrentSelectedWeapon.weaponObj.FireType == FireType.Type.Raycast)
                {
                    // In hidden-bullet mode the sound still plays and the timeout is still
                    // consumed, but nothing is spawned.
                    if (!sIsHideBullet.Value)
                    {
                        createBullet();
                    }
                }
                else if (weapon_ctrl.CurrentSelectedWeapon.weaponObj.FireType == FireType.Type.Trajectory)
                {
                    TrajectoryFire();
                }
            }
        }

        private void CalculateDistance(int range)
        {
        }

		private void OnGrenadeDestroyed()
		{
			if (GameSystem.instance && GameSystem.instance.WarningHalo)
			{
				GameSystem.instance.WarningHalo.SetActive(false);
			}
		}
        
		//投掷抛物线弹射物
		private void TrajectoryFire()
		{
			//Get Damage Config
			DamageConfig damageCfg = new DamageConfig();
			damageCfg.collider = null;

			// Integer Range excludes its upper bound, so the bonus is 20 to 49.
			int extraDamage = Random.Range(20, 50);

			damageCfg.Damage = weapon_ctrl.CurrentSelectedWeapon.Damage + extraDamage;
			damageCfg.Power = weapon_ctrl.CurrentSelectedWeapon.Power;
			damageCfg.Sender = gameObject;

			GameObject grenade_gm = GameObject.Instantiate(
				weapon_ctrl.CurrentSelectedWeapon.weaponObj.PhysicsFireObject, 
				weapon_ctrl.CurrentSelectedWeapon.weaponObj.PhysicsFireObjectPosition.position, 
				weapon_ctrl.CurrentSelectedWeapon.weaponObj.PhysicsFireObjectPosition.rotation) as GameObject;

			// The projectile is stored only when the tree already defines a TempGrenadeGM
			// variable.
			if(Owner.GetVariable("TempGrenadeGM") != null)
			{
				Owner.SetVariableValue("TempGrenadeGM", grenade_gm);
			}
			grenade_gm.layer = gameObject.layer;
			grenade_gm.tag = gameObject.tag;

			PhysicsFireObject fire_obj = grenade_gm.GetComponent<PhysicsFireObject>();

			fire_obj.DamageInformation = damageCfg;

			// The halo marks the landing point until the projectile raises OnDestroyed, whose
			// handler hides it again.
			GameSystem.instance.WarningHalo.SetActive(true);
			GameSystem.instance.WarningHalo.transform.position = sPlayerStaticPos.Value;
			EventDelegate.Add(fire_obj.OnDestroyed, OnGrenadeDestroyed);

			Rigidbody rigidbody = grenade_gm.GetComponent<Rigidbody>();

			// A spawn point below y = 0 makes the body kinematic, so the impulse below cannot move
			// it, and also toggles the UI pause state.
			if (grenade_gm.transform.position.y < 0)
			{
				rigidbody.isKinematic = true;

				UIControl.instance.OnPaused(!TimeUtil.Paused);
			}
			else
			{
				rigidbody.isKinematic = false;
			}

			Vector3 shootPosition = sPlayerStaticPos.Value;

			// Outside PvP, a target more than 2 units above the thrower gets drag 0.02 and any
			// other target gets 0.25; PvP always uses 0.02.
			if(!GameConst.IsPvP)
			{
				float height = shootPosition.y - transform.position.y;
				if (height > 2f)
				{
					rigidbody.drag = 0.02f;
				}
				else
				{
					rigidbody.drag = 0.25f;
				}
			}
			else
            {
				rigidbody.drag = 0.02f;
			}

			rigidbody.GetComponent<Collider>().isTrigger = false;

			rigidbody.velocity = Vector3.zero;
			rigidbody.AddForce(GetStartingVelocity(), ForceMode.Impulse);
		}

        public Vector3 GetStartingVelocity()
        {
			Vector3 shootPosition = sPlayerStaticPos.Value;

			// lob is roughly the flight time in seconds: 2 for targets more than 2 units above the
			// enemy, 1.5 otherwise.
			float lob = 1.5f;
            
			float height_use = shootPosition.y - transform.position.y;

			if(height_use > 2f)
            {
				lob = 2f;
            }
            else
            {
				lob = 1.5f;
			}

			return GetTrajectoryVelocity(properties.Head.position, shootPosition, lob, new Vector3(0.0f, -9.8f, 0.0f));
		}

        //发射直射抛弹
        private void createBullet()
        {
            Vector2 randomPoint = Vector2.zero;

            Quaternion rotation = weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition.rotation;

            if (sIsBulletFocus.Value)
            {
                // everyTimePos was set by OnUpdate just before WhileShooting ran, so the aim uses
                // the head's position from this tick.
                rotation = Quaternion.LookRotation(everyTimePos - weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition.position);
            }

            GameObject instance = null;

            if (ObjectsPool != null)
            {
                instance = ObjectsPool.Spawn(weapon_ctrl.CurrentSelectedWeapon.weaponObj.BulletPrefab.transform,
                    weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition.position, rotation).gameObject;
            }
            else
            {
                instance = Spawner.Spawn(weapon_ctrl.CurrentSelectedWeapon.weaponObj.BulletPrefab,
                    weapon_ctrl.CurrentSelectedWeapon.weaponObj.MuzzleFlashPosition.position, rotation);
            }

            SimpleBullet simpleBullet = instance.GetComponent<SimpleBullet>();

            float bullet_maxRange = 5f;
            // Spread: each axis of forward gets a random offset of up to ±0.05 (5 × 0.01). Because
            // forward is a unit vector and the assignment is normalized, the deviation stays
            // within a few degrees.
            instance.transform.forward = instance.transform.forward + new Vector3(Random.Range(-bullet_maxRange, bullet_maxRange) + randomPoint.x, Random.Range(-bullet_maxRange, bullet_maxRange) + randomPoint.y, Random.Range(-bullet_maxRange, bullet_maxRange)) * 0.01f; ;
            simpleBullet.dist = DistanceToTarget - 5;
            simpleBullet.gameObject.SetActive(true);
        }

        /// <summary>
        /// Position after timestep physics steps under discrete integration: start + n·v·dt + (n² +
        /// n)·g·dt²/2. The (n² + n) term comes from gravity being added to the velocity before each
        /// step's move.
        /// </summary>
        Vector3 GetTrajectoryPoint(Vector3 startingPosition, Vector3 initialVelocity, float timestep, float lob, Vector3 gravity)
        {
            float physicsTimestep = Time.fixedDeltaTime;

            Vector3 stepVelocity = initialVelocity * physicsTimestep;

            Vector3 stepGravity = gravity * physicsTimestep * physicsTimestep;

            return startingPosition + (timestep * stepVelocity) + (((timestep * timestep) + timestep) * stepGravity) / 2.0f;
        }

        /// <summary>
        /// Inverts that formula to find the per-step velocity that reaches targetPosition after lob
        /// × steps-per-second steps, then divides by the step to get m/s. Example: with a 0.02 s
        /// step and lob 1.5 there are 75 steps and stepGravity is -0.00392. On level ground the
        /// vertical term is 5700 × 0.00392 / 2 = 11.172, so the launch is 11.172 / 1.5 ≈ 7.45 m/s
        /// upward and the horizontal speed is distance / 1.5.
        /// </summary>
        public static Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
        {
            float physicsTimestep = Time.fixedDeltaTime;
            float droptimestep = Mathf.Ceil(1.0f / physicsTimestep);

            // number of physics steps until the target is reached
            float flightSteps = lob * droptimestep;

            Vector3 stepGravity = physicsTimestep * physicsTimestep * gravity;
            Vector3 end = targetPosition;
            Vector3 start = startingPosition;

            // solve the trajectory point formula for the per-step velocity, then convert it to a per-second velocity
            Vector3 velocity = (start + ((flightSteps * flightSteps) + flightSteps) * stepGravity / 2.0f - end) * -1.0f / flightSteps;
            velocity /= physicsTimestep;
            return velocity;
        }
    }
}
