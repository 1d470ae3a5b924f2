// Stand-in for Unity's engine (UnityEngine): Camera. Projection is one simple invertible mapping:
// screen = screen centre + (world - camera position) * pixelsPerUnit on x and y, with
// pixelsPerUnit = Screen.height / (2 * orthographicSize); screen z = world z - camera z.
// Rays go from that world point along +z.
using System;

namespace UnityEngine
{
public class Camera : Behaviour
{
	public int cullingMask { get; set; } = -1;
	public float orthographicSize { get; set; } = 5f;

	public Camera() { LiveList<Camera>.Add(this); }
	internal override void Cloned() { LiveList<Camera>.Add(this); }

	// The first enabled camera tagged MainCamera, else the first enabled camera.
	public static Camera main
	{
		get
		{
			Camera first = null;
			foreach (Camera c in LiveList<Camera>.Active())
			{
				if (!c.enabled) continue;
				if (c.CompareTag("MainCamera")) return c;
				if (first == null) first = c;
			}
			return first;
		}
	}

	float ppu { get { return Screen.height / (2f * orthographicSize); } }

	public Vector3 WorldToScreenPoint(Vector3 w)
	{
		Vector3 p = transform.position;
		return new Vector3(Screen.width / 2f + (w.x - p.x) * ppu, Screen.height / 2f + (w.y - p.y) * ppu, w.z - p.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 s)
	{
		Vector3 p = transform.position;
		return new Vector3(p.x + (s.x - Screen.width / 2f) / ppu, p.y + (s.y - Screen.height / 2f) / ppu, p.z + s.z);
	}
	public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), Vector3.forward); }
}
}
