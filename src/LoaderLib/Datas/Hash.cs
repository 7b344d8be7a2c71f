using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace LoaderLib.Datas
{
	/// <summary>
	/// A data table by row ID, read on first use from Resources (a JSON array of objects) and kept.
	/// Names ignore case ("CheckPoint" is the Checkpoint table); "Checkpoint0" is the tutorial
	/// table "guide", the only one whose rows are Checkpoint0. Rows are built by T's (JSONNode)
	/// constructor; T is unconstrained because GameConstData asks for any type.
	/// </summary>
	public class Hash<T>
	{
		static readonly Dictionary<string, Hash<T>> cache = new Dictionary<string, Hash<T>>(StringComparer.OrdinalIgnoreCase);

		public Dictionary<int, T> data = new Dictionary<int, T>();

		public static Hash<T> LoadFromCache(string name)
		{
			if (string.Equals(name, "Checkpoint0", StringComparison.OrdinalIgnoreCase))
				name = "guide";
			Hash<T> hash;
			if (!cache.TryGetValue(name, out hash))
			{
				hash = new Hash<T>();
				TextAsset asset = Resources.Load(name) as TextAsset;
				if (asset != null)
				{
					foreach (JSONNode node in JSON.Parse(asset.text).AsArray)
						hash.data[node["ID"].AsInt] = (T)Activator.CreateInstance(typeof(T), node);
				}
				cache[name] = hash;
			}
			return hash;
		}

		/// <summary> The row, or null when the table has no such ID. </summary>
		public object GetDataByID(int id)
		{
			T row;
			return data.TryGetValue(id, out row) ? row : null;
		}
	}
}
