// Stand-in for Behavior Designer's Task, Action, TaskStatus and task attributes (outside library): the task base the tree runs.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		Inactive,
		Failure,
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

		protected T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		protected GameObject GetDefaultGameObject(GameObject go)
		{
			return go == null ? gameObject : go;
		}

		internal Task CopyTask()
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
		public readonly string Category;
		public TaskCategoryAttribute(string category) { Category = category; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TaskIconAttribute : Attribute
	{
		public readonly string IconPath;
		public TaskIconAttribute(string iconPath) { IconPath = iconPath; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public readonly string Tooltip;
		public TooltipAttribute(string tooltip) { Tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SharedRequiredAttribute : Attribute
	{
	}
}
