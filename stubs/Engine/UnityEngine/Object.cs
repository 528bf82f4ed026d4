// Stand-in for the Unity engine's object model: Object and Component (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed Object equals null and tests false.</summary>
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Destroyed;        // destruction took effect (end of frame)
		internal bool m_DestroyQueued;    // Destroy was called

		public string name
		{
			get { Object o = NameHolder; return o == null ? m_Name : o.m_Name; }
			set { Object o = NameHolder; if (o == null) m_Name = value; else o.m_Name = value; }
		}

		// Components share their GameObject's name.
		internal virtual Object NameHolder { get { return this; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return m_Destroyed;
			Object o = other as Object;
			return (object)o != null && this == o;
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the object at the end of the frame (OnDisable is sent then).</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_DestroyQueued) return;
			obj.m_DestroyQueued = true;
			World.destroyQueue.Add(obj);
		}

		/// <summary>Destroys the object at the end of the frame in which t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (t <= 0f) Destroy(obj);
			else if (!IsNull(obj)) World.delayedDestroys.Add(new KeyValuePair<Object, double>(obj, EngineLoop.s_Now + t));
		}

		/// <summary>The object survives level loads when it is a root (a child goes with its root, as in Unity).</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			go.m_Persistent = true;
		}

		/// <summary>The first live component of that type on an active object (or GameObject), else null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				foreach (GameObject g in World.objects)
					if (!g.m_Destroyed && g.activeInHierarchy) return g;
				return null;
			}
			foreach (Component c in World.components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>Copies a GameObject tree (or the tree of a component, returning the copied component).
		/// Other objects are copied field by field.</summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)comp != null) go = comp.gameObject;
			if ((object)go != null)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				GameObject copy = Cloner.CloneTree(go, map);
				return (object)comp != null ? map[comp] : copy;
			}
			Object o = (Object)original.MemberwiseClone();
			o.m_Destroyed = false;
			o.m_DestroyQueued = false;
			o.m_Name = original.name + "(Clone)";
			o.OnCloned();
			return o;
		}

		// Lets a clone stop sharing its containers with the original.
		internal virtual void OnCloned() { }

		internal Object CloneFields() { return (Object)MemberwiseClone(); }
	}

	/// <summary>Something attached to a GameObject.</summary>
	public class Component : Object
	{
		[ThreadStatic] internal static GameObject s_Constructing;

		internal GameObject m_GameObject;
		internal bool m_Awoken;       // Awake sent (or not needed)
		internal bool m_EnableSent;   // OnEnable sent without a matching OnDisable
		internal bool m_Started;      // Start sent
		internal bool m_Deferred;     // added while a scene is being built

		public Component()
		{
			m_GameObject = s_Constructing;
		}

		internal override Object NameHolder { get { return m_GameObject; } }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>The first T on this object or an ancestor that is active in the hierarchy.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

		internal virtual bool IsEnabled { get { return true; } }
	}

	// Instantiate: copies a GameObject tree, remapping references that point inside it.
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			List<Component> copies = new List<Component>();
			GameObject root = CloneNode(src, null, map, copies);
			root.m_Name = src.name + "(Clone)";
			Transform st = src.transform, rt = root.transform;
			rt.m_LocalPosition = st.position;
			rt.m_LocalRotation = st.rotation;
			rt.m_LocalScale = st.localScale;
			foreach (Component c in copies)
			{
				Remap(c, map);
				c.OnCloned();
			}
			World.Activate(root);
			return root;
		}

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject go = new GameObject(src.name, src.activeSelf);
			map[src] = go;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform t = go.transform;
			map[src.transform] = t;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)c.CloneFields();
				copy.m_Destroyed = false;
				copy.m_DestroyQueued = false;
				copy.m_GameObject = go;
				copy.m_Awoken = false;
				copy.m_EnableSent = false;
				copy.m_Started = false;
				copy.m_Deferred = false;
				map[c] = copy;
				copies.Add(copy);
				World.Register(copy);
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
				if (!child.gameObject.m_Destroyed) CloneNode(child.gameObject, t, map, copies);
			return go;
		}

		// Fields declared below Component/Behaviour/MonoBehaviour: public and private, all levels.
		static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType) list.Add(f);
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsOf(c.GetType()))
			{
				object v = f.GetValue(c);
				object nv = RemapValue(v, map);
				if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
			}
		}

		static object RemapValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object n;
				return map.TryGetValue(o, out n) ? n : o;
			}
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
				{
					Object target = part.Target as Object;
					Object n;
					Delegate np = part;
					if ((object)target != null && map.TryGetValue(target, out n))
						np = Delegate.CreateDelegate(part.GetType(), n, part.Method);
					result = Delegate.Combine(result, np);
				}
				return result;
			}
			// Arrays and lists are copied, with their elements remapped.
			Array arr = v as Array;
			if (arr != null && arr.Rank == 1)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)v;
				IList copy = (IList)Activator.CreateInstance(type, list.Count);
				foreach (object item in list) copy.Add(RemapValue(item, map));
				return copy;
			}
			return v;
		}
	}
}
