// Stand-in for the Unity player's input: turns typed commands into the taps, drags and keys a phone would deliver.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	const string Help = "commands: look, type <object> <text>, press <Script>.<Method> [<object>], click <object>, center <object>, "
		+ "drag <dx> <dy>, tap <count>, key <KeyCode>, gui <label>, add <Script>, pause, resume, wait <seconds>, quit";

	/// <summary>Runs one command line; true when frames should run and the changes be shown.</summary>
	public static bool Run(Session session, string line)
	{
		// `type` keeps trailing spaces: a blank entry is text too.
		string typed = line.TrimStart().TrimEnd('\r');
		line = line.Trim();
		if (line == "" || line.StartsWith("#")) return false;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject g;
		switch (cmd) {
		case "look":
			session.Look();
			return false;
		case "type":
			// The text is everything after the object's name, spaces included, and may be empty.
			g = Find(words.Length > 0 ? words[0] : "");
			UIInput input = g != null ? g.GetComponent<UIInput>() : null;
			if (input == null) return Error("no input named '" + (words.Length > 0 ? words[0] : "") + "'");
			if (!g.activeInHierarchy) return Error("'" + words[0] + "' is not shown");
			int at = typed.IndexOf(words[0], 4) + words[0].Length;
			input.value = at < typed.Length ? typed.Substring(at + 1) : "";
			return true;
		case "press":
			int dot = words.Length > 0 ? words[0].LastIndexOf('.') : -1;
			if (dot < 0) return Error("usage: press <Script>.<Method> [<object>]");
			Type type = Script(words[0].Substring(0, dot));
			if (type == null) return Error("no script named '" + words[0].Substring(0, dot) + "'");
			MonoBehaviour target = UnityEngine.Object.FindObjectOfType(type) as MonoBehaviour;
			if (target == null) return Error("no active " + type.Name);
			GameObject arg = null;
			if (words.Length > 1 && (arg = Find(rest.Substring(words[0].Length).Trim())) == null) return Error("no object named '" + rest.Substring(words[0].Length).Trim() + "'");
			if (Blocked()) return Error("input blocked");
			// The button wired to that handler is tapped, so a hidden or disabled one takes no tap.
			TapTarget[] buttons = Session.All().Select(o => o.GetComponent<TapTarget>())
				.Where(b => b != null && b.target != null && b.target.GetType() == type && b.method == words[0].Substring(dot + 1) && (arg == null || b.arg == arg)).ToArray();
			TapTarget button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
			if (buttons.Length > 0 && button == null) return Error("the button of " + words[0] + " is not shown");
			if (button != null) button.gameObject.SendMessage("OnClick");
			else Call(target, words[0].Substring(dot + 1), arg);
			return true;
		case "click":
			// A button may also be named by its handler method.
			g = Find(rest) ?? Session.All().FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<TapTarget>() != null && o.GetComponent<TapTarget>().method == rest);
			if (g == null) return Error("no object named '" + rest + "'");
			if (!g.activeInHierarchy) return Error("'" + rest + "' is not shown");
			if (Blocked()) return Error("input blocked");
			g.SendMessage("OnClick");
			return true;
		case "center":
			// The child of a centring scroll view by that name first: an exercise item may share it (run).
			g = Session.All().Where(o => o.name == rest && o.transform.parent != null && o.transform.parent.GetComponentInParent<UICenterOnChild>() != null)
				.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault() ?? Find(rest);
			UICenterOnChild center = g != null && g.transform.parent != null ? g.transform.parent.GetComponentInParent<UICenterOnChild>() : null;
			if (center == null) return Error("no scroll view centres '" + rest + "'");
			if (!g.activeInHierarchy) return Error("'" + rest + "' is not shown");
			if (Blocked()) return Error("input blocked");
			center.CenterOn(g.transform);
			return true;
		case "drag":
			float dx, dy;
			if (words.Length < 2 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
				|| !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) return Error("usage: drag <dx> <dy>");
			g = Session.All().FirstOrDefault(o => o.activeInHierarchy && o.CompareTag("Scroll"));
			if (g == null) return Error("nothing to drag on");
			if (Blocked()) return Error("input blocked");
			UICamera.hoveredObject = g;
			Event.Inject(new Event { type = EventType.MouseDrag, isMouse = true, delta = new Vector2(dx, dy) });
			EngineLoop.Frame();
			UICamera.hoveredObject = null;
			return true;
		case "tap":
			int count;
			if (!int.TryParse(rest, out count)) return Error("usage: tap <count>");
			Input.SetTouches(new Touch(TouchPhase.Began, count));
			EngineLoop.Frame();
			return true;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(rest, true, out key)) return Error("no key named '" + rest + "'");
			Input.PressKey(key);
			return true;
		case "gui":
			GUI.Press(rest);
			return true;
		case "add":
			return Add(rest);
		case "pause":
		case "resume":
			EngineLoop.Pause(cmd == "pause");
			return true;
		case "wait":
			float seconds;
			if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return Error("usage: wait <seconds>");
			EngineLoop.RunFor(seconds);
			return true;
		case "quit":
			EngineLoop.Quit();
			session.Done = true;
			return false;
		default:
			return Error("unknown command '" + cmd + "'; " + Help);
		}
	}

	static bool Error(string message)
	{
		Console.WriteLine("[error] " + message);
		return false;
	}

	/// <summary>The game's script (or an engine component) of that name.</summary>
	static Type Script(string name)
	{
		Type t = typeof(GameManager).Assembly.GetType(name) ?? typeof(MonoBehaviour).Assembly.GetType(name);
		return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t : null;
	}

	/// <summary>An object by name, active ones first.</summary>
	static GameObject Find(string name)
	{
		return Session.All().Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	/// <summary>NGUI takes no taps while every UICamera of the scene is off.</summary>
	static bool Blocked()
	{
		UICamera[] cams = Session.All().Select(o => o.GetComponent<UICamera>()).Where(c => c != null).ToArray();
		return cams.Length > 0 && cams.All(c => !c.enabled || !c.gameObject.activeInHierarchy);
	}

	/// <summary>Calls the method by name, private included, as UIButtonMessage sends it; a GameObject argument when it takes one.</summary>
	public static void Call(MonoBehaviour target, string method, GameObject arg)
	{
		MethodInfo[] found = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (arg != null ? 1 : 0) ? 0 : 1).ToArray();
		if (found.Length == 0) {
			Error(target.GetType().Name + " has no method " + method);
			return;
		}
		ParameterInfo[] ps = found[0].GetParameters();
		if (ps.Length == 1 && (arg == null || ps[0].ParameterType != typeof(GameObject))) {
			Error(method + " takes a " + ps[0].ParameterType.Name + ": name the object after it");
			return;
		}
		try {
			object r = found[0].Invoke(target, ps.Length == 1 ? new object[] { arg } : null);
			if (r is IEnumerator) target.StartCoroutine((IEnumerator)r);
		} catch (TargetInvocationException e) {
			Report(e.InnerException ?? e);
		}
	}

	/// <summary>Adds a script on a new object of the running scene, with what the debug tools need.</summary>
	static bool Add(string name)
	{
		Type t = Script(name);
		if (t == null) return Error("no script named '" + name + "'");
		GameObject g = new GameObject(name);
		Component c = g.AddComponent(t);
		PushScript push = c as PushScript;
		if (push != null) push.Sqr = new GameObject("square").AddComponent<square>();
		ReadWrite rw = c as ReadWrite;
		if (rw != null) {
			rw.superBackup = Resources.Load<Texture2D>("CharacterSkin");
			CharacterManager cm = CharacterManager.instance;
			rw.charRenderer = cm != null && cm.skinMeshRenderer != null ? cm.skinMeshRenderer : new GameObject("charRenderer").AddComponent<SkinnedMeshRenderer>();
			if (rw.charRenderer.sharedMaterial == null) rw.charRenderer.sharedMaterial = new Material();
			// The accessory's tint as the scene sets it (Reset sets the same): white keeps its own colours.
			rw.accessoryColor = new Color(1, 1, 1);
		}
		return true;
	}

	/// <summary>Prints an exception as the engine logs them: type, message and the script method it came from.</summary>
	public static void Report(Exception e)
	{
		StackTrace st = new StackTrace(e, false);
		MethodBase m = st.FrameCount > 0 ? st.GetFrame(0).GetMethod() : null;
		Console.Error.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + (m != null ? " (at " + m.DeclaringType?.Name + "." + m.Name + ")" : ""));
	}
}
