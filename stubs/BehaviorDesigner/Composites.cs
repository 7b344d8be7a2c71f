// Stand-in for Behavior Designer's composites, decorators, conditionals and basic actions (outside library): only
// those the battle's trees use. A parent ticks its children through its tree (Behavior.Tick), so each child wakes,
// starts and ends as a task of the tree does; a composite goes on to its next child in the same tick.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	public abstract class ParentTask : Task
	{
		private List<Task> children = new List<Task>();

		public List<Task> Children
		{
			get { return children; }
		}

		protected TaskStatus Run(Task child)
		{
			return Owner.Tick(child);
		}

		// A parent that ends (or whose tree stops) ends its running children.
		public override void OnEnd()
		{
			for (int i = 0; i < children.Count; i++)
			{
				if (children[i].mStarted)
				{
					children[i].mStarted = false;
					children[i].OnEnd();
				}
			}
		}

		public override void OnPause(bool paused)
		{
			for (int i = 0; i < children.Count; i++)
			{
				children[i].OnPause(paused);
			}
		}

		internal override Task CopyTask()
		{
			ParentTask copy = (ParentTask)base.CopyTask();
			copy.children = new List<Task>();
			for (int i = 0; i < children.Count; i++)
			{
				copy.children.Add(children[i].CopyTask());
			}
			return copy;
		}
	}

	public abstract class Composite : ParentTask
	{
	}

	public abstract class Decorator : ParentTask
	{
	}

	public abstract class Conditional : Task
	{
	}

	/// <summary> Runs its children in order: fails at the first that fails, succeeds when all have. </summary>
	public class Sequence : Composite
	{
		private int current;

		public override void OnStart()
		{
			current = 0;
		}

		public override TaskStatus OnUpdate()
		{
			for (; current < Children.Count; current++)
			{
				TaskStatus status = Run(Children[current]);
				if (status != TaskStatus.Success)
				{
					return status;
				}
			}
			return TaskStatus.Success;
		}
	}

	/// <summary> Runs its children in order: succeeds at the first that succeeds, fails when all have failed. </summary>
	public class Selector : Composite
	{
		private int current;

		public override void OnStart()
		{
			current = 0;
		}

		public override TaskStatus OnUpdate()
		{
			for (; current < Children.Count; current++)
			{
				TaskStatus status = Run(Children[current]);
				if (status != TaskStatus.Failure)
				{
					return status;
				}
			}
			return TaskStatus.Failure;
		}
	}

	/// <summary> Runs its children together: succeeds as soon as one succeeds (the others end), fails when all have failed. </summary>
	public class ParallelSelector : Composite
	{
		private List<Task> failed = new List<Task>();

		public override void OnStart()
		{
			failed.Clear();
		}

		public override TaskStatus OnUpdate()
		{
			for (int i = 0; i < Children.Count; i++)
			{
				if (failed.Contains(Children[i]))
				{
					continue;
				}
				TaskStatus status = Run(Children[i]);
				if (status == TaskStatus.Success)
				{
					return TaskStatus.Success;
				}
				if (status == TaskStatus.Failure)
				{
					failed.Add(Children[i]);
				}
			}
			return failed.Count == Children.Count ? TaskStatus.Failure : TaskStatus.Running;
		}
	}

	/// <summary> Runs its child again after it ends, once a tick: count times, or for ever; with endOnFailure it stops (succeeding) when the child fails. </summary>
	public class Repeater : Decorator
	{
		public SharedInt count = 1;
		public SharedBool repeatForever = false;
		public SharedBool endOnFailure = false;
		private int done;

		public override void OnStart()
		{
			done = 0;
		}

		public override TaskStatus OnUpdate()
		{
			TaskStatus status = Run(Children[0]);
			if (status == TaskStatus.Running)
			{
				return TaskStatus.Running;
			}
			done++;
			if ((status == TaskStatus.Failure && endOnFailure.Value) || (!repeatForever.Value && done >= count.Value))
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Running;
		}
	}

	/// <summary> Runs its child again, once a tick, until it succeeds. </summary>
	public class UntilSuccess : Decorator
	{
		public override TaskStatus OnUpdate()
		{
			return Run(Children[0]) == TaskStatus.Success ? TaskStatus.Success : TaskStatus.Running;
		}
	}

	/// <summary> Succeeds when its child fails and fails when it succeeds. </summary>
	public class Inverter : Decorator
	{
		public override TaskStatus OnUpdate()
		{
			TaskStatus status = Run(Children[0]);
			return status == TaskStatus.Running ? status : status == TaskStatus.Success ? TaskStatus.Failure : TaskStatus.Success;
		}
	}

	/// <summary> Runs for waitTime seconds of game time, then succeeds. </summary>
	public class Wait : Action
	{
		public SharedFloat waitTime = 1f;
		private float endTime;

		public override void OnStart()
		{
			endTime = Time.time + waitTime.Value;
		}

		public override TaskStatus OnUpdate()
		{
			return Time.time >= endTime ? TaskStatus.Success : TaskStatus.Running;
		}
	}

	/// <summary> Runs for ever. </summary>
	public class Idle : Action
	{
		public override TaskStatus OnUpdate()
		{
			return TaskStatus.Running;
		}
	}

	public class CompareSharedBool : Conditional
	{
		public SharedBool variable;
		public SharedBool compareTo;

		public override TaskStatus OnUpdate()
		{
			return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
		}
	}

	public class CompareSharedInt : Conditional
	{
		public SharedInt variable;
		public SharedInt compareTo;

		public override TaskStatus OnUpdate()
		{
			return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
		}
	}

	public class SetSharedBool : Action
	{
		public SharedBool targetValue;
		public SharedBool targetVariable;

		public override TaskStatus OnUpdate()
		{
			targetVariable.Value = targetValue.Value;
			return TaskStatus.Success;
		}
	}

	public class SetSharedInt : Action
	{
		public SharedInt targetValue;
		public SharedInt targetVariable;

		public override TaskStatus OnUpdate()
		{
			targetVariable.Value = targetValue.Value;
			return TaskStatus.Success;
		}
	}

	/// <summary> Sends an event (no arguments) to the tree on targetGameObject, or to its own tree. </summary>
	public class SendEvent : Action
	{
		public SharedGameObject targetGameObject;
		public SharedString eventName;

		public override TaskStatus OnUpdate()
		{
			GameObject target = GetDefaultGameObject(targetGameObject.Value);
			Behavior tree = target.GetComponent<Behavior>();
			if (tree != null)
			{
				tree.SendEvent(eventName.Value);
			}
			return TaskStatus.Success;
		}
	}

	/// <summary> Succeeds once, on the tick after its tree received the event (no arguments) since this task started. </summary>
	public class HasReceivedEvent : Conditional
	{
		public SharedString eventName;
		private bool received;

		public override void OnAwake()
		{
			Owner.RegisterEvent(eventName.Value, () => received = true);
		}

		public override TaskStatus OnUpdate()
		{
			return received ? TaskStatus.Success : TaskStatus.Failure;
		}

		public override void OnEnd()
		{
			received = false;
		}
	}

	/// <summary> Stops the tree on behaviorGameObject (or its own): it pauses, or ends (its end handlers run). </summary>
	public class StopBehaviorTree : Action
	{
		public SharedGameObject behaviorGameObject;
		public SharedBool pauseBehavior = false;

		public override TaskStatus OnUpdate()
		{
			GetDefaultGameObject(behaviorGameObject.Value).GetComponent<Behavior>().DisableBehavior(pauseBehavior.Value);
			return TaskStatus.Success;
		}
	}
}
