// Stand-in for Behavior Designer's SharedVariable and typed shared variables (outside library): named values shared by a tree and its tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public abstract class SharedVariable
	{
		private string mName;
		private bool mIsShared;
		internal bool mIsGlobal;

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public bool IsShared
		{
			get { return mIsShared; }
			set { mIsShared = value; }
		}

		public bool IsNone
		{
			get { return mIsShared && string.IsNullOrEmpty(mName); }
		}

		public abstract object GetValue();
		public abstract void SetValue(object value);

		internal SharedVariable CopyVariable()
		{
			SharedVariable copy = (SharedVariable)MemberwiseClone();
			// A copied tree gets its own lists, as Unity's serialisation would give it.
			object value = copy.GetValue();
			if (value is IList && !(value is Array))
			{
				copy.SetValue(Activator.CreateInstance(value.GetType(), value));
			}
			return copy;
		}

		// A variable for a value set by name where the tree (or the globals) had none yet.
		internal static SharedVariable Create(string name, object value)
		{
			SharedVariable v;
			if (value is bool) v = new SharedBool();
			else if (value is int) v = new SharedInt();
			else if (value is float) v = new SharedFloat();
			else if (value is string) v = new SharedString();
			else if (value is Vector3) v = new SharedVector3();
			else if (value is GameObject) v = new SharedGameObject();
			else if (value is Transform) v = new SharedTransform();
			else if (value is List<GameObject>) v = new SharedGameObjectList();
			else if (value is List<Transform>) v = new SharedTransformList();
			else if (value is UnityEngine.Object) v = new SharedObject();
			else v = new SharedAnything();
			v.SetValue(value);
			v.Name = name;
			v.IsShared = true;
			return v;
		}

		internal static SharedVariable Find(List<SharedVariable> list, string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Name == name)
				{
					return list[i];
				}
			}
			return null;
		}
	}

	public abstract class SharedVariable<T> : SharedVariable
	{
		protected T mValue;

		public T Value
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public override object GetValue()
		{
			return mValue;
		}

		public override void SetValue(object value)
		{
			if (value is SharedVariable)
			{
				value = ((SharedVariable)value).GetValue();
			}
			// A null value gives the type's default here, unlike Behavior Designer, which casts
			// the value straight to T, so there a null for a value-type variable throws, as does
			// an int given to a float variable.
			if (value == null)
			{
				mValue = default(T);
			}
			else if (value is T)
			{
				mValue = (T)value;
			}
			else
			{
				// Numbers of another type (an int for a float variable) convert; anything else throws as a cast would.
				mValue = (T)Convert.ChangeType(value, typeof(T));
			}
		}

		public override string ToString()
		{
			return mValue == null ? "null" : mValue.ToString();
		}
	}

	public class SharedBool : SharedVariable<bool>
	{
		public static implicit operator SharedBool(bool value) { return new SharedBool { mValue = value }; }
	}

	public class SharedInt : SharedVariable<int>
	{
		public static implicit operator SharedInt(int value) { return new SharedInt { mValue = value }; }
	}

	public class SharedFloat : SharedVariable<float>
	{
		public static implicit operator SharedFloat(float value) { return new SharedFloat { mValue = value }; }
	}

	public class SharedString : SharedVariable<string>
	{
		public SharedString() { mValue = ""; }
		public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; }
	}

	public class SharedVector3 : SharedVariable<Vector3>
	{
		public static implicit operator SharedVector3(Vector3 value) { return new SharedVector3 { mValue = value }; }
	}

	public class SharedGameObject : SharedVariable<GameObject>
	{
		public static implicit operator SharedGameObject(GameObject value) { return new SharedGameObject { mValue = value }; }
	}

	public class SharedTransform : SharedVariable<Transform>
	{
	}

	public class SharedObject : SharedVariable<UnityEngine.Object>
	{
	}

	public class SharedGameObjectList : SharedVariable<List<GameObject>>
	{
		public SharedGameObjectList() { mValue = new List<GameObject>(); }
	}

	public class SharedTransformList : SharedVariable<List<Transform>>
	{
		public SharedTransformList() { mValue = new List<Transform>(); }
	}

	// Holds a value of a type with no typed variable here (a Vector4 global, say).
	internal class SharedAnything : SharedVariable<object>
	{
	}
}
