// The start: does Unity's part and no more. It registers what each scene holds (Scenes.cs), loads
// "Intro", runs the player's steps given on the command line, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static Vector2 finger;
	static GameObject fingerTarget;
	static bool dragged;

	public static int Main(string[] args)
	{
		Boot();
		// The game's coupon server, when the setting points at this machine (the default).
		GameServer.CouponServer server = Environment.GetEnvironmentVariable("ZOMBIE_SERVER_HOST").StartsWith("127.0.0.1:") ? GameServer.CouponServer.Start() : null;
		// Once the game has quit (Application.Quit) the app is closed: no more steps.
		foreach (string step in args.TakeWhile(s => !Engine.HasQuit))
			Do(step);
		Print(Console.Out);
		if (!Engine.HasQuit)
			Engine.Quit();
		server?.Stop();
		return 0;
	}

	/// <summary>Registers the scenes and loads the first one, as Unity does at launch.</summary>
	public static void Boot()
	{
		Engine.Reset();
		Engine.ClearScenes();
		Scenes.Register();
		Application.LoadLevel("Intro");
	}

	/// <summary>One step: frames:N, call:Type.Method[:arg], touch:x,y[:Object], drag:x,y, release, key:Name, scene:Name.</summary>
	public static void Do(string step)
	{
		string[] p = step.Split(new[] { ':' }, 3);
		switch (p[0])
		{
		case "frames":
			Engine.Run(int.Parse(p[1]));
			break;
		case "call":
			Engine.Deliver(() => Call(p[1], p.Length > 2 ? p[2] : null));
			Engine.Step();
			break;
		case "touch":
			finger = Point(p[1]);
			fingerTarget = p.Length > 2 ? Find(p[2]) : FingerTarget();
			dragged = false;
			Input.SetMouse(finger, true);
			Engine.Deliver(() => UICamera.Press(fingerTarget, finger, true));
			Engine.Step();
			break;
		case "drag":
			Vector2 to = Point(p[1]);
			Input.SetMouse(to, true);
			Engine.Deliver(() => UICamera.Drag(fingerTarget, to, to - finger));
			finger = to;
			dragged = true;
			Engine.Step();
			break;
		case "release":
			Input.SetMouse(finger, false);
			Engine.Deliver(() =>
			{
				UICamera.Press(fingerTarget, finger, false);
				if (!dragged)
					UICamera.Click(fingerTarget);
			});
			Engine.Step();
			break;
		case "key":
			Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), p[1]));
			Engine.Step();
			break;
		case "scene":
			Application.LoadLevel(p[1]);
			break;
		default:
			throw new ArgumentException("unknown step: " + step);
		}
	}

	/// <summary>What a button's onClick reaches: the handler on the scene's instance of the type.</summary>
	public static object Call(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		Type type = typeof(Player).Assembly.GetType(target.Substring(0, dot), true);
		string name = target.Substring(dot + 1);
		MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
			.First(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
		object self = m.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		object[] a = arg == null ? new object[0] : new[] { Arg(arg, m.GetParameters()[0].ParameterType) };
		return m.Invoke(self, a);
	}

	static object Arg(string s, Type t)
	{
		if (t.IsEnum) return Enum.Parse(t, s);
		if (t == typeof(GameObject)) return GameObject.Find(s);
		return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
	}

	static Vector2 Point(string s)
	{
		string[] xy = s.Split(',');
		return new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>An object by name or path; "path#n": the n-th object at that path (the copies of one template share their names).</summary>
	static GameObject Find(string name)
	{
		string[] pathN = name.Split('#');
		if (pathN.Length == 1) return GameObject.Find(name);
		return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
			.Where(t => ("/" + Path(t)).EndsWith("/" + pathN[0])).Select(t => t.gameObject).ElementAtOrDefault(int.Parse(pathN[1]) - 1);
	}

	/// <summary>A touch that hits no button reaches the scene's slash surface.</summary>
	static GameObject FingerTarget()
	{
		MonoBehaviour f = (MonoBehaviour)UnityEngine.Object.FindObjectOfType(typeof(Finger)) ?? (MonoBehaviour)UnityEngine.Object.FindObjectOfType(typeof(BonusFinger));
		return f == null ? null : f.gameObject;
	}

	/// <summary>
	/// Each active label with text as "path: text", the open dialogs, the badges ("new" icons) that are on,
	/// the links opened in the run, then the day, wave, gold and diamonds, and the language.
	/// </summary>
	public static void Print(System.IO.TextWriter o)
	{
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>())
			if (!string.IsNullOrEmpty(l.text))
				o.WriteLine(Path(l.transform) + ": " + l.text.Replace("\n", " "));
		foreach (GameObject d in Singleton<DialogManager>.GetInstance?.dialogList ?? new List<GameObject>())
			o.WriteLine("dialog: " + d.name);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>())
			if ((t.name.StartsWith("new", StringComparison.OrdinalIgnoreCase) || t.name.EndsWith("_new") || t.name == "Badge") && t.GetComponent<UISprite>()?.enabled != false)
				o.WriteLine("badge: " + Path(t));
		foreach (string url in Engine.OpenedURLs)
			o.WriteLine("opened: " + url);
		StageController sc = Singleton<StageController>.GetInstance;
		Player pl = Singleton<Player>.GetInstance;
		if (sc != null && pl != null)
			o.WriteLine("day " + sc.currentDay + ", wave " + sc.currentWave + ", gold " + pl.gold.ToIntString() + ", diamonds " + pl.diamond.ToIntString());
		o.WriteLine("language " + Localization.language);
		foreach (Exception e in Engine.Errors.Take(5))
			o.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
