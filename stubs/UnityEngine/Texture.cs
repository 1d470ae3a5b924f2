// Stand-in for Unity's engine (UnityEngine): Texture, Texture2D (a real pixel array, bottom row
// first; Apply uploads nothing), RenderTexture.
using System;

namespace UnityEngine
{
public class Texture : Object
{
	public int width { get; protected set; }
	public int height { get; protected set; }
}

public class Texture2D : Texture
{
	Color[] pixels;

	public Texture2D(int width, int height) { Resize(width, height); }

	void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

	// Out-of-range coordinates wrap, as Unity's default Repeat wrap mode does.
	int Index(int x, int y)
	{
		x %= width; if (x < 0) x += width;
		y %= height; if (y < 0) y += height;
		return y * width + x;
	}

	public void SetPixel(int x, int y, Color c) { pixels[Index(x, y)] = c; }
	public Color[] GetPixels() { return (Color[])pixels.Clone(); }
	public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
	public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
	{
		for (int j = 0; j < blockHeight; j++)
			for (int i = 0; i < blockWidth; i++)
				pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
	}
	public Color32[] GetPixels32()
	{
		Color32[] r = new Color32[pixels.Length];
		for (int i = 0; i < r.Length; i++) r[i] = pixels[i];
		return r;
	}
	public void SetPixels32(Color32[] colors)
	{
		for (int i = 0; i < pixels.Length; i++) pixels[i] = colors[i];
	}
	public void Apply() { }

	// Decodes nothing: a PNG gives its header's size, anything else 2x2; pixels stay clear.
	public bool LoadImage(byte[] data)
	{
		if (data == null || data.Length == 0) return false;
		bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
		if (png) Resize(BigEndian(data, 16), BigEndian(data, 20));
		else Resize(2, 2);
		return true;
	}

	static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
}

public class RenderTexture : Texture { }
}
