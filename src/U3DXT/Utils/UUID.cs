using System;

namespace U3DXT.Utils {
	public static class UUID {
		/// <summary>
		/// A new unique id string on every call.
		/// </summary>
		public static string Generate() {
			return Guid.NewGuid().ToString();
		}
	}
}
