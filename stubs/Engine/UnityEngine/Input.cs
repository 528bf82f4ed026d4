// Stand-in for the Unity engine's input: Input, Touch, KeyCode, Event and GUI buttons, fed by the host (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keys and touches the host queued for the next frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static Touch[] s_PendingTouches = new Touch[0];
		static Touch[] s_Touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }

		public static int touchCount { get { return s_Touches.Length; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Length) throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
			return s_Touches[index];
		}

		/// <summary>Host: GetKey(key) is true during the next Frame() only.</summary>
		public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

		/// <summary>Host: these touches are seen during the next Frame() only.</summary>
		public static void SetTouches(params Touch[] touches) { s_PendingTouches = touches ?? new Touch[0]; }

		internal static void BeginFrame()
		{
			s_Keys.Clear();
			s_Keys.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
			s_Touches = s_PendingTouches;
			s_PendingTouches = new Touch[0];
			Event.BeginFrame();
			GUI.BeginFrame();
		}

		internal static void EndFrame()
		{
			s_Keys.Clear();
			s_Touches = new Touch[0];
		}

		internal static void ResetState()
		{
			s_PendingKeys.Clear();
			s_PendingTouches = new Touch[0];
			EndFrame();
		}
	}

	public struct Touch
	{
		public Touch(TouchPhase phase, int tapCount)
		{
			this.phase = phase;
			this.tapCount = tapCount;
		}

		public TouchPhase phase { get; }
		public int tapCount { get; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8
	}

	/// <summary>The GUI event: the injected one during the next frame's OnGUI pass, else a Repaint.</summary>
	public class Event
	{
		static Event s_Pending;
		static Event s_Current = new Event();

		public EventType type { get; set; }
		public bool isMouse { get; set; }
		public Vector2 delta { get; set; }

		public Event() { type = EventType.Repaint; }

		public static Event current { get { return s_Current; } }

		/// <summary>Host: Event.current is e during the next frame's OnGUI pass.</summary>
		public static void Inject(Event e) { s_Pending = e; }

		static Event s_ThisFrame;

		internal static void BeginFrame()
		{
			s_ThisFrame = s_Pending;
			s_Pending = null;
		}

		internal static void BeginPass() { s_Current = s_ThisFrame ?? new Event(); }

		internal static void EndPass()
		{
			s_Current = new Event();
			s_ThisFrame = null;
		}

		internal static void ResetState()
		{
			s_Pending = null;
			s_ThisFrame = null;
			s_Current = new Event();
		}
	}

	/// <summary>Immediate-mode buttons; the host presses them by label.</summary>
	public static class GUI
	{
		static readonly List<string> s_Pending = new List<string>();
		static readonly List<string> s_Pressed = new List<string>();

		/// <summary>Labels GUI.Button was called with in the last OnGUI pass.</summary>
		public static List<string> Buttons { get; private set; } = new List<string>();

		/// <summary>True once for a label the host pressed for this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			Buttons.Add(text);
			return s_Pressed.Remove(text);
		}

		/// <summary>Host: during the next frame's OnGUI, GUI.Button with that label returns true once.</summary>
		public static void Press(string label) { s_Pending.Add(label); }

		internal static void BeginFrame()
		{
			s_Pressed.Clear();
			s_Pressed.AddRange(s_Pending);
			s_Pending.Clear();
		}

		internal static void BeginPass()
		{
			Buttons = new List<string>();
			Event.BeginPass();
		}

		internal static void EndPass()
		{
			Event.EndPass();
			s_Pressed.Clear();
		}

		internal static void ResetState()
		{
			s_Pending.Clear();
			s_Pressed.Clear();
			Buttons = new List<string>();
			Event.ResetState();
		}
	}
}
