/*
 * Managed wrappers for native Foundation objects, each bound to its native instance by a string
 * uuid. Wrappers are built either around an existing uuid, as _ObjectCache._Create does, or by
 * asking native code for a new instance and adopting the uuid it returns.
 */
using System.Runtime.InteropServices;


using U3DXT.iOS.Native.Internals;

using U3DXT.Core;


namespace U3DXT.iOS.Native.Foundation {
	public class NSObject : _IosBaseClass {
		public NSObject(_IosBaseClass._NewHelper helper) : base(_IosBaseClass._newHelper) {}
		/// <summary>
		/// Adopts the given uuid and registers this wrapper in the object cache under the class
		/// name NSObject.
		/// </summary>
		public NSObject(_IosBaseClass._NewHelper helper, string uuid) : this(helper) { _Init("NSObject", uuid); }
	}
	
	public class NSURL : NSObject {
		/// <summary>
		/// Reading _CoreInit._initialized runs that class's static constructor, so CoreXT._Init has
		/// run before this type is first used.
		/// </summary>
		static NSURL() { if (U3DXT.iOS.Native.Internals._CoreInit._initialized) {}; }
		public NSURL(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSURL", uuid); }
		[DllImport ("__Internal")] protected static extern string UP_NSURL_alloc_initWithString_(string className, string URLString);

		/// <summary>
		/// The base constructor has already thrown off device, so the native call only runs on
		/// device.
		/// </summary>
		public NSURL(string URLString) : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSURL_alloc_initWithString_("NSURL", URLString);
			// On a null or empty uuid the wrapper is never registered and Uuid stays null; its
			// finalizer then passes null to _ObjectCache._Remove, which ignores it.
			if (uuid != null && uuid.Length > 0) {
				_Init("NSURL", uuid);
			} 
			else {
				_uuid = null;
			}
		}
	}
	
	public class NSURLRequest : NSObject {
		static NSURLRequest() { if (U3DXT.iOS.Native.Internals._CoreInit._initialized) {}; }
		public NSURLRequest(_IosBaseClass._NewHelper helper, string uuid) : base(helper) { _Init("NSURLRequest", uuid); }
		[DllImport ("__Internal")] protected static extern string UP_NSURLRequest_alloc_initWithURL_(string className, string URL);
		
		public NSURLRequest(NSURL URL) : base(_IosBaseClass._newHelper) {
			// A null URL is passed to native code as an empty uuid string.
			string uuid = UP_NSURLRequest_alloc_initWithURL_("NSURLRequest", URL != null ? URL.Uuid : "");
			if (uuid != null && uuid.Length > 0) {
				_Init("NSURLRequest", uuid);
			} 
			else {
				_uuid = null;
			}
		}
	}
}
