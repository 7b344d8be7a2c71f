// The battle scene's trees whose assets are missing, as the assets would hold them: the wave tree (its waves one
// after another, the win when the last is cleared), each enemy's place in AllEnemies, the truck's entrance, the
// barrel's fuse, a boss's skill and the kill streak counter. They are made of the game's tasks and the Behavior
// Designer stand-in's composites; StreakOver is a host step that no class holds.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Host
{
	public static class WaveTrees
	{
		/// <summary> The globals these trees read, as the editor's global list declares them before the scene (WaveManager sets their values). </summary>
		public static void Globals()
		{
			GlobalVariables g = GlobalVariables.Instance;
			g.SetVariableValue("IsWaveCanSpawn", true);
			g.SetVariableValue("IsGameOver", false);
			g.SetVariableValue("IsGameResult", false);
			g.SetVariableValue("DoubleHitCount", 0);
			g.SetVariableValue("AllEnemies", new List<GameObject>());
		}

		/// <summary>
		/// The wave tree of a level (PvP has its own): after its first step (the boss wave's), each wave's list is spawned,
		/// one a frame; a wave waits for the truck's drop to end (IsWaveCanSpawn), and the next comes once it is cleared
		/// (AllEnemies empty) or its WaveTimer has run out. A level brings three waves, its first list and then four
		/// riflemen twice: the 12 spawns after which MainUI shows the level's next story lines (OnShowOnOff). The tutorial, hunt and boss levels bring their
		/// first only. Clearing the last wave wins the level (IsGameResult, GameOver); a hunt is won by killing its leader (MainUI).
		/// </summary>
		public static void Waves(BehaviorTree tree, Task first, GameObject soldier, GameObject soldierNear)
		{
			int map = GameConst.showMapIndex;
			bool hunt = GameConst.showWaveIndex == 6 && (map == 1 || map == 3);
			int count = map == 0 || hunt || SaveLoad.isBoss ? 1 : 3;
			Sequence root = Seq();
			if (first != null)
			{
				root.Children.Add(first);
			}
			for (int i = 0; i < count; i++)
			{
				SpawnEnemyAction spawn = new SpawnEnemyAction();
				if (i > 0)
				{
					spawn.sEnemiesPrefab = new SharedGameObjectList { Name = "EnemiesPrefab" + (i + 1), Value = new List<GameObject> { soldier, soldierNear, soldier, soldierNear } };
				}
				// The spawned take their place in AllEnemies (Listed) within the second that follows.
				root.Children.AddRange(new Task[] { Until(Is("IsWaveCanSpawn", true)), new Repeater { repeatForever = true, endOnFailure = true, Children = { spawn } }, new Wait() });
				Task cleared = Until(Seq(new GetGameObjectListCount { sGameObjectList = AllEnemies(), sStoreCount = new SharedInt { Name = "EnemyCount" } }, new CompareSharedInt { variable = new SharedInt { Name = "EnemyCount" }, compareTo = 0 }));
				if (i < count - 1)
				{
					cleared = new ParallelSelector { Children = { cleared, new WaveTimer { sWaveTimer = 60f, sTimerLabel = new SharedGameObject { IsShared = true } } } };
				}
				root.Children.Add(hunt ? new Idle() : cleared);
			}
			root.Children.AddRange(new Task[] { Is("IsGameOver", false), new SetSharedBool { targetVariable = new SharedBool { Name = "IsGameResult" }, targetValue = true }, Send("GameOver"), new Idle() });
			tree.AddTask(root);
		}

		/// <summary>
		/// An enemy's tree keeps it in AllEnemies while it lives (the wave tree counts them, the medics heal them), and ends at
		/// its death, so that its end handlers run (the ragdoll, the despawn; a truck's then lets the waves come).
		/// </summary>
		public static void Listed(BehaviorTree tree)
		{
			SharedInt count = new SharedInt { Name = "EnemyCount" };
			tree.AddTask(Seq(Until(Is("IsDead", false)), new GameObjectListAdd { sGameObjectList = AllEnemies(), sStoreCount = count }, Until(Is("IsDead", true)), new GameObjectListRemove { sGameObjectList = AllEnemies(), sStoreCount = count }, new StopBehaviorTree()));
		}

		/// <summary>
		/// The truck's entrance: once the player is in (TruckController2 enables its tree) the camera turns to it, and when the
		/// move is over its door opens, unless it is dead (StartSpawnEnemies: it drops soldiers and holds the waves meanwhile).
		/// </summary>
		public static void Truck(BehaviorTree tree)
		{
			tree.enabled = false;
			tree.AddTask(Seq(new PlayCamAnimation { sCameraAniName = "TruckShow" }, Until(new IsCamActionOver()), Is("IsDead", false), Send("StartSpawnEnemies"), new Idle()));
		}

		/// <summary>
		/// The barrel's fuse: once an enemy takes the cover beside it (IsBombIdle false) it says so (OnIntractive: MainUI's
		/// explosive countdown), and if the cover is still held when the countdown's 20 s are up it goes off (OnComplete: the
		/// enemies at its cover are told, it explodes) and the camera quakes.
		/// </summary>
		public static void Barrel(BehaviorTree tree)
		{
			tree.AddTask(Seq(Until(Is("IsBombIdle", false)), Send(EventObj.OnIntractiveEvent), new Wait { waitTime = 20f }, Is("IsBombIdle", false), Send(EventObj.OnCompleteEvent), new EarthquakeShake(), new Idle()));
		}

		/// <summary> A boss's skill: every 10 s while it lives it starts (Boss1SkillStart: its sound, MainUI's weak-point lines) with a shake of the camera, and stops 5 s later. </summary>
		public static void Boss(BehaviorTree tree)
		{
			tree.AddTask(Seq(new Wait { waitTime = 10f }, Is("IsDead", false), Send("Boss1SkillStart"), new BossShake(), new Wait { waitTime = 5f }, Send("Boss1SkillStop")));
		}

		/// <summary> The kill streak counter: a kill (DoubleHitCount) shows it; 5 s with no more kills hide it and end the streak. </summary>
		public static void DoubleHit(BehaviorTree tree)
		{
			SharedInt count = new SharedInt { Name = "DoubleHitCount" };
			tree.AddTask(Seq(Until(new Inverter { Children = { new CompareSharedInt { variable = count, compareTo = 0 } } }), Send("DoubleHitShow"), new StreakOver { sDoubleHitCount = count }, Send("DoubleHitHide"), new SetSharedInt { targetVariable = count, targetValue = 0 }));
		}

		/// <summary> Runs while the kills keep coming, and succeeds 5 s after the last. </summary>
		class StreakOver : Action
		{
			public SharedInt sDoubleHitCount;
			int last;
			float endTime;

			public override void OnStart()
			{
				last = -1;
			}

			public override TaskStatus OnUpdate()
			{
				if (sDoubleHitCount.Value != last)
				{
					last = sDoubleHitCount.Value;
					endTime = Time.time + 5f;
				}
				return Time.time >= endTime ? TaskStatus.Success : TaskStatus.Running;
			}
		}

		static SharedGameObjectList AllEnemies()
		{
			return new SharedGameObjectList { Name = "AllEnemies" };
		}

		static Sequence Seq(params Task[] tasks)
		{
			Sequence s = new Sequence();
			s.Children.AddRange(tasks);
			return s;
		}

		static Task Until(Task task)
		{
			return new UntilSuccess { Children = { task } };
		}

		static Task Is(string name, bool value)
		{
			return new CompareSharedBool { variable = new SharedBool { Name = name }, compareTo = value };
		}

		static Task Send(string name)
		{
			return new SendEvent { eventName = name };
		}
	}
}
