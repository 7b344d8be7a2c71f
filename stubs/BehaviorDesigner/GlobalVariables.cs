// Stand-in for Behavior Designer's GlobalVariables (outside library): the variables every tree can read by name.
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
	public class GlobalVariables
	{
		private static GlobalVariables instance;
		private readonly List<SharedVariable> mVariables = new List<SharedVariable>();

		// Not Behavior Designer: no variables, as at process start (EngineHost.Reset).
		internal static void ResetStatics() { instance = null; }

		public static GlobalVariables Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GlobalVariables();
				}
				return instance;
			}
		}

		public SharedVariable GetVariable(string name)
		{
			return SharedVariable.Find(mVariables, name);
		}

		public void SetVariable(string name, SharedVariable item)
		{
			item.Name = name;
			item.IsShared = true;
			item.mIsGlobal = true;
			SharedVariable old = GetVariable(name);
			if (old == null)
			{
				mVariables.Add(item);
			}
			else
			{
				mVariables[mVariables.IndexOf(old)] = item;
			}
		}

		// A name not held yet gets a new variable of the value's type (it stands for one the editor's global list declares).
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
	}
}
