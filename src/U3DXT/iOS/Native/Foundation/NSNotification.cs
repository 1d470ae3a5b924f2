using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Foundation
{
	public class NSNotification : NSObject
	{
		static NSNotification()
		{
			if(_CoreInit._initialized)
			{
			}
		}

		/// <summary>
		/// Wraps the existing native object with the given uuid (used by _ObjectCache._Create).
		/// </summary>
		public NSNotification(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("NSNotification", uuid);
		}
	}
}
