// Stand-in for Unity's Resources, TextAsset, PlayerPrefs, Application, Input, Debug, Random, attributes and small enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_bytes;
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	// Reads what Unity's Assets/Resources holds from the Resources folder beside the program.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static Dictionary<string, List<string>> index;
		static readonly string[] order = { ".prefab", ".json", ".txt", ".bytes", ".xml", ".csv", ".png", ".jpg", ".jpeg", ".tga", ".wav", ".ogg", ".mp3", ".mp4" };

		internal static void Clear() { loaded.Clear(); index = null; }

		static void BuildIndex()
		{
			index = new Dictionary<string, List<string>>();
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return;
			foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
				string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
				List<string> l;
				if (!index.TryGetValue(key, out l)) index[key] = l = new List<string>();
				l.Add(f);
			}
		}

		static string KindFor(Type type, string ext)
		{
			switch (ext)
			{
				case ".prefab": return "GameObject";
				case ".json": case ".txt": case ".bytes": case ".xml": case ".csv": return "TextAsset";
				case ".png": case ".jpg": case ".jpeg": case ".tga": return type != null && type.Name == "Sprite" ? "Sprite" : "Texture2D";
				case ".wav": case ".ogg": case ".mp3": return "AudioClip";
				case ".mp4": return "MovieTexture";
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			if (index == null) BuildIndex();
			List<string> files;
			if (!index.TryGetValue(path.Replace('\\', '/').ToLowerInvariant(), out files)) return null;
			List<string> sorted = new List<string>(files);
			sorted.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
			foreach (string f in sorted)
			{
				string ext = Path.GetExtension(f).ToLowerInvariant();
				string kind = KindFor(systemTypeInstance, ext);
				if (kind == null) continue;
				string key = f + "|" + kind;
				Object o;
				if (!loaded.TryGetValue(key, out o) || !o)
				{
					o = Make(kind, f);
					if (o == null) continue;
					o.name = Path.GetFileNameWithoutExtension(f);
					loaded[key] = o;
				}
				if (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o)) return o;
			}
			return null;
		}
		static int Rank(string f) { int i = Array.IndexOf(order, Path.GetExtension(f).ToLowerInvariant()); return i < 0 ? order.Length : i; }

		static Object Make(string kind, string file)
		{
			// A prefab loads as an empty GameObject marked as a placeholder and named after the
			// file, while Unity loads the prefab's saved hierarchy and components.
			if (kind == "GameObject") { GameObject go = new GameObject(Path.GetFileNameWithoutExtension(file), true); go.IsPlaceholder = true; return go; }
			if (kind == "TextAsset") return new TextAsset(File.ReadAllBytes(file));
			// Blank art and sound: the engine-side types (Texture2D, AudioClip...) are made by name.
			Type t = typeof(Object).Assembly.GetType("UnityEngine." + kind);
			if (t == null) return null;
			try
			{
				if (t.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					return (Object)Activator.CreateInstance(t, true);
				if (t.GetConstructor(new[] { typeof(int), typeof(int) }) != null) return (Object)Activator.CreateInstance(t, 2, 2);
			}
			catch (Exception e) { EngineCore.LogException(e, null); }
			return (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

	}

	// Saved as JSON in PlayerPrefs.json under Application.persistentDataPath; read lazily, re-read when the path changes.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;
		static bool dirty;
		static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush(); }

		static Dictionary<string, object> Values
		{
			get
			{
				string dir = Application.persistentDataPath;
				if (values != null && loadedFrom == dir) return values;
				Flush();
				values = new Dictionary<string, object>();
				loadedFrom = dir;
				string file = Path.Combine(dir, "PlayerPrefs.json");
				if (File.Exists(file))
				{
					try
					{
						foreach (KeyValuePair<string, string[]> p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
						{
							string t = p.Value[0], v = p.Value[1];
							values[p.Key] = t == "i" ? int.Parse(v) : t == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
					}
					catch (Exception e) { Console.Error.WriteLine("PlayerPrefs: " + e.Message); }
				}
				return values;
			}
		}

		internal static void Flush()
		{
			if (!dirty || values == null || loadedFrom == null) return;
			dirty = false;
			Dictionary<string, string[]> d = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, object> p in values)
			{
				if (p.Value is int) d[p.Key] = new[] { "i", ((int)p.Value).ToString() };
				else if (p.Value is float) d[p.Key] = new[] { "f", ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) };
				else d[p.Key] = new[] { "s", (string)p.Value };
			}
			Directory.CreateDirectory(loadedFrom);
			File.WriteAllText(Path.Combine(loadedFrom, "PlayerPrefs.json"), JsonSerializer.Serialize(d));
		}

		static void Set(string key, object v) { Values[key] = v; dirty = true; }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); dirty = true; }
	}

	public static class Application
	{
		static string m_persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		/// <summary>
		/// This property has a setter here, unlike Unity, where persistentDataPath is read-only.
		/// </summary>
		public static string persistentDataPath { get { return m_persistentDataPath; } set { m_persistentDataPath = value; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		// Raised by Quit (Unity 2018's event): the host ends its loop there.
		public static event Action quitting;
		public static void Quit() { PlayerPrefs.Flush(); if (quitting != null) quitting(); }
		public static void LoadLevel(string name) { EngineCore.LoadScene(name); }
		internal static void Reset() { targetFrameRate = -1; loadedLevelName = ""; quitting = null; }
	}


	public static class Input
	{
		static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) { pending.Add(k); }
		internal static void BeginFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(pending);
			pending.Clear();
		}
		internal static void Clear() { pending.Clear(); down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		Mouse0 = 323
	}


	public struct Touch { }

	// The host's screen is stdout: logs go to stderr (Log itself is dropped, as the player's log file would hold it).
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		internal static void Seed(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : max < min ? max + 1 + rng.Next(min - max) : min; }
		/// <summary>
		/// The result is always below max because NextDouble never reaches 1, unlike Unity's float
		/// Range, which can return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
