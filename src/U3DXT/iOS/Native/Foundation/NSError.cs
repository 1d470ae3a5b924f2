using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Foundation
{
	public class NSError : NSObject
	{
		static NSError()
		{
			if(_CoreInit._initialized)
			{
			}
		}

		/// <summary>
		/// Wraps the existing native object with the given uuid (used by _ObjectCache._Create).
		/// </summary>
		public NSError(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("NSError", uuid);
		}
	}
}
