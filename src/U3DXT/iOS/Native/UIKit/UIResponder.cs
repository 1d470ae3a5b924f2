using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.UIKit
{
	/// <summary>
	/// UIResponder is an abstract interface for objects that respond to events.
	/// </summary>
	public class UIResponder : NSObject
	{

		static UIResponder()
		{
			// Empty body; reading the flag touches _CoreInit so its static setup runs before this
			// type is used.
			if(_CoreInit._initialized)
			{
			}
		}
		
		/// <summary>
		/// Used to create a new instance of this class.  Normally should not be used directly.  Use _Wrap instead.
		/// </summary>
		public UIResponder(_IosBaseClass._NewHelper helper) : base(helper)
		{
		}

		public UIResponder(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("UIResponder", uuid);
		}
		
	}
}
