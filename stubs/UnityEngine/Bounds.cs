// Stand-in for Unity's engine (UnityEngine): Bounds, an axis-aligned box.
using System;

namespace UnityEngine
{
public struct Bounds
{
	public Vector3 center, extents;

	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

	/// <summary>
	/// size, min and max are read-only here, while Unity's Bounds lets them be set.
	/// </summary>
	public Vector3 size { get { return extents * 2f; } }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }

	public bool Contains(Vector3 p)
	{
		Vector3 a = min, b = max;
		return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
	}

	public Vector3 ClosestPoint(Vector3 p) { return Vector3.Max(min, Vector3.Min(max, p)); }

	// Slab test; a ray starting inside gives distance 0.
	public bool IntersectRay(Ray ray, out float distance)
	{
		float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
		Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
		distance = 0f;
		for (int i = 0; i < 3; i++)
		{
			if (Math.Abs(d[i]) < 1E-12f)
			{
				if (o[i] < a[i] || o[i] > b[i]) return false;
				continue;
			}
			float t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
			tmin = Math.Max(tmin, Math.Min(t1, t2));
			tmax = Math.Min(tmax, Math.Max(t1, t2));
		}
		if (tmax < tmin || tmax < 0f) return false;
		distance = Math.Max(tmin, 0f);
		return true;
	}
}
}
