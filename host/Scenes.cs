// Builds the scenes' root objects from the game's classes, with the inspector links their code needs,
// as the unwritten Unity scenes would hold them. Tests call it too.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		static readonly List<Transform> roots = new List<Transform>();

		/// <summary> Starts the game: the menu scene "UI". </summary>
		public static void Start()
		{
			EngineHost.SceneLoadHandler = Build;
			Build("UI");
		}

		public static IEnumerable<Transform> Roots()
		{
			roots.RemoveAll(t => t == null);
			return roots.ToArray();
		}

		public static void Build(string scene)
		{
			roots.RemoveAll(t => t == null);
			if (scene == "UI")
			{
				MenuScene.Build();
			}
			else
			{
				BattleScene.Build(scene);
			}
		}

		/// <summary> A new root object of the scene. </summary>
		public static GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			roots.Add(go.transform);
			return go;
		}

		/// <summary> The object at a path under parent, made (plain, active) where missing. </summary>
		public static GameObject Obj(GameObject parent, string path)
		{
			Transform t = parent.transform;
			foreach (string name in path.Split('/'))
			{
				Transform next = null;
				for (int i = 0; i < t.childCount && next == null; i++)
				{
					if (t.GetChild(i).name == name)
					{
						next = t.GetChild(i);
					}
				}
				if (next == null)
				{
					next = new GameObject(name).transform;
					next.parent = t;
				}
				t = next;
			}
			return t.gameObject;
		}

		public static T Add<T>(GameObject parent, string path) where T : Component
		{
			GameObject go = Obj(parent, path);
			T c = go.GetComponent<T>();
			return c != null ? c : go.AddComponent<T>();
		}

		/// <summary> A page: hidden until opened, so its Awake runs at its first showing. </summary>
		public static T Page<T>(GameObject parent, string path) where T : Component
		{
			T c = Add<T>(parent, path);
			c.gameObject.SetActive(false);
			return c;
		}
	}
}
