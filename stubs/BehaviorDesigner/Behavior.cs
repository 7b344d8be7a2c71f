// Stand-in for Behavior Designer's Behavior, BehaviorTree, ExternalBehavior and BehaviorSource (outside library): a tree that holds its variables and events and runs the tasks it is given.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorSource
	{
		public string behaviorName = "Behavior";
	}

	public class ExternalBehavior
	{
		private BehaviorSource mBehaviorSource = new BehaviorSource();

		public BehaviorSource BehaviorSource
		{
			get { return mBehaviorSource; }
			set { mBehaviorSource = value; }
		}
	}

	public abstract class Behavior : MonoBehaviour
	{
		public delegate void BehaviorHandler();

		public bool StartWhenEnabled = true;
		public bool PauseWhenDisabled;
		public string BehaviorName = "Behavior";
		public ExternalBehavior ExternalBehavior;

		// Everything a tree holds lives here, so that a copy made by Instantiate can tell it still shares the original's.
		private class TreeData
		{
			public Behavior Owner;
			public List<Task> Tasks = new List<Task>();
			public List<SharedVariable> Variables = new List<SharedVariable>();
			public Dictionary<string, Dictionary<Type, Delegate>> Events = new Dictionary<string, Dictionary<Type, Delegate>>();
			public BehaviorHandler OnEnd;
			public bool Running;
			public bool Paused;
			public bool Started;
		}

		private TreeData mData;

		private static readonly Dictionary<Type, FieldInfo[]> sharedFields = new Dictionary<Type, FieldInfo[]>();

		private TreeData Data
		{
			get
			{
				if (mData == null)
				{
					mData = new TreeData { Owner = this };
				}
				else if (mData.Owner != this)
				{
					mData = CopyData(mData);
				}
				return mData;
			}
		}

		public event BehaviorHandler OnBehaviorEnd
		{
			add { Data.OnEnd += value; }
			remove { Data.OnEnd -= value; }
		}

		// Not a Behavior Designer member: the tree assets are editor files, so the host and tests give a tree its tasks.
		public void AddTask(Task task)
		{
			TreeData data = Data;
			task.Owner = this;
			data.Tasks.Add(task);
			Bind(task);
		}

		// Not a Behavior Designer member: one tick of a task (the tree's own each frame, or one that a branch of the
		// missing tree asset runs on an event).
		public TaskStatus Tick(Task task)
		{
			task.Owner = this;
			if (!task.mAwoken)
			{
				Bind(task);
				task.mAwoken = true;
				task.OnAwake();
			}
			if (!task.mStarted)
			{
				task.mStarted = true;
				task.OnStart();
			}
			TaskStatus status = task.OnUpdate();
			if (status != TaskStatus.Running && task.mStarted)
			{
				task.mStarted = false;
				task.OnEnd();
			}
			return status;
		}

		public T FindTask<T>() where T : Task
		{
			List<Task> tasks = Data.Tasks;
			for (int i = 0; i < tasks.Count; i++)
			{
				if (tasks[i] is T)
				{
					return (T)tasks[i];
				}
			}
			return null;
		}

		public SharedVariable GetVariable(string name)
		{
			return SharedVariable.Find(Data.Variables, name);
		}

		public void SetVariable(string name, SharedVariable item)
		{
			TreeData data = Data;
			item.Name = name;
			item.IsShared = true;
			SharedVariable old = SharedVariable.Find(data.Variables, name);
			if (old == null)
			{
				data.Variables.Add(item);
			}
			else
			{
				data.Variables[data.Variables.IndexOf(old)] = item;
			}
			for (int i = 0; i < data.Tasks.Count; i++)
			{
				Bind(data.Tasks[i]);
			}
		}

		// A name the tree does not hold yet gets a new variable of the value's type (it stands for one the tree asset declares).
		public void SetVariableValue(string name, object value)
		{
			SharedVariable v = GetVariable(name);
			if (v != null)
			{
				v.SetValue(value);
			}
			else
			{
				SetVariable(name, SharedVariable.Create(name, value is SharedVariable ? ((SharedVariable)value).GetValue() : value));
			}
		}

		public void RegisterEvent(string name, System.Action handler) { AddEvent(name, handler); }
		public void RegisterEvent<T>(string name, System.Action<T> handler) { AddEvent(name, handler); }
		public void RegisterEvent<T, U>(string name, System.Action<T, U> handler) { AddEvent(name, handler); }
		public void RegisterEvent<T, U, V>(string name, System.Action<T, U, V> handler) { AddEvent(name, handler); }

		public void SendEvent(string name)
		{
			System.Action handler = GetEvent(name, typeof(System.Action)) as System.Action;
			if (handler != null) handler();
		}

		public void SendEvent<T>(string name, T arg1)
		{
			System.Action<T> handler = GetEvent(name, typeof(System.Action<T>)) as System.Action<T>;
			if (handler != null) handler(arg1);
		}

		public void SendEvent<T, U>(string name, T arg1, U arg2)
		{
			System.Action<T, U> handler = GetEvent(name, typeof(System.Action<T, U>)) as System.Action<T, U>;
			if (handler != null) handler(arg1, arg2);
		}

		public void SendEvent<T, U, V>(string name, T arg1, U arg2, V arg3)
		{
			System.Action<T, U, V> handler = GetEvent(name, typeof(System.Action<T, U, V>)) as System.Action<T, U, V>;
			if (handler != null) handler(arg1, arg2, arg3);
		}

		private void AddEvent(string name, Delegate handler)
		{
			TreeData data = Data;
			Dictionary<Type, Delegate> table;
			if (!data.Events.TryGetValue(name, out table))
			{
				table = new Dictionary<Type, Delegate>();
				data.Events[name] = table;
			}
			Delegate d;
			table.TryGetValue(handler.GetType(), out d);
			table[handler.GetType()] = Delegate.Combine(d, handler);
		}

		private Delegate GetEvent(string name, Type type)
		{
			Dictionary<Type, Delegate> table;
			Delegate d;
			if (name != null && Data.Events.TryGetValue(name, out table) && table.TryGetValue(type, out d))
			{
				return d;
			}
			return null;
		}

		// Starts the tree, or resumes it when it was paused.
		public void EnableBehavior()
		{
			TreeData data = Data;
			if (data.Running)
			{
				return;
			}
			data.Running = true;
			if (data.Paused)
			{
				data.Paused = false;
				for (int i = 0; i < data.Tasks.Count; i++)
				{
					data.Tasks[i].OnPause(false);
				}
			}
		}

		// Pausing keeps every task where it is; otherwise the running tasks end and OnBehaviorEnd is raised.
		public void DisableBehavior(bool pause = false)
		{
			TreeData data = Data;
			if (!data.Running && !(data.Paused && !pause))
			{
				return;
			}
			data.Running = false;
			if (pause)
			{
				data.Paused = true;
				for (int i = 0; i < data.Tasks.Count; i++)
				{
					data.Tasks[i].OnPause(true);
				}
				return;
			}
			data.Paused = false;
			for (int i = 0; i < data.Tasks.Count; i++)
			{
				if (data.Tasks[i].mStarted)
				{
					data.Tasks[i].mStarted = false;
					data.Tasks[i].OnEnd();
				}
			}
			if (data.OnEnd != null)
			{
				data.OnEnd();
			}
		}

		public void Start()
		{
			Data.Started = true;
			if (StartWhenEnabled)
			{
				EnableBehavior();
			}
		}

		private void OnEnable()
		{
			TreeData data = Data;
			if (data.Paused || (data.Started && StartWhenEnabled))
			{
				EnableBehavior();
			}
		}

		private void OnDisable()
		{
			DisableBehavior(PauseWhenDisabled);
		}

		// Each task runs on its own, as under a repeater: OnStart when it begins, OnUpdate while Running, OnEnd when it
		// returns Success or Failure, and it begins again the next frame.
		private void Update()
		{
			TreeData data = Data;
			if (!data.Running)
			{
				return;
			}
			Task[] tasks = data.Tasks.ToArray();
			for (int i = 0; i < tasks.Length && data.Running && data == mData; i++)
			{
				Tick(tasks[i]);
			}
		}

		private void LateUpdate()
		{
			TreeData data = Data;
			if (!data.Running)
			{
				return;
			}
			Task[] tasks = data.Tasks.ToArray();
			for (int i = 0; i < tasks.Length && data.Running; i++)
			{
				if (tasks[i].mStarted)
				{
					tasks[i].OnLateUpdate();
				}
			}
		}

		// Binds the task's shared variable fields to the tree's (or the global) variables: a field whose variable has
		// a Name takes the variable of that name (a name nobody holds yet makes the field's own variable the tree's);
		// an unnamed one takes the variable named as the field, or as the field without its "s" prefix (sIsDead -> IsDead).
		private void Bind(Task task)
		{
			TreeData data = Data;
			FieldInfo[] fields = SharedFields(task.GetType());
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo field = fields[i];
				SharedVariable cur = (SharedVariable)field.GetValue(task);
				if (cur == null)
				{
					if (field.FieldType.IsAbstract)
					{
						continue;
					}
					cur = (SharedVariable)Activator.CreateInstance(field.FieldType);
					field.SetValue(task, cur);
				}
				SharedVariable found;
				if (!string.IsNullOrEmpty(cur.Name))
				{
					found = FindShared(cur.Name);
					if (found == null)
					{
						cur.IsShared = true;
						data.Variables.Add(cur);
						continue;
					}
				}
				else
				{
					if (cur.IsNone)
					{
						continue;
					}
					found = FindShared(field.Name);
					if (found == null && field.Name.Length > 1 && field.Name[0] == 's' && char.IsUpper(field.Name[1]))
					{
						found = FindShared(field.Name.Substring(1));
					}
				}
				if (found != null && found != cur && field.FieldType.IsInstanceOfType(found))
				{
					field.SetValue(task, found);
				}
			}
			ParentTask parent = task as ParentTask;
			for (int i = 0; parent != null && i < parent.Children.Count; i++)
			{
				Bind(parent.Children[i]);
			}
		}

		private SharedVariable FindShared(string name)
		{
			return SharedVariable.Find(Data.Variables, name) ?? GlobalVariables.Instance.GetVariable(name);
		}

		private static FieldInfo[] SharedFields(Type type)
		{
			FieldInfo[] result;
			if (!sharedFields.TryGetValue(type, out result))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Task); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (typeof(SharedVariable).IsAssignableFrom(f.FieldType))
						{
							list.Add(f);
						}
					}
				}
				result = list.ToArray();
				sharedFields[type] = result;
			}
			return result;
		}

		// A tree copied by Instantiate gets its own variables and tasks (bound to its copies); events and end handlers are not copied.
		private TreeData CopyData(TreeData source)
		{
			TreeData copy = new TreeData { Owner = this };
			Dictionary<SharedVariable, SharedVariable> map = new Dictionary<SharedVariable, SharedVariable>();
			for (int i = 0; i < source.Variables.Count; i++)
			{
				SharedVariable v = source.Variables[i].CopyVariable();
				map[source.Variables[i]] = v;
				copy.Variables.Add(v);
			}
			for (int i = 0; i < source.Tasks.Count; i++)
			{
				Task task = source.Tasks[i].CopyTask();
				Remap(task, map);
				copy.Tasks.Add(task);
			}
			return copy;
		}

		// Points a copied task (and the children of a copied parent) at the copy's variables.
		private void Remap(Task task, Dictionary<SharedVariable, SharedVariable> map)
		{
			FieldInfo[] fields = SharedFields(task.GetType());
			for (int j = 0; j < fields.Length; j++)
			{
				SharedVariable old = (SharedVariable)fields[j].GetValue(task);
				SharedVariable mapped;
				if (old == null || old.mIsGlobal)
				{
					continue;
				}
				fields[j].SetValue(task, map.TryGetValue(old, out mapped) ? mapped : old.CopyVariable());
			}
			task.Owner = this;
			ParentTask parent = task as ParentTask;
			for (int i = 0; parent != null && i < parent.Children.Count; i++)
			{
				Remap(parent.Children[i], map);
			}
		}
	}

	public class BehaviorTree : Behavior
	{
	}
}
