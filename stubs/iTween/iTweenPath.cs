// Stand-in for iTween's iTweenPath: a named list of path nodes on an object. GetPath finds an
// enabled path by its current name (case-insensitive) and returns a copy of its nodes. The game's
// paths are three-node arcs (start, apex, end), so a new path has three nodes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.zero };

	static readonly List<iTweenPath> live = new List<iTweenPath>();

	protected void OnEnable() { if (!live.Contains(this)) live.Add(this); }

	protected void OnDisable() { live.Remove(this); }

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in live)
			if (p != null && string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
				return p.nodes.ToArray();
		return null;
	}
}
