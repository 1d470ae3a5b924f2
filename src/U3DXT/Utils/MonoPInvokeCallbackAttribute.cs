/*
 * An attribute that takes a type argument and keeps nothing.
 */
using System;

namespace U3DXT.Utils
{
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t) { }
	}
}
