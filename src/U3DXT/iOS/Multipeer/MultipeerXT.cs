using System.Runtime.InteropServices;

using U3DXT.Core;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Multipeer {
	/// <summary>
	/// Multipeer Connectivity in one call each. Device only: off device every call raises
	/// U3DXTException.
	/// </summary>
	public class MultipeerXT {
		static MultipeerXT() { if (_CoreInit._initialized) {}; }
		
		[DllImport("__Internal")] private static extern void UP_MultipeerXT_startAdvertiserAssistant(string displayName, string serviceType);
		[DllImport("__Internal")] private static extern void UP_MultipeerXT_showBrowser(string displayName, string serviceType);
		
		/// <summary>
		/// Advertises this device as displayName for serviceType; the system assistant answers
		/// invitations.
		/// </summary>
		public static void StartAdvertiserAssistant(string displayName, string serviceType) {
			_CheckDevice();
			UP_MultipeerXT_startAdvertiserAssistant(displayName, serviceType);
		}
		
		/// <summary>
		/// Shows the system browser of nearby peers that advertise serviceType.
		/// </summary>
		public static void ShowBrowser(string displayName, string serviceType) {
			_CheckDevice();
			UP_MultipeerXT_showBrowser(displayName, serviceType);
		}
		
		private static void _CheckDevice() {
			if (!CoreXT.IsDevice) {
				throw new U3DXTException("Multipeer is only supported on device.");
			}
		}
	}
}
