// Stand-in for Unity's engine (UnityEngine): Physics, rays and sphere overlaps as plain geometry
// over the enabled colliders of live, active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
public static class Physics
{
	public const int DefaultRaycastLayers = -5;
	public const int AllLayers = -1;

	static IEnumerable<Collider> Live(int layerMask)
	{
		foreach (Collider c in LiveList<Collider>.Active())
			if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
				yield return c;
	}

	public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
	{
		List<RaycastHit> hits = new List<RaycastHit>();
		foreach (Collider c in Live(layerMask))
		{
			float d;
			if (!c.HitRay(ray, out d) || d > maxDistance) continue;
			Vector3 p = ray.GetPoint(d);
			Bounds b = c.bounds;
			Vector3 s = b.size, lo = b.min;
			// The normal points from the bounds' centre to the hit point, not along the surface
			// normal Unity gives; Unity also fills textureCoord only for mesh colliders.
			Vector3 n = p - b.center;
			hits.Add(new RaycastHit {
				collider = c, point = p, distance = d, normal = n.normalized,
				textureCoord = new Vector2(s.x > 0f ? (p.x - lo.x) / s.x : 0f, s.y > 0f ? (p.y - lo.y) / s.y : 0f)
			});
		}
		hits.Sort((a, b) => a.distance.CompareTo(b.distance));
		return hits.ToArray();
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
	{
		RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
		hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
		return hits.Length > 0;
	}

	public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
	{
		List<Collider> found = new List<Collider>();
		foreach (Collider c in Live(layerMask))
			if (c.OverlapsSphere(position, radius)) found.Add(c);
		return found.ToArray();
	}
}
}
