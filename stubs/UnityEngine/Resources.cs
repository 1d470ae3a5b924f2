// Stand-in for Unity's engine (UnityEngine): Resources. There are no asset files: Load gives a blank
// template (a GameObject kept out of the world; Instantiate makes live copies). Where the file name, or
// the folder that the file name starts with, is the name of a game MonoBehaviour class, the template
// carries that component ("3DModelPrefab/Zombies/BoyZombie/BoyZombie1" -> BoyZombie, "Mine/Mine" -> Mine).
// Engine.RegisterPrefab lets the host add what a template holds. Other asset types come blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
public static class Resources
{
	internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
	static Dictionary<string, Type> scripts;
	static int scannedAssemblies;

	public static Object Load(string path) { return Load(path, typeof(GameObject)); }
	public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	public static Object Load(string path, Type systemTypeInstance)
	{
		Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
		string key = type.FullName + ":" + path;
		Object o;
		if (cache.TryGetValue(key, out o) && o != null) return o;
		string[] parts = path.Split('/');
		string file = parts[parts.Length - 1], folder = parts.Length > 1 ? parts[parts.Length - 2] : null;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject g = new GameObject(file);
			g.asset = true;
			Type script = Script(file) ?? (folder != null && file.StartsWith(folder) ? Script(folder) : null);
			if (script != null) g.AddComponent(script);
			if (type != typeof(GameObject) && g.GetComponent(type) == null && !type.IsAbstract) g.AddComponent(type);
			Action<GameObject> fill;
			if (Engine.prefabs.TryGetValue(path, out fill)) fill(g);
			Engine.Fill(new List<Component>(g.GetComponentsInChildren<Component>(true)), false);
			o = type == typeof(GameObject) ? g : (Object)g.GetComponent(type);
		}
		else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
		{
			o = (Object)Activator.CreateInstance(type);
			o.name = file;
		}
		else return null;
		return cache[key] = o;
	}

	static Type Script(string name)
	{
		Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
		if (scripts == null || scannedAssemblies != all.Length)
		{
			scripts = new Dictionary<string, Type>();
			scannedAssemblies = all.Length;
			foreach (Assembly a in all)
			{
				if (a == typeof(Object).Assembly || a.IsDynamic) continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition) scripts[t.Name] = t;
			}
		}
		Type r;
		return scripts.TryGetValue(name, out r) ? r : null;
	}
}
}
