// Stand-in for Unity's engine (UnityEngine): RaycastHit, what Physics.Raycast found.
namespace UnityEngine
{
public struct RaycastHit
{
	public Collider collider { get; internal set; }
	public Vector3 point { get; internal set; }
	public Vector3 normal { get; internal set; }
	public float distance { get; internal set; }
	// For a box: where the point lies across the box's x and y extent, 0..1 each.
	public Vector2 textureCoord { get; internal set; }
	public Transform transform { get { return collider != null ? collider.transform : null; } }
}
}
