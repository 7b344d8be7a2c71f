// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, finds and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true;
		internal bool isAsset;
		internal bool dontDestroy;
		string m_tag = "Untagged";

		// Not Unity: marks objects standing for the unwritten scene/prefab content (Transform.Find's fallback,
		// blank prefabs from Resources.Load and their copies). They answer GetComponent by adding the component.
		public bool IsPlaceholder;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			this.components.Add(m_transform);
			if (!asset) EngineCore.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// Any string is stored as the tag here, unlike Unity, which throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_tag == tag; }
		/// <summary>
		/// Any int is kept as the layer in this stub, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed) return false;
				for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (was != activeInHierarchy) EngineCore.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			components.Add(c);
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only the first type named by each RequireComponent is added here, unlike Unity,
				// which also adds the second and third types the attribute can name.
				Type need = ((RequireComponent)a).m_Type0;
				if (need != null && !need.IsAbstract && Find(need) == null) AddComponent(need);
			}
			if (!isAsset) EngineCore.Register(c);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		internal Component FindOrAdd(Type type)
		{
			Component c = Find(type);
			if (c == null && IsPlaceholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters) c = AddComponent(type);
			return c;
		}

		public T GetComponent<T>() { Component c = FindOrAdd(typeof(T)); return c == null ? default(T) : (T)(object)c; }
		public Component GetComponent(Type type) { return FindOrAdd(type); }
		public T[] GetComponents<T>() { return Collect<T>(typeof(T), false, false, true); }

		public T GetComponentInChildren<T>() { Component c = InChildren(typeof(T), false); return c == null ? default(T) : (T)(object)c; }
		Component InChildren(Type type, bool includeInactive)
		{
			Component[] found = Collect<Component>(type, true, includeInactive, false);
			if (found.Length > 0) return found[0];
			if (IsPlaceholder && (includeInactive || activeInHierarchy)) return FindOrAdd(type);
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), true, false, true); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), true, includeInactive, true); }
		public Component[] GetComponentsInChildren(Type type) { return Collect<Component>(type, true, false, true); }


		T[] Collect<T>(Type type, bool children, bool includeInactive, bool all)
		{
			List<T> list = new List<T>();
			CollectInto(this, type, children, includeInactive, all, list);
			return list.ToArray();
		}
		static void CollectInto<T>(GameObject go, Type type, bool children, bool includeInactive, bool all, List<T> list)
		{
			if (children && !includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
			{
				if (c.destroyed || !type.IsInstanceOfType(c)) continue;
				list.Add((T)(object)c);
				if (!all) return;
			}
			if (!children) return;
			foreach (Transform ch in go.m_transform.children.ToArray())
			{
				CollectInto(ch.m_gameObject, type, true, includeInactive, all, list);
				if (!all && list.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineCore.Send(new List<GameObject> { this }, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> l = new List<GameObject>();
			for (Transform t = m_transform; t != null; t = t.m_parent) l.Add(t.m_gameObject);
			EngineCore.Send(l, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> l = new List<GameObject>();
			AddTree(this, l);
			EngineCore.Send(l, methodName, value, options);
		}
		static void AddTree(GameObject go, List<GameObject> l) { l.Add(go); foreach (Transform c in go.m_transform.children) AddTree(c.m_gameObject, l); }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject go in EngineCore.objects.ToArray())
				{
					if (go.destroyed || go.m_transform.m_parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					Transform t = go.m_transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = t.FindDirect(parts[i]);
					if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineCore.objects.ToArray()) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
