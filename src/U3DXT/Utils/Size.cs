
namespace U3DXT.Utils {
	/// <summary>
	/// A width and height, sent to native code as a CGSize.
	/// </summary>
	public struct Size {
		public float Width;
		public float Height;
		
		public Size(float width, float height) {
			Width = width;
			Height = height;
		}
	}
}
