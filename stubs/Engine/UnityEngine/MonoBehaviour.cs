// Stand-in for the Unity engine's scripts: Behaviour, MonoBehaviour, coroutines and Invoke timers (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A component that can be enabled; disabled ones get no Update/FixedUpdate/LateUpdate/OnGUI.</summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Setting it sends OnEnable/OnDisable when the object is active (as Unity does).</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (value) World.Enable(this);
				else World.Disable(this);
			}
		}

		internal override bool IsEnabled { get { return m_Enabled; } }
	}

	/// <summary>Base of the game's scripts: messages by name, coroutines, Invoke timers.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield; the loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scheduler.Start(this, routine, null);
		}

		/// <summary>Starts the named method (private included) as a coroutine; StopCoroutine(name) stops it.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = World.FindMethod(GetType(), methodName, false);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = World.Call(this, m, null) as IEnumerator;
			return routine == null ? null : Scheduler.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Scheduler.StopByName(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Scheduler.StopAll(this);
		}

		/// <summary>Calls the named method (private included) after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Scheduler.AddTimer(this, methodName, time, 0f);
		}

		/// <summary>Calls the named method after time seconds, then every repeatRate seconds; calls stack.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Scheduler.AddTimer(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Scheduler.CancelTimers(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>Yield it to wait that many seconds of game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>Yield it to resume after this frame's OnGUI pass.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A running coroutine; yield it to wait until it finishes.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Host;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal bool m_Done, m_Stepping;
		internal Scheduler.Wait m_Wait;
		internal long m_YieldFrame, m_ResumeFrame;
		internal double m_ResumeTime;
		internal AsyncOperation m_Op;
		internal List<Coroutine> m_Waiters;

		internal Coroutine() { }
	}

	// Runs coroutines and Invoke timers for the frame loop.
	static class Scheduler
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Www, Nested, Async }

		sealed class Timer
		{
			public MonoBehaviour host;
			public string name;
			public double due, repeat;
			public bool dead;
		}

		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static readonly List<Timer> s_Timers = new List<Timer>();
		internal static long s_LastWwwResume = -1000;

		internal static Coroutine Start(MonoBehaviour host, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null");
				return null;
			}
			if (host.m_Destroyed || host.m_GameObject == null || !host.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + host.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Host = host;
			c.m_Routine = routine;
			c.m_Name = name;
			s_Running.Add(c);
			Step(c);
			return c;
		}

		static bool Alive(Coroutine c)
		{
			MonoBehaviour h = c.m_Host;
			return !h.m_Destroyed && h.m_GameObject != null && h.m_GameObject.activeInHierarchy;
		}

		static void Step(Coroutine c)
		{
			if (c.m_Done || c.m_Stepping) return;
			c.m_Stepping = true;
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception ex) { World.Report(ex); more = false; }
			c.m_Stepping = false;
			if (c.m_Done) return;
			if (!more) { Finish(c); return; }
			SetWait(c, c.m_Routine.Current);
		}

		static void SetWait(Coroutine c, object y)
		{
			long f = EngineLoop.s_Frame;
			c.m_YieldFrame = f;
			c.m_ResumeFrame = f + 1;
			c.m_Wait = Wait.Frame;
			if (y is WaitForSeconds)
			{
				c.m_Wait = Wait.Seconds;
				c.m_ResumeTime = EngineLoop.s_Now + ((WaitForSeconds)y).m_Seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				c.m_Wait = Wait.EndOfFrame;
				if (!EngineLoop.PastEndOfFrame) c.m_ResumeFrame = f;
			}
			else if (y is WWW)
			{
				c.m_Wait = Wait.Www;
				WWW.Pending++;
			}
			else if (y is Coroutine && !((Coroutine)y).m_Done)
			{
				Coroutine n = (Coroutine)y;
				c.m_Wait = Wait.Nested;
				if (n.m_Waiters == null) n.m_Waiters = new List<Coroutine>();
				n.m_Waiters.Add(c);
			}
			else if (y is AsyncOperation)
			{
				c.m_Wait = Wait.Async;
				c.m_Op = (AsyncOperation)y;
			}
		}

		// Ends c and resumes the coroutines that waited for it (when their host still runs).
		static void Finish(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			if (c.m_Wait == Wait.Www) WWW.Pending--;
			c.m_Wait = Wait.Frame;
			s_Running.Remove(c);
			if (c.m_Waiters == null) return;
			Coroutine[] waiters = c.m_Waiters.ToArray();
			c.m_Waiters = null;
			foreach (Coroutine w in waiters)
			{
				if (w.m_Done) continue;
				if (Alive(w)) Step(w);
				else Finish(w);
			}
		}

		internal static void StopByName(MonoBehaviour host, string name)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if (c.m_Host == (object)host && c.m_Name == name) Finish(c);
		}

		internal static void StopAll(MonoBehaviour host)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if (c.m_Host == (object)host) Finish(c);
		}

		// The frame's coroutine pass: null, WaitForSeconds, WWW and AsyncOperation waits.
		internal static void RunPass()
		{
			long f = EngineLoop.s_Frame;
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done) continue;
				if (!Alive(c)) { Finish(c); continue; }
				bool ready;
				switch (c.m_Wait)
				{
					case Wait.Frame:
					case Wait.Www: ready = f >= c.m_ResumeFrame; break;
					case Wait.Seconds: ready = f > c.m_YieldFrame && EngineLoop.s_Now + 1e-6 >= c.m_ResumeTime; break;
					case Wait.Async: ready = f > c.m_YieldFrame && c.m_Op.isDone; break;
					default: ready = false; break;
				}
				if (!ready) continue;
				if (c.m_Wait == Wait.Www)
				{
					WWW.Pending--;
					s_LastWwwResume = f;
				}
				c.m_Wait = Wait.Frame;
				Step(c);
			}
		}

		// After OnGUI: WaitForEndOfFrame waits.
		internal static void RunEndOfFrame()
		{
			long f = EngineLoop.s_Frame;
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done || c.m_Wait != Wait.EndOfFrame || f < c.m_ResumeFrame) continue;
				if (!Alive(c)) { Finish(c); continue; }
				c.m_Wait = Wait.Frame;
				Step(c);
			}
		}

		internal static void AddTimer(MonoBehaviour host, string name, float time, float repeat)
		{
			Timer t = new Timer();
			t.host = host;
			t.name = name;
			t.due = EngineLoop.s_Now + time;
			t.repeat = repeat;
			s_Timers.Add(t);
		}

		internal static void CancelTimers(MonoBehaviour host, string name)
		{
			foreach (Timer t in s_Timers)
				if (t.host == (object)host && (name == null || t.name == name)) t.dead = true;
		}

		// Timers keep running while the host is inactive or disabled, until it is destroyed.
		internal static void RunTimers()
		{
			foreach (Timer t in s_Timers.ToArray())
			{
				if (t.dead) continue;
				if (t.host.m_Destroyed) { t.dead = true; continue; }
				if (EngineLoop.s_Now + 1e-6 < t.due) continue;
				if (t.repeat > 0) t.due += t.repeat;
				else t.dead = true;
				MethodInfo m = World.FindMethod(t.host.GetType(), t.name, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + t.host.GetType().Name + "." + t.name + " couldn't be called.");
				else World.Call(t.host, m, null);
			}
			s_Timers.RemoveAll(x => x.dead);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_Running) c.m_Done = true;
			s_Running.Clear();
			s_Timers.Clear();
			s_LastWwwResume = -1000;
		}
	}
}
