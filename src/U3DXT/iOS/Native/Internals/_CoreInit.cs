/*
 * Runs CoreXT._Init once, then marks the library as initialized.
 */
using U3DXT.Core;

namespace U3DXT.iOS.Native.Internals {
	internal class _CoreInit {
		internal static bool _initialized = false;
		
		static _CoreInit() {
			CoreXT._Init();
			_initialized = true;
		}
	}
}
