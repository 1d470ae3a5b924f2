// Stand-in for Unity's engine (UnityEngine): Collider, BoxCollider, SphereCollider: plain geometry
// (axis-aligned, rotation ignored) that Physics tests rays and spheres against.
using System;

namespace UnityEngine
{
public class Collider : Component
{
	public bool enabled { get; set; } = true;
	public bool isTrigger { get; set; }

	public Collider() { LiveList<Collider>.Add(this); }
	internal override void Cloned() { LiveList<Collider>.Add(this); }

	/// <summary>
	/// These bounds ignore enabled and whether the object is active; Unity gives an empty box for a
	/// disabled collider or an inactive object.
	/// </summary>
	public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

	// distance along the ray to the surface; false when missed or the ray starts inside
	internal virtual bool HitRay(Ray ray, out float distance)
	{
		Bounds b = bounds;
		return b.IntersectRay(ray, out distance) && !b.Contains(ray.origin);
	}

	internal virtual bool OverlapsSphere(Vector3 c, float r) { return (bounds.ClosestPoint(c) - c).sqrMagnitude <= r * r; }

	internal Vector3 Scaled(Vector3 v) { return Vector3.Scale(v, transform.lossyScale); }
}

public class BoxCollider : Collider
{
	public Vector3 center { get; set; }
	public Vector3 size { get; set; } = Vector3.one;

	public override Bounds bounds
	{
		get
		{
			Vector3 s = Scaled(size);
			return new Bounds(transform.position + Scaled(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}
}

public class SphereCollider : Collider
{
	public Vector3 center { get; set; }
	public float radius { get; set; } = 0.5f;

	Vector3 worldCenter { get { return transform.position + Scaled(center); } }
	float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

	public override Bounds bounds { get { float r = worldRadius; return new Bounds(worldCenter, Vector3.one * (2f * r)); } }

	internal override bool HitRay(Ray ray, out float distance)
	{
		Vector3 oc = ray.origin - worldCenter;
		float r = worldRadius, bb = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = bb * bb - c;
		distance = -bb - (float)Math.Sqrt(Math.Max(disc, 0f));
		return c > 0f && disc >= 0f && distance >= 0f;
	}

	internal override bool OverlapsSphere(Vector3 c, float r) { float s = worldRadius + r; return (worldCenter - c).sqrMagnitude <= s * s; }
}
}
