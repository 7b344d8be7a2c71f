// The start: the Unity player's part. Builds the scenes (Scenes.cs), runs frames, takes typed taps,
// prints the screen (every active label with its path).
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public const float FrameTime = 1f / 30f;
		/// <summary> How long a finger rests on the screen in a tap or a swipe. </summary>
		public const float TapTime = 0.2f;

		public static void Main(string[] args)
		{
			Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shooter");
			Directory.CreateDirectory(Application.persistentDataPath);
			Scenes.Start();
			Run(1f);
			Console.WriteLine(Screen());
			bool quit = false;
			Application.quitting += () => quit = true;
			string line;
			while (!quit && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "quit")
				{
					break;
				}
				Console.WriteLine(Input(line));
			}
		}

		/// <summary> One typed line: a path to tap, "path = text", "swipe dx dy", "back", "wait N". Returns the screen after it. </summary>
		public static string Input(string line)
		{
			int typed = line.IndexOf(" =");
			if (typed > 0)
			{
				// Typing into a field (a name, a code): the keyboard's text goes to the field's label.
				GameObject field = Find(line.Substring(0, typed));
				if (field == null || field.GetComponent<UILabel>() == null)
				{
					return "no active field at " + line.Substring(0, typed);
				}
				field.GetComponent<UILabel>().text = line.Substring(typed + 2).Trim();
			}
			else if (line.StartsWith("wait "))
			{
				Run(float.Parse(line.Substring(5)));
			}
			else if (line.StartsWith("swipe "))
			{
				// A drag of the screen: "swipe dx dy" in pixels (right and up are positive).
				string[] d = line.Substring(6).Trim().Split(' ');
				float dx, dy;
				if (d.Length != 2 || !float.TryParse(d[0], out dx) || !float.TryParse(d[1], out dy))
				{
					return "a swipe is \"swipe dx dy\", in pixels";
				}
				Swipe(dx, dy);
				Run(0.5f);
			}
			else if (line == "back")
			{
				EngineHost.PressKey(KeyCode.Escape);
				Run(0.5f);
			}
			else if (line.Length > 0)
			{
				if (!Tap(line))
				{
					return "no active object at " + line;
				}
				Run(0.5f);
			}
			return Screen();
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds; t += FrameTime)
			{
				EngineHost.Step(FrameTime);
			}
		}

		/// <summary> Taps the active object at the path: the touch is a press of the screen (Input's mouse button 0),
		/// and NGUI's camera sends the object under it OnPress(true), the frames of the tap, OnPress(false), then OnClick. </summary>
		public static bool Tap(string path)
		{
			GameObject go = Find(path);
			if (go == null)
			{
				return false;
			}
			EngineHost.PressKey(KeyCode.Mouse0);
			go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Run(TapTime);
			go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return true;
		}

		/// <summary> A swipe of the screen by (dx, dy) pixels over the frames of a tap, through EasyTouch's swipe events. </summary>
		public static void Swipe(float dx, float dy)
		{
			Vector2 start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
			int frames = Mathf.RoundToInt(TapTime / FrameTime);
			EasyTouch.Raise(EasyTouch.SwipePhase.Start, new Gesture { position = start });
			for (int i = 1; i <= frames; i++)
			{
				Vector2 delta = new Vector2(dx / frames, dy / frames);
				EasyTouch.Raise(EasyTouch.SwipePhase.Move, new Gesture { position = start + delta * i, deltaPosition = delta });
				EngineHost.Step(FrameTime);
			}
			EasyTouch.Raise(EasyTouch.SwipePhase.End, new Gesture { position = start + new Vector2(dx, dy) });
		}

		/// <summary> The active object at a path from a root, without making placeholders. "Name#2" is the second
		/// child of that name, as the screen prints it. </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (Transform root in Scenes.Roots())
			{
				Transform t = root.name == names[0] ? root : null;
				for (int i = 1; t != null && i < names.Length; i++)
				{
					string[] nameAt = names[i].Split('#');
					int skip = nameAt.Length > 1 ? int.Parse(nameAt[1]) - 1 : 0;
					Transform next = null;
					for (int c = 0; c < t.childCount && next == null; c++)
					{
						if (t.GetChild(c).name == nameAt[0] && skip-- == 0)
						{
							next = t.GetChild(c);
						}
					}
					t = next;
				}
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		/// <summary> The path and text of every active label. </summary>
		public static string Screen()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				if (label.gameObject.activeInHierarchy && label.enabled && !string.IsNullOrEmpty(label.text))
				{
					sb.Append(PathOf(label.transform)).Append(": ").AppendLine(label.text.Replace("\n", " "));
				}
			}
			return sb.Append("--").ToString();
		}

		static string PathOf(Transform t)
		{
			if (t.parent == null)
			{
				return t.name;
			}
			int n = 1;
			for (int c = 0; t.parent.GetChild(c) != t; c++)
			{
				n += t.parent.GetChild(c).name == t.name ? 1 : 0;
			}
			return PathOf(t.parent) + "/" + t.name + (n > 1 ? "#" + n : "");
		}
	}
}
