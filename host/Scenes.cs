// What each scene holds: the root objects with the game's components and the objects the code
// looks up by name, as the Unity scenes would. No scene file is written; only what the jobs need.
// One file per scene (Scenes.<scene>.cs); the small helpers to make objects are here.
using System;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		if (Environment.GetEnvironmentVariable("PLAYFAB_TITLE_DATA") == null)
			Environment.SetEnvironmentVariable("PLAYFAB_TITLE_DATA", Path.Combine(AppContext.BaseDirectory, "titledata.json"));
		// The game's servers and its ping address point at this machine (stubs/CouponServer answers there).
		if (Environment.GetEnvironmentVariable("ZOMBIE_SERVER_HOST") == null)
			Environment.SetEnvironmentVariable("ZOMBIE_SERVER_HOST", "127.0.0.1:18080");
		if (Environment.GetEnvironmentVariable("ZOMBIE_PING_HOST") == null)
			Environment.SetEnvironmentVariable("ZOMBIE_PING_HOST", "127.0.0.1");
		RegisterIntro();
		RegisterBattle();
		RegisterBonus();
		RegisterTestFacebook();
	}

	static partial void RegisterIntro();
	static partial void RegisterBattle();
	static partial void RegisterBonus();
	static partial void RegisterTestFacebook();

	/// <summary>A new object under parent (or at the root) carrying the components.</summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>A new object under parent carrying T; returns the component.</summary>
	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}
}
