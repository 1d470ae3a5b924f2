// Stand-in for Unity's engine (UnityEngine): Renderer and TrailRenderer. Nothing is drawn; they
// keep the state the game sets.
using System;

namespace UnityEngine
{
public class Renderer : Component
{
	Material shared;
	bool instanced;

	public bool enabled { get; set; } = true;

	// A copy made by Instantiate shares the material until it asks for its own.
	internal override void Cloned() { instanced = false; }

	public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

	// As Unity: the first read gives this renderer its own copy of the shared material.
	public Material material
	{
		get
		{
			if (!instanced)
			{
				shared = shared != null ? new Material(shared) : new Material((Shader)null);
				instanced = true;
			}
			return shared;
		}
		set { shared = value; instanced = true; }
	}
}

public class TrailRenderer : Renderer
{
	public float startWidth { get; set; } = 1f;
}
}
