// Stand-in for Unity's engine (UnityEngine): the player loop itself. Not a Unity class: the host and
// the tests drive the stand-in through it (register scenes, run frames, pause, quit, reset).
// It keeps the live objects, sends the messages by reflection (cached per type), runs coroutines,
// Invoke, the end-of-frame Destroy queue and scene loads, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public static class Engine
{
	/// <summary>Real time of one frame.</summary>
	public const float FrameTime = 1f / 30f;

	/// <summary>Exceptions thrown by the game's messages, coroutines, invokes and scene builds; Unity would log them and go on.</summary>
	public static readonly List<Exception> Errors = new List<Exception>();
	/// <summary>Addresses given to Application.OpenURL.</summary>
	public static readonly List<string> OpenedURLs = new List<string>();
	public static bool HasQuit { get; private set; }
	public static SystemLanguage SystemLanguage = SystemLanguage.English;

	internal static readonly List<GameObject> objects = new List<GameObject>();
	static readonly List<Component> live = new List<Component>();
	static readonly List<Coroutine> coroutines = new List<Coroutine>();
	static readonly List<Inv> invokes = new List<Inv>();
	static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
	static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
	static readonly List<Component> built = new List<Component>();
	static bool building, inFrame;
	static readonly HashSet<string> printed = new HashSet<string>();
	static readonly Assembly engineAsm = typeof(Object).Assembly;

	sealed class Inv { public MonoBehaviour owner; public string name; public float due, rate; public bool off; }

	// ---------------- host API ----------------

	/// <summary>build() makes the scene's root objects (new GameObject, AddComponent, children); Awake waits until the scene is wired.</summary>
	public static void RegisterScene(string name, Action build) { scenes[name] = build; }
	public static void ClearScenes() { scenes.Clear(); prefabs.Clear(); }
	/// <summary>fill(template) adds children/components to the Resources.Load template of that path (parent new objects to it before AddComponent).</summary>
	public static void RegisterPrefab(string path, Action<GameObject> fill) { prefabs[path] = fill; }

	public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
	/// <summary>A player's input (click, touch) handled inside the frame, as Unity does: the scene loads it asks for wait for the frame's end (the next Step).</summary>
	public static void Deliver(Action input) { inFrame = true; try { input(); } finally { inFrame = false; } }

	/// <summary>One frame: time advances; Start; Update; Invokes; coroutines; LateUpdate; then Destroy queue and scene loads.</summary>
	public static void Step()
	{
		inFrame = true;
		Time.Advance(FrameTime);
		for (int i = 0; i < live.Count; i++)
		{
			Component c = live[i];
			if (!c.started && c.awoken && !c.destroyed && c.IsOn && c.go.activeInHierarchy) { c.started = true; Call(c, c.msgs.Start); }
		}
		Triggers();
		Each(m => m.Update);
		for (int i = 0, n = invokes.Count; i < n; i++)
		{
			Inv v = invokes[i];
			if (v.off || v.owner.destroyed) { v.off = true; continue; }
			if (Time.time < v.due) continue;
			if (v.rate < 0f) v.off = true; else v.due += Math.Max(v.rate, 0.0001f);
			Call(v.owner, FindMethod(v.owner.GetType(), v.name, 0));
		}
		invokes.RemoveAll(v => v.off);
		for (int i = 0, n = coroutines.Count; i < n; i++)
		{
			Coroutine co = coroutines[i];
			if (co.done) continue;
			if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
			if (co.Ready) co.Resume();
		}
		coroutines.RemoveAll(co => co.done);
		Each(m => m.LateUpdate);
		Input.EndFrame();
		for (int i = 0; i < destroyQueue.Count; i++)
			if (destroyQueue[i].Value <= Time.time) { DestroyNow(destroyQueue[i].Key); destroyQueue.RemoveAt(i--); }
		inFrame = false;
		DoLoads();
		Compact();
	}

	/// <summary>Destroys everything at once (no messages), clears DontDestroyOnLoad, coroutines, time, prefs cache; scenes stay.</summary>
	public static void Reset()
	{
		foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
		version++;
		touching.Clear();
		objects.Clear(); live.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); loads.Clear(); built.Clear();
		building = inFrame = false;
		Resources.cache.Clear();
		PlayerPrefs.store = null;
		Errors.Clear(); OpenedURLs.Clear(); HasQuit = false;
		Application.loadedLevelName = "";
		Time.Restart();
		Random.InitState(12345);
	}

	public static void Pause(bool paused)
	{
		foreach (Component c in live.ToArray())
			if (c.msgs.OnApplicationPause != null && !c.destroyed && c.go.activeInHierarchy) Call(c, c.msgs.OnApplicationPause, new object[] { paused });
	}

	public static void Quit()
	{
		HasQuit = true;
		foreach (Component c in live.ToArray())
			if (c.msgs.OnApplicationQuit != null && !c.destroyed && c.go.activeInHierarchy) Call(c, c.msgs.OnApplicationQuit);
	}

	// ---------------- messages ----------------

	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy, OnApplicationPause, OnApplicationQuit;
		public bool any;
	}
	static readonly Dictionary<Type, Messages> msgCache = new Dictionary<Type, Messages>();
	static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

	internal static Messages MessagesOf(Type t)
	{
		Messages m;
		if (msgCache.TryGetValue(t, out m)) return m;
		m = new Messages
		{
			Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), OnDisable = FindMethod(t, "OnDisable", 0),
			Start = FindMethod(t, "Start", 0), Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
			OnDestroy = FindMethod(t, "OnDestroy", 0), OnApplicationPause = FindMethod(t, "OnApplicationPause", 1),
			OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0)
		};
		m.any = m.Awake != null || m.OnEnable != null || m.OnDisable != null || m.Start != null || m.Update != null || m.LateUpdate != null
			|| m.OnDestroy != null || m.OnApplicationPause != null || m.OnApplicationQuit != null;
		return msgCache[t] = m;
	}

	/// <summary>The instance method of that name and parameter count, any visibility, most derived first.</summary>
	internal static MethodInfo FindMethod(Type type, string name, int argc)
	{
		var key = (type, name, argc);
		MethodInfo found;
		if (methodCache.TryGetValue(key, out found)) return found;
		for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { found = m; break; }
		return methodCache[key] = found;
	}

	internal static object Call(Component c, MethodInfo m, object[] args = null)
	{
		if (m == null) return null;
		try { return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
		catch (Exception e) { Error(e); return null; }
	}

	internal static void Error(Exception e)
	{
		Errors.Add(e);
		string first = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0];
		if (printed.Add(e.GetType().Name + e.Message + first)) Console.Error.WriteLine("[engine] " + e);
	}

	static void Each(Func<Messages, MethodInfo> pick)
	{
		for (int i = 0, n = live.Count; i < n; i++)
		{
			Component c = live[i];
			MethodInfo m = pick(c.msgs);
			if (m != null && c.started && !c.destroyed && c.IsOn && c.go.activeInHierarchy) Call(c, m);
		}
	}

	/// <summary>Awake (first time), then OnEnable when enabled.</summary>
	internal static void Activate(Component c)
	{
		if (!c.awoken)
		{
			c.awoken = true;
			Call(c, c.msgs.Awake);
			if (c.destroyed || !c.go.activeInHierarchy) return;
		}
		if (c.IsOn && !c.enabledCalled) { c.enabledCalled = true; Call(c, c.msgs.OnEnable); }
	}

	/// <summary>OnDisable; a deactivated object also loses its coroutines.</summary>
	internal static void Deactivate(Component c, bool objectOff)
	{
		if (c.enabledCalled) { c.enabledCalled = false; Call(c, c.msgs.OnDisable); }
		if (objectOff && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, co => true);
	}

	internal static void Added(Component c)
	{
		version++;
		c.msgs = MessagesOf(c.GetType());
		if (c.msgs.any) live.Add(c);
		if (building) built.Add(c);
		else if (c.go.activeInHierarchy) Activate(c);
	}

	/// <summary>g's activeInHierarchy changed: messages for the subtree, skipping children switched off themselves.</summary>
	internal static void HierarchyActive(GameObject g, bool on)
	{
		version++;
		foreach (Component c in g.comps.ToArray())
		{
			if (c.destroyed) continue;
			if (!on) Deactivate(c, true);
			else if (!g.activeInHierarchy) return;
			else if (c.awoken || !building) Activate(c);
		}
		foreach (Transform ch in g.transform.children.ToArray())
			if (ch.go.self && !ch.go.destroyed) HierarchyActive(ch.go, on);
	}

	// ---------------- triggers ----------------

	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	/// <summary>Physics' part of the frame: OnTriggerEnter(other) to both objects when an enabled collider starts to overlap an enabled trigger.</summary>
	static void Triggers()
	{
		List<Collider> on = LiveList<Collider>.Active().FindAll(c => c.enabled);
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < on.Count; i++)
			for (int j = 0; j < on.Count; j++)
			{
				Collider t = on[i], o = on[j];
				if (!t.isTrigger || i == j || (o.isTrigger && j < i)) continue;
				Bounds a = t.bounds, b = o.bounds;
				if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
				now.Add((t, o));
				if (touching.Contains((t, o))) continue;
				SendTrigger(t, o);
				SendTrigger(o, t);
			}
		touching = now;
	}

	static void SendTrigger(Collider to, Collider other)
	{
		if (to.destroyed || !to.gameObject.activeInHierarchy) return;
		foreach (Component c in to.go.comps.ToArray())
			if (c is MonoBehaviour && !c.destroyed) Call(c, FindMethod(c.GetType(), "OnTriggerEnter", 1), new object[] { other });
	}

	// ---------------- coroutines and invoke ----------------

	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
	{
		if (!owner.go.activeInHierarchy)
		{
			Error(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
			return null;
		}
		Coroutine co = new Coroutine { owner = owner, method = method, root = routine };
		co.stack.Push(routine);
		coroutines.Add(co);
		co.Resume();
		return co;
	}

	internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
	{
		foreach (Coroutine co in coroutines) if (co.owner == (object)owner && which(co)) co.done = true;
	}

	internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
	{
		invokes.Add(new Inv { owner = owner, name = name, due = Time.time + time, rate = rate });
	}

	internal static void CancelInvoke(MonoBehaviour owner, string name)
	{
		foreach (Inv v in invokes) if (v.owner == (object)owner && (name == null || v.name == name)) v.off = true;
	}

	// ---------------- destroy ----------------

	internal static void QueueDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

	static void DestroyNow(Object obj)
	{
		if (obj.destroyed) return;
		version++;
		GameObject g = obj as GameObject;
		if (g == null)
		{
			Component c = obj as Component;
			if (c == null) { obj.destroyed = true; return; } // an asset (a texture): it only goes dead
			if (c is Transform) return;
			Deactivate(c, true);
			if (c.awoken) Call(c, c.msgs.OnDestroy);
			c.destroyed = true;
			c.go.comps.Remove(c);
			return;
		}
		List<GameObject> tree = new List<GameObject>();
		Subtree(g, tree);
		foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) Deactivate(c, true);
		foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c.awoken) Call(c, c.msgs.OnDestroy);
		foreach (GameObject x in tree) { x.destroyed = true; foreach (Component c in x.comps) c.destroyed = true; }
		if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
	}

	static void Subtree(GameObject g, List<GameObject> into)
	{
		into.Add(g);
		foreach (Transform ch in g.transform.children) Subtree(ch.go, into);
	}

	static void Compact()
	{
		objects.RemoveAll(g => g.destroyed);
		live.RemoveAll(c => c.destroyed);
	}

	// ---------------- find ----------------

	/// <summary>Bumped whenever the set of live active components may change; FindObjectOfType caches by it.</summary>
	internal static int version;
	static readonly Dictionary<Type, KeyValuePair<int, Object>> findCache = new Dictionary<Type, KeyValuePair<int, Object>>();

	internal static Object FindOfType(Type type, bool includeInactive)
	{
		KeyValuePair<int, Object> hit;
		if (!includeInactive && findCache.TryGetValue(type, out hit) && hit.Key == version) return hit.Value;
		Object r = Search(type, includeInactive);
		if (!includeInactive) findCache[type] = new KeyValuePair<int, Object>(version, r);
		return r;
	}

	static Object Search(Type type, bool includeInactive)
	{
		foreach (GameObject g in objects)
		{
			if (g.destroyed || !(includeInactive ? !g.transform.root.gameObject.asset : g.activeInHierarchy)) continue;
			if (type == typeof(GameObject)) return g;
			foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) return c;
		}
		return null;
	}

	internal static List<Object> FindAllOfType(Type type)
	{
		List<Object> r = new List<Object>();
		foreach (GameObject g in objects)
			if (!g.destroyed && g.activeInHierarchy)
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
		return r;
	}

	// ---------------- scenes ----------------

	internal static void LoadLevel(string name, bool additive)
	{
		loads.Add(new KeyValuePair<string, bool>(name, additive));
		if (!inFrame) DoLoads();
	}

	/// <summary>Loads asked in the same frame are built together, then wired, then woken (Awake for all, then OnEnable).</summary>
	static void DoLoads()
	{
		while (loads.Count > 0)
		{
			var batch = loads.ToArray();
			loads.Clear();
			building = true;
			built.Clear();
			foreach (var l in batch)
			{
				if (!l.Value)
				{
					foreach (GameObject g in objects.ToArray())
						if (!g.destroyed && g.transform.parentT == null && !g.keep && !g.asset) DestroyNow(g);
					Application.loadedLevelName = l.Key;
				}
				Action build;
				if (!scenes.TryGetValue(l.Key, out build)) { Error(new ArgumentException("Scene '" + l.Key + "' is not registered")); continue; }
				try { build(); } catch (Exception e) { Error(e); }
			}
			Fill(built, true);
			building = false;
			Component[] woken = built.ToArray();
			built.Clear();
			foreach (Component c in woken)
				if (!c.destroyed && !c.awoken && c.go.activeInHierarchy) { c.awoken = true; Call(c, c.msgs.Awake); }
			foreach (Component c in woken)
				if (!c.destroyed && c.awoken && c.IsOn && !c.enabledCalled && c.go.activeInHierarchy) { c.enabledCalled = true; Call(c, c.msgs.OnEnable); }
			Compact();
		}
	}

	static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();

	/// <summary>The fields Unity would serialize, declared by the game's own classes (not the stand-ins').</summary>
	static FieldInfo[] SerializedFields(Type type)
	{
		FieldInfo[] r;
		if (serializedCache.TryGetValue(type, out r)) return r;
		List<FieldInfo> l = new List<FieldInfo>();
		for (Type t = type; t != null && t.Assembly != engineAsm; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) l.Add(f);
		return serializedCache[type] = l.ToArray();
	}

	/// <summary>
	/// Wires what a scene (or prefab) file would have: null strings become "", null arrays and lists
	/// empty ones, [Serializable] plain classes new instances. A null GameObject field gets a blank child
	/// named after the field. A component field of a game class gets the live instance of that class in a
	/// scene (none in a prefab: it cannot point into a scene); of an engine/NGUI class, the object's own
	/// component of that type or else a blank child carrying it. The list grows with the blanks' components.
	/// </summary>
	internal static void Fill(List<Component> list, bool scene)
	{
		Dictionary<Type, Component> found = new Dictionary<Type, Component>();
		for (int i = 0; i < list.Count; i++)
		{
			Component c = list[i];
			if (c.destroyed || c.GetType().Assembly == engineAsm) continue;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (ft == typeof(string)) { if (v == null) f.SetValue(c, ""); continue; }
				if (v != null) continue;
				if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(GameObject)) f.SetValue(c, Blank(c, f.Name));
				else if (!typeof(Object).IsAssignableFrom(ft))
				{
					if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && ft.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))
				{
					Component w;
					if (ft.Assembly != engineAsm)
					{
						if (!scene) continue;
						if (!found.TryGetValue(ft, out w) || w == null) found[ft] = w = (Component)FindOfType(ft, true);
						if (w == null) w = Blank(c, f.Name).AddComponent(ft);
					}
					else if (ft == typeof(Transform)) w = Blank(c, f.Name).transform;
					else w = c.go.GetComponent(ft) ?? Blank(c, f.Name).AddComponent(ft);
					f.SetValue(c, w);
				}
			}
		}
	}

	static GameObject Blank(Component owner, string name)
	{
		GameObject b = new GameObject(name);
		b.transform.SetParent(owner.transform, false);
		return b;
	}

	// ---------------- instantiate ----------------

	static readonly Dictionary<Type, FieldInfo[]> allFieldsCache = new Dictionary<Type, FieldInfo[]>();

	/// <summary>
	/// Copies the GameObject tree of original: each component is a member-wise copy, and its fields (and the
	/// elements of its arrays and lists, which are copied) that point into the copied tree are remapped.
	/// </summary>
	internal static Object Clone(Object original)
	{
		GameObject src = original as GameObject ?? ((Component)original).go;
		Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		List<Component> copies = new List<Component>();
		GameObject copy = CloneTree(src, null, map, copies);
		copy.name = src.name + "(Clone)";
		foreach (Component c in copies)
		{
			foreach (FieldInfo f in AllFields(c.GetType()))
			{
				object v = f.GetValue(c);
				if (v == null) continue;
				Object o = v as Object;
				Object m;
				if (o != null) { if (map.TryGetValue(o, out m)) f.SetValue(c, m); }
				else if (v is Array)
				{
					Array a = (Array)((Array)v).Clone();
					if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) != null && map.TryGetValue((Object)a.GetValue(i), out m)) a.SetValue(m, i);
					f.SetValue(c, a);
				}
				else if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					IList l = (IList)Activator.CreateInstance(v.GetType(), v);
					for (int i = 0; i < l.Count; i++) if (l[i] is Object && map.TryGetValue((Object)l[i], out m)) l[i] = m;
					f.SetValue(c, l);
				}
			}
		}
		foreach (Component c in copies) c.Cloned();
		version++;
		foreach (Component c in copies)
		{
			c.msgs = MessagesOf(c.GetType());
			if (c.msgs.any) live.Add(c);
			if (building) built.Add(c);
		}
		if (!building && copy.activeInHierarchy) HierarchyActive(copy, true);
		return map[original];
	}

	static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
	{
		GameObject g = new GameObject(src.name);
		g.self = src.self;
		g.tag = src.tag;
		g.layer = src.layer;
		map[src] = g;
		map[src.transform] = g.transform;
		g.transform.CopyLocal(src.transform);
		if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
		foreach (Component c in src.comps)
		{
			if (c is Transform) continue;
			Component k = (Component)c.ShallowCopy();
			k.go = g;
			k.awoken = k.started = k.enabledCalled = false;
			g.comps.Add(k);
			map[c] = k;
			copies.Add(k);
		}
		foreach (Transform ch in src.transform.children) CloneTree(ch.go, g.transform, map, copies);
		return g;
	}

	static FieldInfo[] AllFields(Type type)
	{
		FieldInfo[] r;
		if (allFieldsCache.TryGetValue(type, out r)) return r;
		List<FieldInfo> l = new List<FieldInfo>();
		for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) l.Add(f);
		return allFieldsCache[type] = l.ToArray();
	}
}
}
