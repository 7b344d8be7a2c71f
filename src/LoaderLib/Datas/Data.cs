using System;
using System.Globalization;
using System.Reflection;
using SimpleJSON;

namespace LoaderLib.Datas
{
	/// <summary>
	/// Base of a table row: the constructor fills the row's public properties from the JSON keys of
	/// the same name. A null node leaves every property at its default. A property redeclared by a
	/// derived row (Turnoverproperty.ID) is set on every level, so the most derived one holds it too.
	/// </summary>
	public class Data
	{
		public int ID { get; set; }

		public Data(JSONNode node)
		{
			if (node == null)
				return;
			for (Type t = GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (!p.CanWrite || p.GetIndexParameters().Length != 0)
						continue;
					JSONNode value = node[p.Name];
					if (value != null)
						p.SetValue(this, Convert(value, p.PropertyType));
				}
			}
		}

		static object Convert(JSONNode value, Type type)
		{
			if (type == typeof(int))
				return value.AsInt;
			if (type == typeof(float))
				return value.AsFloat;
			if (type == typeof(double))
			{
				double d;
				return double.TryParse(value.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0d;
			}
			if (type == typeof(bool))
				return value.Value == "true" || value.AsInt != 0;
			return value.Value;
		}
	}
}
