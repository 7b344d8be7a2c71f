// Stand-in for Behavior Designer's Task, Action, TaskStatus and task attributes (outside library): the task base the tree runs.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		/// <summary>
		/// Behavior Designer names 0 Inactive; here 0 has no name.
		/// </summary>
		Failure = 1,
		Success,
		Running
	}

	public abstract class Task
	{
		protected GameObject gameObject;
		protected Transform transform;
		private Behavior owner;

		// Run state kept by the owning tree.
		internal bool mAwoken;
		internal bool mStarted;

		public Behavior Owner
		{
			get { return owner; }
			set
			{
				owner = value;
				gameObject = value != null ? value.gameObject : null;
				transform = value != null ? value.transform : null;
			}
		}

		public virtual void OnAwake() { }
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
		public virtual void OnLateUpdate() { }
		public virtual void OnEnd() { }
		public virtual void OnPause(bool paused) { }
		public virtual void OnReset() { }

		protected GameObject GetDefaultGameObject(GameObject go)
		{
			return go == null ? gameObject : go;
		}

		internal virtual Task CopyTask()
		{
			Task copy = (Task)MemberwiseClone();
			copy.mAwoken = false;
			copy.mStarted = false;
			return copy;
		}
	}

	public abstract class Action : Task
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskCategoryAttribute : Attribute
	{
		/// <summary>
		/// The argument is dropped here, as in the two attributes below; Behavior Designer's
		/// attributes keep theirs.
		/// </summary>
		public TaskCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskIconAttribute : Attribute
	{
		public TaskIconAttribute(string iconPath) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SharedRequiredAttribute : Attribute
	{
	}
}
