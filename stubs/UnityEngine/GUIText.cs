// Stand-in for Unity's engine (UnityEngine): GUIText and FontStyle. Nothing is drawn.
namespace UnityEngine
{
public enum FontStyle
{
	Normal,
	Bold,
	Italic,
	BoldAndItalic
}

public class GUIText : Behaviour
{
	public string text { get; set; }
	public int fontSize { get; set; }
	public FontStyle fontStyle { get; set; }
	public Vector2 pixelOffset { get; set; }
}
}
