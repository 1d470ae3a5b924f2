using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.CoreFoundation
{
	/// <summary>
	/// Wraps a native Core Foundation object; _Serializer sends it as type "CFType" with its Uuid.
	/// </summary>
	public class CFType : _IosBaseClass
	{
		/// <summary>
		/// Wraps the existing native object with the given uuid (used by _ObjectCache._Create).
		/// </summary>
		public CFType(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("CFType", uuid);
		}
	}
}
