// Stand-in for Unity's engine (UnityEngine): Material and Shader: named properties kept as state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
public class Material : Object
{
	Dictionary<string, object> props = new Dictionary<string, object>();

	public Shader shader { get; set; }

	public Material(Shader shader) { this.shader = shader; }
	public Material(Material source)
	{
		shader = source.shader;
		props = new Dictionary<string, object>(source.props);
		name = source.name;
	}

	public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

	object Get(string key) { object v; return props.TryGetValue(key, out v) ? v : null; }

	public void SetColor(string name, Color c) { props[name] = c; }
	public Color GetColor(string name) { object v = Get(name); return v is Color ? (Color)v : Color.white; }
	public void SetTexture(string name, Texture t) { props[name] = t; }
	public Texture GetTexture(string name) { return Get(name) as Texture; }
	// Property ids are kept apart from names (no id table here).
	public void SetTexture(int nameID, Texture t) { props["#" + nameID] = t; }
	public Texture GetTexture(int nameID) { return Get("#" + nameID) as Texture; }
}

public class Shader : Object
{
	/// <summary>
	/// Gives a new shader with any name and never null, unlike Unity, which returns null when no
	/// shader has that name.
	/// </summary>
	public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
}
}
