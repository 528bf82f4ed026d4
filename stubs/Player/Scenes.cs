// Stand-in for the Unity player's scene loading: builds and wires a level's objects as its scene file would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Assembly Game = typeof(GameManager).Assembly;
	static readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>Objects the scripts show and hide through GameObject fields (popups, hints, sub-screens).</summary>
	public static readonly HashSet<GameObject> Toggles = new HashSet<GameObject>();
	/// <summary>The inactive root that keeps this level's prefabs, so Instantiate copies them.</summary>
	public static GameObject Prefabs { get; private set; }
	// GameObject fields saved shown; every other one is saved hidden, as popups are.
	static readonly HashSet<string> shown = new HashSet<string>("topBottomPanel Anchor achievementBtn accountBtn swipeContainer SettingScreen topPanel zoomBtn male".Split(' '));
	// Scripts that take their references in code, not from the scene.
	static readonly HashSet<string> unwired = new HashSet<string>("AnimationHandler NormalMapper CharacterManager".Split(' '));

	/// <summary>EngineLoop.LevelBuilder: builds level n between BeginScene and EndScene.</summary>
	public static void Build(int level)
	{
		roots.Clear();
		Toggles.RemoveWhere(g => g == null);
		Prefabs = null;
		switch (level) {
		case 0: Level0(); break;
		case 1: Level1(); break;
		case 2: Level2(); break;
		case 3: Level3(); break;
		}
	}

	/// <summary>A new object under parent (a root of this level when null) with these components.</summary>
	static GameObject Go(string name, GameObject parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform; else roots.Add(g);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		Toggles.Add(g);
		return g;
	}

	/// <summary>Adds the game's script of that name, if the game has it.</summary>
	static Component Add(GameObject g, string script)
	{
		Type t = Game.GetType(script);
		return t == null ? null : g.AddComponent(t);
	}

	static T Get<T>(GameObject g) where T : Component { return g.GetComponent<T>(); }

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>Every script of this level, inactive ones included, prefabs left out.</summary>
	static List<MonoBehaviour> Scripts()
	{
		return roots.Where(r => r != Prefabs).SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
	}

	/// <summary>Every object of this level by name, inactive ones included.</summary>
	static GameObject Find(string name)
	{
		return roots.Where(r => r != Prefabs).SelectMany(r => r.GetComponentsInChildren<Transform>(true))
			.Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
	}

	/// <summary>
	/// Fills every null public or [SerializeField] field of the level's scripts: a GameObject field gets a child named
	/// after it, a component field a child with that component, a field of one of the game's scripts the level's instance.
	/// </summary>
	static void WireAll(params string[] skip)
	{
		List<MonoBehaviour> scripts = Scripts();
		foreach (MonoBehaviour c in scripts.Where(s => s.GetType().Assembly == Game && !unwired.Contains(s.GetType().Name) && !skip.Contains(s.GetType().Name))) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.DeclaringType.Assembly != Game || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || (f.GetValue(c) as UnityEngine.Object) != null)
					continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject)) {
					GameObject g = Go(f.Name, c.gameObject);
					if (!shown.Contains(f.Name)) Hidden(g); else Toggles.Add(g);
					f.SetValue(c, g);
				} else if (typeof(Component).IsAssignableFrom(t)) {
					f.SetValue(c, t.Assembly == Game ? scripts.FirstOrDefault(t.IsInstanceOfType) : Go(f.Name, c.gameObject).AddComponent(t));
				}
			}
		}
	}

	/// <summary>
	/// Lays out a script's parts: "parent: item item; ..." where parent is a field of h, an object of the level, or "-"
	/// for h's own object. An item that is a field of h is moved under parent; any other item is a button that calls
	/// h's method: Method[(field)][@object], on that field's object or on a new object of that name (else the method's).
	/// </summary>
	static void Lay(MonoBehaviour h, string spec)
	{
		foreach (string group in spec.Split(';')) {
			string[] parts = group.Split(':');
			string p = parts[0].Trim();
			GameObject parent = p == "-" ? h.gameObject : (Field(h, p) ?? Find(p));
			foreach (string item in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				string[] at = item.Split('@');
				string call = at[0];
				GameObject moved = Field(h, call);
				if (moved != null) {
					moved.transform.parent = parent.transform;
					continue;
				}
				string arg = null;
				int i = call.IndexOf('(');
				if (i > 0) {
					arg = call.Substring(i + 1, call.Length - i - 2);
					call = call.Substring(0, i);
				}
				GameObject btn = at.Length > 1 ? (Field(h, at[1]) ?? Go(at[1], parent)) : Go(call, parent);
				Button(btn, h, call, arg == null ? null : Field(h, arg));
			}
		}
	}

	/// <summary>The object that h's field of that name holds, if any.</summary>
	static GameObject Field(MonoBehaviour h, string name)
	{
		object v = h.GetType().GetField(name)?.GetValue(h);
		if (v is GameObject g) return g;
		return v is Component c && c != null ? c.gameObject : null;
	}

	/// <summary>Makes g a button whose tap calls target.method (with arg when the method takes a GameObject).</summary>
	static void Button(GameObject g, MonoBehaviour target, string method, GameObject arg)
	{
		if (g.GetComponent<UIButton>() == null) g.AddComponent<UIButton>();
		TapTarget t = g.AddComponent<TapTarget>();
		t.target = target;
		t.method = method;
		t.arg = arg;
	}

	/// <summary>A label child with that text.</summary>
	static GameObject Label(GameObject parent, string name, string text)
	{
		GameObject g = Go(name, parent, typeof(UILabel));
		Get<UILabel>(g).text = text;
		return g;
	}
}

/// <summary>Stand-in for the scene's NGUI button wiring (UIButton.onClick / UIButtonMessage): a tap calls the handler.</summary>
public class TapTarget : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public GameObject arg;

	void OnClick()
	{
		UIButton b = GetComponent<UIButton>();
		if (b != null && !b.enabled) {
			Console.WriteLine("[refused] " + name + " is disabled");
			return;
		}
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) toggle.value = !toggle.value;
		Commands.Call(target, method, arg);
	}

	public string Handler { get { return (target != null ? target.GetType().Name : "?") + "." + method + (arg != null ? " " + arg.name : ""); } }
}
