// Stand-in for Unity's engine (UnityEngine): GameObject, a named node with a Transform and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public sealed class GameObject : Object
{
	internal readonly List<Component> comps = new List<Component>();
	readonly Transform tr;
	internal bool self = true;
	/// <summary>asset: a Resources template root, out of the world; keep: DontDestroyOnLoad.</summary>
	internal bool asset, keep;

	public GameObject() : this("New Game Object") { }
	public GameObject(string name, params Type[] components)
	{
		this.name = name;
		tr = new Transform();
		tr.go = this;
		tr.msgs = Engine.MessagesOf(typeof(Transform));
		comps.Add(tr);
		Engine.objects.Add(this);
		foreach (Type t in components) AddComponent(t);
	}

	public Transform transform { get { return tr; } }
	public GameObject gameObject { get { return this; } }
	public string tag { get; set; } = "Untagged";
	public int layer { get; set; }
	public bool CompareTag(string tag) { return this.tag == tag; }

	public bool activeSelf { get { return self; } }
	public bool activeInHierarchy
	{
		get
		{
			for (Transform t = tr; ; t = t.parentT)
			{
				if (!t.go.self) return false;
				if (t.parentT == null) return !t.go.asset;
			}
		}
	}

	public void SetActive(bool value)
	{
		if (self == value) return;
		bool was = activeInHierarchy;
		self = value;
		if (activeInHierarchy != was) Engine.HierarchyActive(this, !was);
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type)
	{
		Component c = (Component)Activator.CreateInstance(type, true);
		c.go = this;
		comps.Add(c);
		Engine.Added(c);
		return c;
	}

	public T GetComponent<T>()
	{
		foreach (Component c in comps) if (c is T) return (T)(object)c;
		return default(T);
	}
	public Component GetComponent(Type type)
	{
		foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
		return null;
	}
	public T[] GetComponents<T>()
	{
		List<T> l = new List<T>();
		foreach (Component c in comps) if (c is T) l.Add((T)(object)c);
		return l.ToArray();
	}

	/// <summary>Self first, then the descendants depth first; only active objects unless includeInactive.</summary>
	public T[] GetComponentsInChildren<T>(bool includeInactive = false)
	{
		List<T> l = new List<T>();
		Collect(tr, includeInactive, l);
		return l.ToArray();
	}
	static void Collect<T>(Transform t, bool includeInactive, List<T> l)
	{
		if (!includeInactive && !t.go.activeInHierarchy) return;
		foreach (Component c in t.go.comps) if (c is T) l.Add((T)(object)c);
		foreach (Transform ch in t.children) Collect(ch, includeInactive, l);
	}
	public T GetComponentInChildren<T>()
	{
		T[] all = GetComponentsInChildren<T>(false);
		return all.Length > 0 ? all[0] : default(T);
	}
	public T[] GetComponentsInParent<T>(bool includeInactive = false)
	{
		List<T> l = new List<T>();
		for (Transform t = tr; t != null; t = t.parentT)
			if (includeInactive || t.go.activeInHierarchy)
				foreach (Component c in t.go.comps) if (c is T) l.Add((T)(object)c);
		return l.ToArray();
	}
	public T GetComponentInParent<T>()
	{
		T[] all = GetComponentsInParent<T>(false);
		return all.Length > 0 ? all[0] : default(T);
	}

	/// <summary>Calls the method of that name on every component (any visibility); not on inactive objects.
	/// A method returning IEnumerator runs as a coroutine, as in Unity.</summary>
	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
	{
		if (!activeInHierarchy) return;
		foreach (Component c in comps.ToArray())
		{
			MethodInfo m = value != null
				? Engine.FindMethod(c.GetType(), methodName, 1) ?? Engine.FindMethod(c.GetType(), methodName, 0)
				: Engine.FindMethod(c.GetType(), methodName, 0) ?? Engine.FindMethod(c.GetType(), methodName, 1);
			if (m == null) continue;
			object r = Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
		}
	}
	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

	/// <summary>An active object by name, or by path "a/b/c" from an object named a ("/a/b/c": a is a root).</summary>
	public static GameObject Find(string name)
	{
		if (name.IndexOf('/') >= 0)
		{
			// A leading '/' names a root object; otherwise the first name may be at any depth.
			bool root = name[0] == '/';
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || (root && g.tr.parentT != null) || g.name != parts[0] || !g.activeInHierarchy) continue;
				Transform t = parts.Length > 1 ? g.tr.Find(parts[1]) : g.tr;
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		foreach (GameObject g in Engine.objects)
			if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
		return null;
	}
}
}
