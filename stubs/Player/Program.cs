// Stand-in for the Unity player: starts the game at level 0, runs its frames and shows what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Session session = Session.Start();
		string line;
		while (!session.Done && (line = Console.ReadLine()) != null)
			session.Run(line);
		if (!session.Done) session.Run("quit");
		return 0;
	}
}

/// <summary>One run of the game: Start loads level 0 and settles; Run takes one command and returns what it printed.</summary>
public class Session
{
	int level = -1;
	HashSet<GameObject> visible = new HashSet<GameObject>();
	readonly Dictionary<Component, string> texts = new Dictionary<Component, string>();

	/// <summary>What Start printed: the loading, then the first screen.</summary>
	public string Startup { get; private set; }
	/// <summary>True once `quit` has run.</summary>
	public bool Done { get; internal set; }

	/// <summary>Points the HTTP proxy at GAME_SERVER_URL (when set), loads level 0 and runs frames until it settles.</summary>
	public static Session Start()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (!string.IsNullOrEmpty(url)) WebRequest.DefaultWebProxy = new WebProxy(url);
		Session s = new Session();
		s.Startup = s.Capture(() => {
			// A fresh start, as a new process would have: nothing left from an earlier session.
			EngineLoop.Reset();
			GoogleIABManager.Reset();
			EngineLoop.LevelBuilder = Scenes.Build;
			EngineLoop.LoadFirstLevel();
			EngineLoop.Settle();
			s.Changes(false);
			s.Look();
		});
		return s;
	}

	/// <summary>Runs one command, then frames until the game settles, and prints what changed.</summary>
	public string Run(string command)
	{
		return Capture(() => {
			bool frames;
			try {
				frames = Commands.Run(this, command);
			} catch (Exception e) {
				Commands.Report(e);
				frames = true;
			}
			if (!frames) return;
			EngineLoop.Settle();
			Changes(true);
		});
	}

	// Prints to the console and keeps a copy to return.
	string Capture(Action action)
	{
		TextWriter console = Console.Out, errors = Console.Error;
		StringWriter copy = new StringWriter();
		Console.SetOut(new Tee(console, copy));
		Console.SetError(new Tee(errors, copy));
		try {
			action();
		} catch (Exception e) {
			Commands.Report(e);
		} finally {
			Console.SetOut(console);
			Console.SetError(errors);
		}
		return copy.ToString();
	}

	class Tee : TextWriter
	{
		readonly TextWriter a, b;
		public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override Encoding Encoding { get { return a.Encoding; } }
		public override void Write(char c) { a.Write(c); b.Write(c); }
		public override void Write(string s) { a.Write(s); b.Write(s); }
		public override void WriteLine(string s) { a.WriteLine(s); b.WriteLine(s); }
		public override void Flush() { a.Flush(); }
	}

	/// <summary>Every live object, prefabs left out.</summary>
	internal static IEnumerable<GameObject> All()
	{
		return EngineLoop.Roots.Where(r => r != Scenes.Prefabs).SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject);
	}

	static IEnumerable<T> Shown<T>() where T : Component
	{
		return All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);
	}

	static string Name(Component c)
	{
		Transform p = c.transform.parent;
		return c.name == "Label" && p != null ? p.name : c.name;
	}

	static string Text(Component c)
	{
		UILabel l = c as UILabel;
		UIProgressBar bar = c as UIProgressBar;
		// A scroll bar shows its thumb's size (the game's hunger, energy and supplement bars), a slider its value.
		if (bar != null) return (bar is UIScrollBar ? ((UIScrollBar)bar).barSize : bar.value).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
		return l != null ? l.text : ((UIInput)c).value ?? "";
	}

	static string Kind(Component c)
	{
		return c is UILabel ? "[label] " : c is UIInput ? "[input] " : "[bar] ";
	}

	// Panels and the objects scripts toggle, as far as they can be seen.
	static HashSet<GameObject> Visible()
	{
		return new HashSet<GameObject>(All().Where(g => g.activeInHierarchy && (Scenes.Toggles.Contains(g) || g.GetComponent<UIPanel>() != null)));
	}

	/// <summary>Prints the level when it changed, panels and popups shown or hidden, and labels and inputs whose text changed.</summary>
	internal void Changes(bool print)
	{
		if (Application.loadedLevel != level) {
			level = Application.loadedLevel;
			if (print) Console.WriteLine("[level] " + level);
		}
		HashSet<GameObject> now = Visible();
		if (print) {
			// An object is reported only when no tracked parent of it changed the same way.
			Func<GameObject, HashSet<GameObject>, HashSet<GameObject>, bool> first = (g, to, from) => {
				for (Transform p = g.transform.parent; p != null; p = p.parent)
					if (to.Contains(p.gameObject) && !from.Contains(p.gameObject)) return false;
				return true;
			};
			foreach (GameObject g in now.Where(g => !visible.Contains(g) && first(g, now, visible)))
				Console.WriteLine("[shown] " + g.name);
			foreach (GameObject g in visible.Where(g => g != null && !now.Contains(g) && first(g, visible, now)))
				Console.WriteLine("[hidden] " + g.name);
		}
		visible = now;
		foreach (Component c in Shown<UILabel>().Cast<Component>().Concat(Shown<UIInput>()).Concat(Shown<UIProgressBar>())) {
			string old, text = Text(c);
			if (!texts.TryGetValue(c, out old)) old = "";
			if (text != old && print) Console.WriteLine(Kind(c) + Name(c) + ": " + text);
			texts[c] = text;
		}
		foreach (Component c in texts.Keys.Where(k => k == null).ToList()) texts.Remove(c);
	}

	/// <summary>The level, active panels and popups, labels, inputs and buttons.</summary>
	public void Look()
	{
		Console.WriteLine("[level] " + Application.loadedLevel);
		foreach (GameObject g in Visible())
			Console.WriteLine((g.GetComponent<UIPanel>() != null ? "[panel] " : "[popup] ") + g.name);
		foreach (UILabel l in Shown<UILabel>()) Console.WriteLine("[label] " + Name(l) + ": " + l.text);
		foreach (UIInput i in Shown<UIInput>()) Console.WriteLine("[input] " + i.name + ": " + i.value);
		foreach (UIProgressBar p in Shown<UIProgressBar>()) Console.WriteLine("[bar] " + p.name + ": " + Text(p));
		foreach (UIButton b in Shown<UIButton>()) {
			TapTarget t = b.GetComponent<TapTarget>();
			MonoBehaviour handler = b.GetComponentsInChildren<MonoBehaviour>(true)
				.FirstOrDefault(m => m.gameObject == b.gameObject && m.GetType().Assembly == typeof(GameManager).Assembly);
			string to = t != null ? t.Handler : handler != null ? handler.GetType().Name + ".OnClick" : "";
			Console.WriteLine("[button] " + b.name + (to != "" ? ": " + to : "") + (b.enabled ? "" : " (disabled)"));
		}
	}
}
