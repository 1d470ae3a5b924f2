// What each scene holds: the root objects with the game's components and the objects the code
// looks up by name, as the Unity scenes would. No scene file is written; only what the jobs need.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
	}
}
