// Stand-in for the Unity engine's player loop and message dispatch (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: runs frames, loads levels, builds scenes.</summary>
	public static class EngineLoop
	{
		/// <summary>One frame is 0.02 s of game time (Time.deltaTime).</summary>
		public const float FrameTime = 0.02f;

		/// <summary>Set by the player: builds level n's objects (called between BeginScene and EndScene).</summary>
		public static Action<int> LevelBuilder;

		internal static long s_Frame;
		internal static double s_Now;
		static bool s_InFrame, s_PastEndOfFrame;
		internal static int s_PendingLevel = -1;
		internal static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

		// A WaitForEndOfFrame yielded now resumes at the end of the next frame.
		internal static bool PastEndOfFrame { get { return !s_InFrame || s_PastEndOfFrame; } }

		/// <summary>One frame: level load, Start, FixedUpdate, Update, coroutines, Invoke timers,
		/// LateUpdate, OnGUI, WaitForEndOfFrame, destroys.</summary>
		public static void Frame()
		{
			s_Frame++;
			s_Now = s_Frame * (double)FrameTime;
			s_InFrame = true;
			s_PastEndOfFrame = false;
			Input.BeginFrame();
			try
			{
				LoadPendingLevel();
				World.RunStarts();
				World.Broadcast("FixedUpdate");
				World.Broadcast("Update");
				Scheduler.RunPass();
				Scheduler.RunTimers();
				World.Broadcast("LateUpdate");
				GUI.BeginPass();
				World.Broadcast("OnGUI");
				GUI.EndPass();
				s_PastEndOfFrame = true;
				Scheduler.RunEndOfFrame();
				World.ProcessDestroys();
			}
			finally
			{
				Input.EndFrame();
				s_InFrame = false;
			}
		}

		/// <summary>Runs frames until that much game time has passed.</summary>
		public static void RunFor(float seconds)
		{
			double end = s_Now + seconds;
			while (s_Now < end - 1e-6) Frame();
		}

		/// <summary>Runs frames (at least 10) until no level load is pending and no coroutine waits on,
		/// or resumed from, a WWW in the last 10 frames; at most maxFrames.</summary>
		public static void Settle(int maxFrames = 600)
		{
			for (int i = 1; i <= maxFrames; i++)
			{
				Frame();
				if (i >= 10 && s_PendingLevel < 0 && WWW.Pending <= 0 && s_Frame - Scheduler.s_LastWwwResume >= 10) return;
			}
		}

		/// <summary>From here AddComponent/Instantiate/SetActive no longer run Awake/OnEnable ...</summary>
		public static void BeginScene()
		{
			World.building = true;
		}

		/// <summary>... until here: Awake for every such component active in hierarchy, then OnEnable, in add order.</summary>
		public static void EndScene()
		{
			World.EndScene();
		}

		/// <summary>Live root objects, creation order.</summary>
		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject g in World.objects)
					if (!g.m_Destroyed && (object)g.transform.m_Parent == null) roots.Add(g);
				return roots;
			}
		}

		/// <summary>OnApplicationPause(paused) to every script on an active object.</summary>
		public static void Pause(bool paused)
		{
			World.SendToAll("OnApplicationPause", paused, true);
		}

		/// <summary>OnApplicationQuit to every script on an active object.</summary>
		public static void Quit()
		{
			World.SendToAll("OnApplicationQuit", null, false);
		}

		/// <summary>For tests: everything destroyed at once (persistent too) without messages; coroutines,
		/// timers, input, level, time and the PlayerPrefs cache cleared.</summary>
		public static void Reset()
		{
			World.Clear();
			Scheduler.Clear();
			Input.ResetState();
			GUI.ResetState();
			Application.s_LoadedLevel = 0;
			s_PendingLevel = -1;
			s_PendingOps.Clear();
			s_Frame = 0;
			s_Now = 0;
			s_InFrame = false;
			PlayerPrefs.ClearCache();
			WWW.Pending = 0;
		}

		/// <summary>Application.LoadLevel(0) then one Frame().</summary>
		public static void LoadFirstLevel()
		{
			Application.LoadLevel(0);
			Frame();
		}

		static void LoadPendingLevel()
		{
			if (s_PendingLevel < 0) return;
			int n = s_PendingLevel;
			s_PendingLevel = -1;
			foreach (GameObject g in World.objects.ToArray())
				if (!g.m_Destroyed && (object)g.transform.m_Parent == null && !g.m_Persistent) World.DestroyNow(g, true);
			World.Compact();
			Application.s_LoadedLevel = n;
			BeginScene();
			try
			{
				if (LevelBuilder != null) LevelBuilder(n);
			}
			catch (Exception ex)
			{
				World.Report(ex);
			}
			finally
			{
				EndScene();
			}
			foreach (AsyncOperation op in s_PendingOps) op.Complete();
			s_PendingOps.Clear();
		}
	}

	// The object registry, the life cycle of components, and messages by name.
	static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<MonoBehaviour> s_NeedStart = new List<MonoBehaviour>();
		static readonly List<Component> s_SceneAdded = new List<Component>();
		internal static bool building;

		static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static void Register(Component c)
		{
			c.m_GameObject.m_Components.Add(c);
			components.Add(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building)
			{
				Defer(c);
				return;
			}
			if (!c.m_GameObject.activeInHierarchy) return;
			c.m_Awoken = true;
			Send(c, "Awake");
			Enable(c);
		}

		static void Defer(Component c)
		{
			if (c.m_Deferred) return;
			c.m_Deferred = true;
			s_SceneAdded.Add(c);
		}

		// OnEnable when the component is awake, enabled and active, and not yet enabled.
		internal static void Enable(Component c)
		{
			if (c.m_Destroyed || c.m_EnableSent || !c.m_Awoken || !c.IsEnabled || c.m_GameObject == null || !c.m_GameObject.activeInHierarchy) return;
			c.m_EnableSent = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null) return;
			if (!mb.m_Started) s_NeedStart.Add(mb);
			Send(c, "OnEnable");
		}

		internal static void Disable(Component c)
		{
			if (!c.m_EnableSent) return;
			c.m_EnableSent = false;
			Send(c, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was && !now) Deactivate(go);
			else if (!was && now) Activate(go);
		}

		// First activation: Awake then OnEnable per component, down the tree.
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed) continue;
				if (!c.m_Awoken)
				{
					if (building) { Defer(c); continue; }
					c.m_Awoken = true;
					Send(c, "Awake");
					if (!go.activeInHierarchy) return;
				}
				Enable(c);
				if (!go.activeInHierarchy) return;
			}
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && !t.m_GameObject.m_Destroyed) Activate(t.m_GameObject);
		}

		// OnDisable down the tree; coroutines of the now inactive scripts stop.
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				Disable(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) Scheduler.StopAll(mb);
			}
			foreach (Transform t in go.transform.m_Children.ToArray()) Deactivate(t.m_GameObject);
		}

		internal static void EndScene()
		{
			building = false;
			Component[] list = s_SceneAdded.ToArray();
			s_SceneAdded.Clear();
			foreach (Component c in list) c.m_Deferred = false;
			foreach (Component c in list)
			{
				if (c.m_Destroyed || c.m_Awoken || !c.m_GameObject.activeInHierarchy) continue;
				c.m_Awoken = true;
				Send(c, "Awake");
			}
			foreach (Component c in list) Enable(c);
		}

		internal static void RunStarts()
		{
			for (int round = 0; round < 100 && s_NeedStart.Count > 0; round++)
			{
				MonoBehaviour[] list = s_NeedStart.ToArray();
				s_NeedStart.Clear();
				foreach (MonoBehaviour mb in list)
				{
					if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableSent) continue;
					mb.m_Started = true;
					Send(mb, "Start");
				}
			}
		}

		// A per-frame message to every started, enabled script on an active object.
		internal static void Broadcast(string message)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || !mb.m_Started || !mb.m_EnableSent || mb.m_Destroyed) continue;
				Send(mb, message);
			}
		}

		internal static void SendToAll(string message, object arg, bool hasArg)
		{
			foreach (Component c in components.ToArray())
			{
				if (c.m_Destroyed || !c.m_Awoken || !(c is MonoBehaviour) || !c.m_GameObject.activeInHierarchy) continue;
				Send(c, message, arg, hasArg);
			}
		}

		internal static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, double> d in delayedDestroys.ToArray())
			{
				if (EngineLoop.s_Now + 1e-6 < d.Value) continue;
				delayedDestroys.Remove(d);
				Object.Destroy(d.Key);
			}
			for (int round = 0; round < 100 && destroyQueue.Count > 0; round++)
			{
				Object[] list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o, true);
			}
			Compact();
		}

		internal static void DestroyNow(Object o, bool messages)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			if ((object)go != null)
			{
				if (messages) DisableTree(go);
				MarkTree(go);
				Transform t = go.transform;
				if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
				return;
			}
			Component c = o as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					c.m_DestroyQueued = false;
					return;
				}
				if (messages) Disable(c);
				MarkComponent(c);
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				return;
			}
			o.m_Destroyed = true;
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) Disable(c);
			foreach (Transform t in go.transform.m_Children.ToArray()) DisableTree(t.m_GameObject);
		}

		static void MarkTree(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) MarkComponent(c);
			foreach (Transform t in go.transform.m_Children) MarkTree(t.m_GameObject);
		}

		static void MarkComponent(Component c)
		{
			c.m_Destroyed = true;
			c.m_EnableSent = false;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null) return;
			Scheduler.StopAll(mb);
			Scheduler.CancelTimers(mb, null);
		}

		internal static void Compact()
		{
			objects.RemoveAll(g => g.m_Destroyed);
			components.RemoveAll(c => c.m_Destroyed);
		}

		internal static void Clear()
		{
			foreach (GameObject g in objects)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) { c.m_Destroyed = true; c.m_EnableSent = false; }
			}
			objects.Clear();
			components.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			s_NeedStart.Clear();
			s_SceneAdded.Clear();
			building = false;
		}

		#region Messages

		/// The method a message calls: the most derived declaration by that name (private included)
		/// between the script's type and MonoBehaviour; without an argument, a parameterless one.
		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			(Type, string, bool) key = (type, name, hasArg);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters) continue;
					int n = m.GetParameters().Length;
					if (n == 0) zero = m;
					else if (n == 1 && !m.GetParameters()[0].ParameterType.IsByRef) one = m;
				}
				found = hasArg && one != null ? one : zero;
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static bool Send(Component c, string message)
		{
			return Send(c, message, null, false);
		}

		// Calls the message on a script; a returned IEnumerator runs as a coroutine. Reset is never sent.
		internal static bool Send(Component c, string message, object arg, bool hasArg)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || message == "Reset") return false;
			MethodInfo m = FindMethod(mb.GetType(), message, hasArg);
			if (m == null) return false;
			object result = Call(mb, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) mb.StartCoroutine(routine);
			return true;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				Report(ex.InnerException ?? ex);
			}
			catch (Exception ex)
			{
				Report(ex);
			}
			return null;
		}

		/// Prints an exception as Unity logs it, and the loop goes on.
		internal static void Report(Exception ex)
		{
			string where = "";
			StackTrace st = new StackTrace(ex, false);
			MethodBase m = st.FrameCount > 0 ? st.GetFrame(0).GetMethod() : null;
			if (m != null)
			{
				Type t = m.DeclaringType;
				string method = m.Name;
				// Iterator and lambda classes: <Name>d__N inside the script class.
				if (t != null && t.Name.StartsWith("<") && t.DeclaringType != null)
				{
					int end = t.Name.IndexOf('>');
					if (end > 1) method = t.Name.Substring(1, end - 1);
					t = t.DeclaringType;
				}
				where = " (at " + (t != null ? t.Name + "." : "") + method + ")";
			}
			Console.Error.WriteLine("[exception] " + ex.GetType().Name + ": " + ex.Message + where);
		}

		#endregion
	}
}
