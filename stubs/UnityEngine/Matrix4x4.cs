// Stand-in for Unity's engine (UnityEngine): Matrix4x4, a column-major 4x4 float matrix.
namespace UnityEngine
{
public unsafe struct Matrix4x4
{
	fixed float m[16];

	public float this[int row, int column] { get { return m[row + column * 4]; } set { m[row + column * 4] = value; } }
}
}
