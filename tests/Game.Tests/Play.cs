// Starts the game for a test as the host does: a fresh engine and save folder, then the menu scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public static class Play
	{
		/// <summary> Every static field of the game's code with the value a new process gives it (read before any test runs). </summary>
		static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();

		const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		[ModuleInitializer]
		internal static void ReadInitialStatics()
		{
			Type[] types = typeof(SaveLoad).Assembly.GetTypes();
			foreach (Type t in types)
			{
				if (t.IsDefined(typeof(CompilerGeneratedAttribute), false))
					continue;
				if (!t.IsGenericTypeDefinition)
					ReadInitialStatics(t);
				else if (t.GetGenericArguments().Length == 1 && t.GetFields(Statics).Length > 0)
				{
					// A generic type has its statics per type argument (Hash<T>'s cache of tables): every game type that fits.
					foreach (Type a in types)
					{
						Type closed = null;
						if (!a.IsGenericTypeDefinition && !a.IsByRefLike)
							try { closed = t.MakeGenericType(a); } catch (ArgumentException) { }
						if (closed != null)
							ReadInitialStatics(closed);
					}
				}
			}
		}

		static void ReadInitialStatics(Type t)
		{
			foreach (FieldInfo f in t.GetFields(Statics))
				if (!f.IsLiteral)
					initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}

		/// <summary> A new save: the title after one second of frames. </summary>
		public static void Start()
		{
			EngineHost.Reset();	// the last game ends first: what its objects save as they go goes to its own save
			// The game dates its day from the wall clock (DateTime.Now): no test (a few seconds) runs over midnight.
			TimeSpan toMidnight = DateTime.Today.AddDays(1) - DateTime.Now;
			if (toMidnight < TimeSpan.FromSeconds(10))
				Thread.Sleep(toMidnight + TimeSpan.FromMilliseconds(100));
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "shooter-test-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.DeleteAll();
			// A new device: no carrier id, and the outside services answer as they do unless a test says otherwise.
			Environment.SetEnvironmentVariable("SHOOTER_CARRIER", null);
			BillingService.PayNext = false;
			AdService.RewardNext = false;
			GSM.MoreAppsPage.MoreAppHandler.currentDesc = new GSM.MoreAppsPage.MoreAppHandler.MoreAppsDescriptor();
			GSM.MoreAppsPage.MoreAppHandler.updatesChecked = false;
			Relaunch();
		}

		/// <summary> The game launched again on the same save and device, as a new process: the title after one second. </summary>
		public static void Relaunch()
		{
			EngineHost.Reset();
			// The game's statics as a new process has them; the device sends its carrier id again at launch.
			RestoreInitialStatics();
			Host.Scenes.Start();
			Host.Program.Run(1f);
		}

		/// <summary> A saved player past the tutorial (Sex 1, guide 26, the given keys, then what save sets), launched again: the title. </summary>
		public static void Saved(params (string key, int value)[] prefs) { Saved(null, prefs); }

		public static void Saved(Action save, params (string key, int value)[] prefs)
		{
			Start();
			PlayerPrefs.SetInt("Sex", 1);
			PlayerPrefs.SetInt("guide", 26);
			foreach (var p in prefs)
				PlayerPrefs.SetInt(p.key, p.value);
			save?.Invoke();
			Relaunch();
		}

		/// <summary> A save action for Saved: a player named 李强 who signed in today and saw the sweep and boss notices. </summary>
		public static void SignedInToday()
		{
			DateTime now = DateTime.Now;
			PlayerPrefs.SetString("roleName", "李强");
			foreach (var p in new[] { ("isSD", 1), ("isOpenBoss", 2), ("SevenDaySign", 7), ("NowSign", 31), ("year", now.Year), ("month", now.Month), ("day", now.Day) })
				PlayerPrefs.SetInt(p.Item1, p.Item2);
		}

		/// <summary> As Saved, then the title's start: the main page. </summary>
		public static void OnMain(params (string key, int value)[] prefs) { OnMain(null, prefs); }

		public static void OnMain(Action save, params (string key, int value)[] prefs)
		{
			Saved(save, prefs);
			Host.Program.Input("UI Root/UI/Logo/Panel/start");
			Xunit.Assert.NotNull(Host.Program.Find("UI Root/UI/MainInf"));
		}

		/// <summary> From the title: the level select's level of chapter 1, its weapons page's challenge, 3 s of the battle. </summary>
		public static void Level(int level)
		{
			Host.Program.Input("UI Root/UI/Logo/Panel/start");
			Host.Program.Input("UI Root/UI/MainInf/Btn/CG");
			Host.Program.Input("UI Root/UI/Levels/GK/QY/Bg1/" + level);
			Host.Program.Input("UI Root/UI/Levels/GK/Start");
			Host.Program.Input("UI Root/UI/WeaponUI/Challenge");
			Host.Program.Input("wait 3");
		}

		/// <summary> Swipes the screen until the sight (the ray through the battle camera's centre) rests on the zone, as a player aims by eye (in a scope, in smaller steps). </summary>
		public static void AimAt(Collider zone)
		{
			for (int i = 0; i < 30; i++)
			{
				Camera cam = GameSystem.instance.CurrentCamera.CameraBase;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)), out hit, 1000f) && hit.collider == zone)
					return;
				Vector3 to = Quaternion.Inverse(cam.transform.rotation) * (zone.transform.TransformPoint(((BoxCollider)zone).center) - cam.transform.position);
				Host.Program.Swipe(Mathf.Atan(to.x / to.z) * Mathf.Rad2Deg * 10f, Mathf.Atan(to.y / to.z) * Mathf.Rad2Deg * 10f);
				Host.Program.Run(0.5f);
			}
			Xunit.Assert.Fail("the sight never rested on " + zone.name);
		}

		/// <summary> The player swipes toward the nearest live enemy (the truck, behind them, last) and taps Attack while the sight rests on an enemy, until the level ends: the waves cleared. </summary>
		internal static void ClearWaves()
		{
			for (int i = 0; i < 1000 && !WaveManager.instance.IsGameOver; i++)
			{
				EnemyController e = UnityEngine.Object.FindObjectsOfType<EnemyController>().Where(x => x.gameObject.activeInHierarchy && !x.properties.isDead)
					.OrderBy(x => x.enemyType == 16).ThenBy(x => x.transform.position.z).FirstOrDefault();
				Camera cam = GameSystem.instance.CurrentCamera.CameraBase;
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f)), out hit, 1000f) && hit.collider.GetComponent<AS_BulletHiter>() != null)
					Host.Program.Input("UI Root/MainUI/BottomRight/Attack");
				else if (e != null)
				{
					Vector3 to = Quaternion.Inverse(cam.transform.rotation) * (e.transform.position + Vector3.up - cam.transform.position);
					Host.Program.Swipe(Mathf.Atan(to.x / to.z) * Mathf.Rad2Deg * 10f, Mathf.Atan(to.y / to.z) * Mathf.Rad2Deg * 10f);
				}
				Host.Program.Run(0.2f);
			}
		}

		static void RestoreInitialStatics()
		{
			foreach (KeyValuePair<FieldInfo, object> f in initial)
			{
				object now = f.Key.GetValue(null);
				if (!f.Key.IsInitOnly)
					f.Key.SetValue(null, Copy(f.Value));
				else if (now is Array)	// a readonly array, list or table gets its first content back
					Array.Copy((Array)Copy(f.Value), (Array)now, ((Array)now).Length);
				else if (now is IList)
				{
					((IList)now).Clear();
					foreach (object o in (IList)f.Value)
						((IList)now).Add(Copy(o));
				}
				else if (now is IDictionary)
				{
					((IDictionary)now).Clear();
					foreach (DictionaryEntry e in (IDictionary)f.Value)
						((IDictionary)now).Add(e.Key, Copy(e.Value));
				}
			}
		}

		/// <summary> A copy that shares no array or collection with the original. </summary>
		static object Copy(object v)
		{
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
						a.SetValue(Copy(a.GetValue(i)), i);
				return a;
			}
			if (v is IList)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in (IList)v)
					l.Add(Copy(o));
				return l;
			}
			if (v is IDictionary)
			{
				PropertyInfo comparer = v.GetType().GetProperty("Comparer");
				IDictionary d = (IDictionary)(comparer != null ? Activator.CreateInstance(v.GetType(), comparer.GetValue(v)) : Activator.CreateInstance(v.GetType()));
				foreach (DictionaryEntry e in (IDictionary)v)
					d.Add(e.Key, Copy(e.Value));
				return d;
			}
			return v;
		}
	}
}
