// Stand-in for the Unity engine's legacy animation: AnimationClip, AnimationState, Animation (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A named clip; there is no motion data, only a length (1 s unless set).</summary>
	public class AnimationClip : Object
	{
		public AnimationClip() { length = 1f; }

		public float length { get; set; }
	}

	/// <summary>A clip's playback state in an Animation: time and speed.</summary>
	public class AnimationState
	{
		internal readonly Animation m_Owner;
		internal readonly AnimationClip m_Clip;
		float m_Time;
		float m_Speed = 1f;
		internal double m_StartedAt;   // game time when time was m_Time while playing

		internal AnimationState(Animation owner, string name, AnimationClip clip)
		{
			m_Owner = owner;
			this.name = name;
			m_Clip = clip;
		}

		public string name { get; private set; }

		/// <summary>Seconds into the clip; advances with game time while the state plays.</summary>
		public float time
		{
			get { return m_Owner.IsCurrent(this) ? m_Time + (float)(EngineLoop.s_Now - m_StartedAt) * m_Speed : m_Time; }
			set
			{
				m_Time = value;
				m_StartedAt = EngineLoop.s_Now;
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set
			{
				m_Time = time;
				m_StartedAt = EngineLoop.s_Now;
				m_Speed = value;
			}
		}

		internal float Length { get { return m_Clip == null ? 0f : m_Clip.length; } }

		// Game time at which the state, playing from now, reaches the clip's end.
		internal double EndTime
		{
			get
			{
				if (m_Speed <= 0f) return double.MaxValue;
				return m_StartedAt + Math.Max(0f, Length - m_Time) / m_Speed;
			}
		}

		internal void Begin(double at, float from)
		{
			m_Time = from;
			m_StartedAt = at;
		}

		internal AnimationState CopyFor(Animation owner)
		{
			AnimationState s = new AnimationState(owner, name, m_Clip);
			s.m_Speed = m_Speed;
			return s;
		}
	}

	/// <summary>Clips by name; one plays at a time, queued ones follow when it reaches its end.</summary>
	public class Animation : Behaviour
	{
		List<AnimationState> m_States = new List<AnimationState>();
		List<AnimationState> m_Queue = new List<AnimationState>();
		AnimationState m_Current;

		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = Find(newName);
			if (s != null) m_States.Remove(s);
			m_States.Add(new AnimationState(this, newName, clip));
		}

		public AnimationState this[string name] { get { return Find(name); } }

		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s == null ? null : s.m_Clip;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = null;
			foreach (AnimationState st in m_States)
				if (st.m_Clip == clip) { s = st; break; }
			if (s == null)
			{
				s = new AnimationState(this, clip.name, clip);
				m_States.Add(s);
			}
			Start(s);
			return true;
		}

		/// <summary>Stops the others and plays that state from its current time.</summary>
		public bool Play(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Start(s);
			return true;
		}

		/// <summary>Plays that state after the current one ends (at once if nothing plays).</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = Find(animation);
			if (s == null) return null;
			if (!isPlaying) Start(s);
			else m_Queue.Add(s);
			return s;
		}

		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }

		public bool isPlaying
		{
			get
			{
				Advance();
				return m_Current != null;
			}
		}

		public bool IsPlaying(string name)
		{
			Advance();
			return m_Current != null && m_Current.name == name;
		}

		internal bool IsCurrent(AnimationState s) { return s == m_Current; }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in m_States)
				if (s.name == name) return s;
			return null;
		}

		void Start(AnimationState s)
		{
			m_Queue.Clear();
			float from = s.time;
			if (m_Current != null && m_Current != s) m_Current.Begin(EngineLoop.s_Now, 0f);
			m_Current = s;
			s.Begin(EngineLoop.s_Now, from);
		}

		// Moves past states that reached their end; a finished state rewinds to 0.
		void Advance()
		{
			while (m_Current != null)
			{
				double end = m_Current.EndTime;
				if (EngineLoop.s_Now < end) return;
				AnimationState done = m_Current;
				m_Current = null;
				done.Begin(EngineLoop.s_Now, 0f);
				if (m_Queue.Count == 0) return;
				m_Current = m_Queue[0];
				m_Queue.RemoveAt(0);
				m_Current.Begin(end, 0f);
			}
		}

		internal override void OnCloned()
		{
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in m_States) states.Add(s.CopyFor(this));
			m_States = states;
			m_Queue = new List<AnimationState>();
			m_Current = null;
		}
	}
}
