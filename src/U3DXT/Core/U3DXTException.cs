/*
 * Exception the library throws when creating native objects fails or native code reports an error.
 */
using System;
using System.Runtime.Serialization;



namespace U3DXT.Core {
	public class U3DXTException : Exception, ISerializable {
		public U3DXTException(string message) : base(message) {}
	}
}
