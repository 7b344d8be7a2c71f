// Stand-in for Unity's player loop: life-cycle messages by reflection, coroutines, invokes, destroys, copies, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineCore
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int suspended;
		internal static bool endOfFrame;
		internal static string pendingLoad;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public bool cancelled; }

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + "|" + name + "|" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					else if (n == 1 && one == null) one = m;
				}
			}
			found = withArg ? (one ?? zero) : (zero ?? one);
			methods[key] = found;
			return found;
		}

		internal static void LogException(Exception e, Object context)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine((context != null ? "[" + context.name + "] " : "") + e);
		}

		// Calls a message on a component; a returned IEnumerator runs as a coroutine when asked. Exceptions are logged, not thrown.
		internal static object Invoke(Component c, MethodInfo m, object arg, bool routine)
		{
			try
			{
				object[] args = null;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1) args = new object[] { arg != null && ps[0].ParameterType.IsInstanceOfType(arg) ? arg : ConvertArg(arg, ps[0].ParameterType) };
				object r = m.Invoke(c, args);
				if (routine && r is IEnumerator && c is MonoBehaviour) return StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
				return r;
			}
			catch (Exception e)
			{
				LogException(e, c);
				return null;
			}
		}
		static object ConvertArg(object arg, Type pt)
		{
			if (arg == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
			try { return Convert.ChangeType(arg, pt); } catch { return pt.IsValueType ? Activator.CreateInstance(pt) : null; }
		}

		internal static object Call(Component c, string name, object arg, bool withArg, bool routine)
		{
			MethodInfo m = FindMethod(c.GetType(), name, withArg);
			return m == null ? null : Invoke(c, m, arg, routine);
		}
		static void Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null, true);
		}

		internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					MethodInfo m = FindMethod(c.GetType(), name, value != null);
					if (m == null) continue;
					received = true;
					Invoke(c, m, value, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
		}

		// ---- life cycle ----
		internal static void Register(Component c)
		{
			components.Add(c);
			Type t = c.GetType();
			c.updateCall = Loop(c, t, "Update");
			c.lateUpdateCall = Loop(c, t, "LateUpdate");
			c.fixedUpdateCall = Loop(c, t, "FixedUpdate");
			if (suspended == 0) Refresh(c);
		}
		static Action Loop(Component c, Type t, string name)
		{
			MethodInfo m = FindMethod(t, name, false);
			if (m == null || m.GetParameters().Length != 0) return null;
			return () => Invoke(c, m, null, false);
		}

		internal static void Refresh(Component c)
		{
			if (suspended > 0 || c.destroyed || c.m_gameObject == null || c.m_gameObject.isAsset || c is Transform) return;
			bool goActive = c.m_gameObject.activeInHierarchy;
			if (goActive && !c.awoken)
			{
				c.awoken = true;
				Message(c, "Awake");
				if (c.destroyed) return;
				goActive = c.m_gameObject.activeInHierarchy;
			}
			bool should = goActive && c.IsEnabled && c.awoken;
			if (should && !c.enabledState) { c.enabledState = true; Message(c, "OnEnable"); }
			else if (!should && c.enabledState) { c.enabledState = false; Message(c, "OnDisable"); }
			if (!goActive) StopCoroutines(c as MonoBehaviour, co => true);
		}
		internal static void RefreshTree(GameObject go)
		{
			if (suspended > 0 || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Refresh(c);
			foreach (Transform ch in go.m_transform.children.ToArray()) RefreshTree(ch.m_gameObject);
		}

		static bool Live(Component c) { return !c.destroyed && c.enabledState; }

		internal static void Frame()
		{
			Component[] all = components.ToArray();
			foreach (Component c in all) if (Live(c) && !c.started) { c.started = true; Message(c, "Start"); }
			// FixedUpdate runs exactly once per Frame, just before Update. Unity runs it on its
			// fixed time step instead, which can be zero or several times in one frame.
			foreach (Component c in all) if (Live(c) && c.started && c.fixedUpdateCall != null) c.fixedUpdateCall();
			foreach (Component c in all) if (Live(c) && c.started && c.updateCall != null) c.updateCall();
			RunInvokes();
			RunCoroutines(false);
			foreach (Component c in all) if (Live(c) && c.started && c.lateUpdateCall != null) c.lateUpdateCall();
			endOfFrame = true;
			try { RunCoroutines(true); } finally { endOfFrame = false; }
			RunDestroys();
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
			if (pendingLoad != null) LoadPending();
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner || !owner.m_gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + (owner ? owner.name : "") + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			if (ReferenceEquals(owner, null)) return;
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
		}
		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e, co.owner); more = false; }
			if (co.done) return;
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			co.Wait(co.routine.Current);
		}
		static void RunCoroutines(bool eof)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner) { co.done = true; coroutines.Remove(co); continue; }
				if (co.waitEndOfFrame != eof) continue;
				if (co.Ready()) Advance(co);
				// A coroutine waiting on one that just ended goes on in the same frame, as in Unity.
				for (Coroutine w = co; w.done && w.routine != null; )
				{
					Coroutine next = coroutines.Find(o => o.inner == w && !o.done);
					if (next == null || !next.owner) break;
					Advance(next);
					w = next;
				}
			}
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes) if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
			invokes.RemoveAll(e => e.cancelled);
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (!e.owner) { e.cancelled = true; continue; }
				if (Time.time < e.due) continue;
				e.cancelled = true;
				Call(e.owner, e.method, null, false, false);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				Transform p = go.m_transform.m_parent;
				if (p != null) p.children.Remove(go.m_transform);
				DestroyTree(go);
				return;
			}
			Component c = o as Component;
			if (c is Transform) { if (c.m_gameObject) DestroyNow(c.m_gameObject); return; }
			if (c != null) { DestroyComponent(c); if (c.m_gameObject != null) c.m_gameObject.components.Remove(c); return; }
			o.destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform ch in go.m_transform.children.ToArray()) DestroyTree(ch.m_gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.enabledState) { c.enabledState = false; Message(c, "OnDisable"); }
			if (c.awoken) Message(c, "OnDestroy");
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { StopCoroutines(mb, co => true); CancelInvokes(mb, null); }
			c.destroyed = true;
		}

		// ---- scenes ----
		internal static void LoadScene(string name) { pendingLoad = name; }
		static void LoadPending()
		{
			string name = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.m_transform.m_parent == null && !go.dontDestroy) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			Application.loadedLevelName = name;
			if (EngineHost.SceneLoadHandler != null) EngineHost.SceneLoadHandler(name);
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void ResetAll()
		{
			// Objects made by OnDisable/OnDestroy while destroying (a TimerUtil runner) are destroyed too, not left alive unrun.
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.m_transform.m_parent == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLoad = null;
			suspended = 0;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).m_gameObject;
			if (src == null)
			{
				Object o = original.CloneShallow();
				o.destroyed = false;
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			suspended++;
			try
			{
				copy = CopyTree(src, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
				copy.name = src.name + "(Clone)";
				Transform t = copy.m_transform;
				t.position = place ? pos : src.m_transform.position;
				t.rotation = place ? rot : src.m_transform.rotation;
			}
			finally { suspended--; }
			RefreshTree(copy);
			object result;
			return map.TryGetValue(original, out result) ? (Object)result : copy;
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, false);
			g.m_active = src.m_active;
			g.tag = src.tag;
			g.layer = src.layer;
			g.IsPlaceholder = src.IsPlaceholder;
			map[src] = g;
			map[src.m_transform] = g.m_transform;
			g.m_transform.localPosition = src.m_transform.localPosition;
			g.m_transform.localRotation = src.m_transform.localRotation;
			g.m_transform.localScale = src.m_transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = g;
				g.components.Add(n);
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				map[c] = n;
				Register(n);
			}
			foreach (Transform ch in src.m_transform.children)
				if (!ch.destroyed) CopyTree(ch.m_gameObject, map).m_transform.SetParent(g.m_transform, false);
			return g;
		}

		static readonly Assembly stubs = typeof(EngineCore).Assembly;
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !Serialized(f)) continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map, depth, engine));
				}
			}
		}
		// Unity's rule for the game's fields: public or [SerializeField], not [NonSerialized], of a serializable kind.
		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return SerializableType(f.FieldType);
		}
		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Arrays or lists whose elements are themselves arrays or lists pass this check, so
			// their fields are copied. Unity does not serialize such nested collections and leaves
			// them out of a copy.
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			// Any struct counts as serializable here. Unity serializes a custom struct only when
			// it carries [Serializable].
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}
		static object CloneValue(object v, Dictionary<object, object> map, int depth, bool engine)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || depth > 8) return v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(CloneValue(a.GetValue(i), map, depth + 1, engine), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(CloneValue(e, map, depth + 1, engine));
				return l;
			}
			if (engine && t.IsGenericType && v is ICollection)
			{
				foreach (ConstructorInfo ci in t.GetConstructors())
				{
					ParameterInfo[] ps = ci.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(t) && ps[0].ParameterType.IsGenericType) return ci.Invoke(new object[] { v });
				}
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, c, t, map, depth + 1);
				return c;
			}
			return v;
		}
	}
}
