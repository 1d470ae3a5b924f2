// Stand-in for iTween: moves, scales, rotates, shakes and tweens values. Each call adds an iTween
// component to the object, which waits "delay", then runs for "time" (default 1 s) or
// distance / "speed", each frame in scaled time (unscaled with "ignoretimescale"). It sends
// "onupdate" by name each frame (ValueTo passes the current value, others "onupdateparams") and at
// the end "oncomplete" (with "oncompleteparams") to "oncompletetarget" / "onupdatetarget" or the
// object itself. Keys are read case-insensitively. Easing is linear whatever "easetype" says.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeInExpo, easeInOutBack, easeInSine, easeOutElastic }

	string kind;
	Hashtable args;
	bool local, unscaled, started, done;
	float delay, time, elapsed, lastP;
	Vector3 a, b;
	Quaternion startRotation;
	Vector3[] points;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// iTween prepares an object for a first tween here; nothing needs preparing in this stand-in.
	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "moveby", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotateby", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	// Ends every tween on the object where it stands (no oncomplete).
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Dispose();
	}

	public static void Stop(GameObject target, bool includechildren)
	{
		Stop(target);
		if (!includechildren) return;
		for (int i = 0; i < target.transform.childCount; i++) Stop(target.transform.GetChild(i).gameObject, true);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable();
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.local = t.args["islocal"] is bool && (bool)t.args["islocal"];
		t.unscaled = t.args["ignoretimescale"] is bool && (bool)t.args["ignoretimescale"];
		t.delay = t.F("delay", 0f);
	}

	float F(string key, float def) { return args[key] != null ? Convert.ToSingle(args[key]) : def; }

	// v with the axes given as "x" / "y" / "z" put in.
	Vector3 Axes(Vector3 v)
	{
		return new Vector3(F("x", v.x), F("y", v.y), F("z", v.z));
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	// Takes the start and end values when the delay is over.
	void Begin()
	{
		started = true;
		if (kind != "value")
			foreach (iTween o in GetComponents<iTween>())
				if (o != this && o.started && !o.done && o.kind == kind) o.Dispose();
		float distance = 0f;
		switch (kind)
		{
			case "move":
				a = Position;
				Vector3[] path = args["path"] as Vector3[];
				if (path != null)
				{
					List<Vector3> p = new List<Vector3>(path);
					if (p.Count == 0 || p[0] != a) p.Insert(0, a);
					points = p.ToArray();
					for (int i = 1; i < points.Length; i++) distance += Vector3.Distance(points[i - 1], points[i]);
				}
				else
				{
					b = Axes(args["position"] is Vector3 ? (Vector3)args["position"] : a);
					distance = Vector3.Distance(a, b);
				}
				break;
			case "moveby":
				b = Axes(Vector3.zero);
				distance = b.magnitude;
				break;
			case "scale":
				a = transform.localScale;
				b = Axes(args["scale"] is Vector3 ? (Vector3)args["scale"] : a);
				distance = Vector3.Distance(a, b);
				break;
			case "rotate":
				a = local ? transform.localEulerAngles : transform.eulerAngles;
				b = Axes(args["rotation"] is Vector3 ? (Vector3)args["rotation"] : a);
				for (int i = 0; i < 3; i++) b[i] = a[i] + (((b[i] - a[i]) % 360f + 540f) % 360f - 180f);
				break;
			case "rotateby":
				b = Axes(Vector3.zero) * 360f;
				break;
			case "shake":
				a = Position;
				b = Axes(Vector3.zero);
				break;
			case "shakerotation":
				startRotation = transform.localRotation;
				b = Axes(Vector3.zero);
				break;
		}
		time = args["speed"] != null ? distance / F("speed", 1f) : F("time", 1f);
	}

	protected void Update()
	{
		if (done) return;
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			Begin();
		}
		elapsed += dt;
		float p = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		Apply(p);
		if (args["onupdate"] != null) Send("onupdate", kind == "value" ? (object)(F("from", 0f) + (F("to", 0f) - F("from", 0f)) * p) : args["onupdateparams"]);
		if (p < 1f) return;
		Dispose();
		if (args["oncomplete"] != null) Send("oncomplete", args["oncompleteparams"]);
	}

	void Apply(float p)
	{
		switch (kind)
		{
			case "move":
				Position = points != null ? PathPoint(p) : Vector3.LerpUnclamped(a, b, p);
				break;
			case "moveby":
				// In the object's own axes, step by step, so other motion adds up with it.
				transform.position += transform.rotation * (b * (p - lastP));
				break;
			case "scale":
				transform.localScale = Vector3.LerpUnclamped(a, b, p);
				break;
			case "rotate":
				if (local) transform.localEulerAngles = Vector3.LerpUnclamped(a, b, p);
				else transform.eulerAngles = Vector3.LerpUnclamped(a, b, p);
				break;
			case "rotateby":
				transform.localRotation = transform.localRotation * Quaternion.Euler(b * (p - lastP));
				break;
			case "shake":
				Position = p < 1f ? a + Vector3.Scale(b, RandomVector()) * (1f - p) : a;
				break;
			case "shakerotation":
				transform.localRotation = p < 1f ? startRotation * Quaternion.Euler(Vector3.Scale(b, RandomVector()) * (1f - p)) : startRotation;
				break;
		}
		lastP = p;
	}

	static Vector3 RandomVector()
	{
		return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
	}

	// The point at fraction p of the path's length, along straight segments between the nodes.
	Vector3 PathPoint(float p)
	{
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float d = p * total;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg && seg > 0f) return Vector3.LerpUnclamped(points[i - 1], points[i], d / seg);
			d -= seg;
		}
		return points[points.Length - 1];
	}

	void Send(string callback, object arg)
	{
		GameObject target = args[callback + "target"] as GameObject;
		(target != null ? target : gameObject).SendMessage(args[callback] as string, arg, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		done = true;
		Destroy(this);
	}
}
