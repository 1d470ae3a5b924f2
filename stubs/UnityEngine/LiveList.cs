// Stand-in for Unity's engine (UnityEngine): the engine's own list of the components of one kind
// (colliders, cameras) that Physics and Camera.main look through.
using System.Collections.Generic;

namespace UnityEngine
{
internal static class LiveList<T> where T : Component
{
	static readonly List<T> all = new List<T>();

	internal static void Add(T c) { all.Add(c); }

	// live (not destroyed) ones on active objects, in the order they were made
	internal static List<T> Active()
	{
		all.RemoveAll(c => c == null);
		return all.FindAll(c => c.gameObject != null && c.gameObject.activeInHierarchy);
	}
}
}
