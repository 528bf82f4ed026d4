// Stand-in for the Unity engine's GameObject (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A node of the scene: a name, a Transform, components, layer, tag and an active flag.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf;
		internal bool m_Persistent;   // DontDestroyOnLoad
		readonly Transform m_Transform;

		public int layer { get; set; }
		public string tag { get; set; }

		public GameObject() : this("New Game Object", true) { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool active)
		{
			m_Name = name;
			m_ActiveSelf = active;
			tag = "Untagged";
			World.objects.Add(this);
			GameObject prev = Component.s_Constructing;
			Component.s_Constructing = this;
			try { m_Transform = new Transform(); }
			finally { Component.s_Constructing = prev; }
			m_Transform.m_Awoken = true;
			World.Register(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		/// <summary>Activates or deactivates; OnEnable/OnDisable (and a first Awake) run down the tree.</summary>
		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			World.ActiveChanged(this, was);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		/// <summary>The first T on this object or a descendant, active objects only, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			List<T> found = new List<T>();
			Collect(this, false, found, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, includeInactive, found, false);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly)
		{
			foreach (Component c in go.m_Components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
				Collect(child.m_GameObject, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		/// <summary>Adds a component; Awake and OnEnable run at once when the object is active
		/// (and no scene is being built), otherwise at its first activation.</summary>
		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + type + "' is not a component type");
				return null;
			}
			if (type == typeof(Transform)) return m_Transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type != null && GetComponent(req.m_Type) == null) AddComponent(req.m_Type);

			Component c;
			GameObject prev = Component.s_Constructing;
			Component.s_Constructing = this;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Component.s_Constructing = prev; }
			c.m_GameObject = this;
			World.Register(c);
			World.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>The first active object with that name (or "a/b" path).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject g in World.objects)
			{
				if (g.m_Destroyed || g.name != first || !g.activeInHierarchy) continue;
				if (rooted && (object)g.m_Transform.m_Parent != null) continue;
				if (slash < 0) return g;
				Transform t = g.m_Transform.Find(path.Substring(slash + 1));
				if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}

		/// <summary>Calls the named method (private included) on every script of this active object.</summary>
		public void SendMessage(string methodName)
		{
			if (m_Destroyed || !activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (!c.m_Destroyed && World.Send(c, methodName)) received = true;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
