// The soldiers' and the PvP fighters' trees as their assets (missing) would hold them: the game's own tasks under the
// library's composites, and small tasks here for the steps that no class of the game holds.
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Host
{
	public static class SoldierTrees
	{
		/// <summary>
		/// A soldier (enemy types below 10). His death ends the tree (the ragdoll). Once his AI starts he (listed in AllEnemies
		/// by WaveTrees.Listed) takes a cover spot of his spawn point, walks there and crouches; then he aims at the player's head and every 3 s
		/// throws a grenade (ThrowOdds in 100) or fires a 1 s burst, whose hit lands; a medic (type 3) also restores a
		/// wounded comrade every 5 s.
		/// </summary>
		public static void Soldier(BehaviorTree tree, bool medic)
		{
			tree.SetVariable("IsAttack", new SharedBool());
			tree.SetVariable("PlayerStaticPos", new SharedVector3());
			tree.SetVariable("ThrowOdds", new SharedInt { Value = 10 });
			tree.AddTask(Death());
			SharedInt toId = new SharedInt { Name = "ToId" };
			Task grenade = new Sequence { Children = { new ThrowChance(), new SetSharedInt { targetVariable = toId, targetValue = 3 }, new SwapWeapon_Enemy { sToId = toId }, Attack(true), new Wait { waitTime = 0.01f }, Attack(false), new SetSharedInt { targetVariable = toId, targetValue = 2 }, new SwapWeapon_Enemy { sToId = toId } } };
			ParallelSelector fight = new ParallelSelector { Children = { new Aim_Enemy(), new ShootTarget { sIsRepeat = true }, Every(3f, new Selector { Children = { grenade, Burst() } }) } };
			if (medic)
			{
				fight.Children.Add(Every(5f, new RecoverHP_Enemy()));
			}
			tree.AddTask(new Sequence { Children = {
				Is("AIStart"),
				new TakeCover(),
				new CubeCtrlAction { sCube = new SharedGameObject { Name = "CubPosGM" } },
				new MoveTo(),
				new Cover(),
				fight } });
		}

		/// <summary>
		/// A PvP fighter. Its death leaves a revive box (the wave tree brings it back in 5 s) and ends the tree. Once its AI
		/// starts it aims, and every 2 s picks a target on the other side (GetPVPTarget) and fires a 1 s burst at it.
		/// </summary>
		public static void Fighter(BehaviorTree tree, bool friend)
		{
			tree.SetVariable("IsAttack", new SharedBool());
			tree.SetVariable("ID", new SharedInt());
			tree.AddTask(new Sequence { Children = {
				Is("IsDead"),
				new GetAvatarID { sStoreID = new SharedInt { Name = "ID" } },
				new CreateReviveBox { sId = new SharedInt { Name = "ID" }, sTimer = 5f, sFlag = 1 },
				new StopBehaviorTree() } });
			GetPVPTarget target = new GetPVPTarget { Type = friend ? GetPVPTarget.FLAG_TYPE.Enemy : GetPVPTarget.FLAG_TYPE.Friend, sStoreTarget = new SharedGameObject { Name = "LookAtGameObject" } };
			tree.AddTask(new Sequence { Children = {
				Is("AIStart"),
				new ParallelSelector { Children = { new Aim_Enemy(), new ShootTarget { sIsRepeat = true }, Every(2f, new Sequence { Children = { target, Burst() } }) } } } });
		}

		/// <summary> The end of a life: the tree stops, so its end handlers (the ragdoll, the despawn) run. </summary>
		static Task Death()
		{
			return new Sequence { Children = { Is("IsDead"), new StopBehaviorTree() } };
		}

		static Task Is(string name)
		{
			return new CompareSharedBool { variable = new SharedBool { Name = name }, compareTo = true };
		}

		static Task Attack(bool on)
		{
			return new SetSharedBool { targetVariable = new SharedBool { Name = "IsAttack" }, targetValue = on };
		}

		/// <summary> ShootTarget fires while IsAttack holds; the burst's hit lands at its end. </summary>
		static Task Burst()
		{
			return new Sequence { Children = { Attack(true), new Wait { waitTime = 1f }, Attack(false), new Hit() } };
		}

		static Task Every(float seconds, Task task)
		{
			return new Repeater { repeatForever = true, Children = { new Sequence { Children = { new Wait { waitTime = seconds }, task } } } };
		}

		/// <summary> A free cover spot of the soldier's spawn point (or, with none free, the first), its place as CubPos. </summary>
		class TakeCover : Action
		{
			public SharedGameObjectList sCubes;
			public SharedGameObject sCubPosGM;
			public SharedVector3 sCubPos;

			public override TaskStatus OnUpdate()
			{
				GameObject cube = sCubes.Value.Find(c => c.GetComponent<CubeController>().IsFree) ?? (sCubes.Value.Count > 0 ? sCubes.Value[0] : null);
				if (cube == null)
				{
					return TaskStatus.Failure;
				}
				sCubPosGM.Value = cube.GetComponent<CubeController>().GetCube(gameObject);
				sCubPos.Value = sCubPosGM.Value.transform.position;
				return TaskStatus.Success;
			}
		}

		/// <summary> The throw's odds (ThrowOdds in 100); a throw aims where the target stands now. </summary>
		class ThrowChance : Action
		{
			public SharedInt sThrowOdds;
			public SharedGameObject sLookAtGameObject;
			public SharedVector3 sPlayerStaticPos;

			public override TaskStatus OnUpdate()
			{
				if (sLookAtGameObject.Value == null || Random.Range(0, 100) >= sThrowOdds.Value)
				{
					return TaskStatus.Failure;
				}
				sPlayerStaticPos.Value = sLookAtGameObject.Value.transform.position;
				return TaskStatus.Success;
			}
		}

		/// <summary>
		/// A burst's hit on the target (ShootTarget's tracers carry none): the gun's damage as UFPS delivers a shot, from
		/// the soldier's vp_Shooter (its Root the soldier), so the target's controller reads the killer from it.
		/// </summary>
		class Hit : Action
		{
			public SharedGameObject sLookAtGameObject;

			public override TaskStatus OnUpdate()
			{
				GameObject target = sLookAtGameObject.Value;
				if (target == null || target.GetComponent<AvatarProperties>().isDead)
				{
					return TaskStatus.Failure;
				}
				vp_Shooter shooter = gameObject.GetComponent<vp_Shooter>() ?? gameObject.AddComponent<vp_Shooter>();
				shooter.Root = transform;
				target.SendMessage("Damage", new vp_DamageInfo(Owner.FindTask<WeaponCtrl_Enemy>().CurrentSelectedWeapon.Damage, transform, transform), SendMessageOptions.DontRequireReceiver);
				return TaskStatus.Success;
			}
		}
	}
}
