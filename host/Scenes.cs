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
	}
}
