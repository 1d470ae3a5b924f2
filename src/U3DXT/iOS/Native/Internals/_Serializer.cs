/*
 * Converts C# values to and from a JSON envelope of the form {"type":...,"value":...} so they can
 * cross the native "__Internal" boundary. _Serialize picks an encoding from the runtime type and
 * recurses into lists and dictionaries. _Deserialize parses a string, or takes an already parsed
 * dictionary, and switches on the type tag. For any tag it does not know, it resolves a C# class
 * by name through the native class hierarchy, _GetType and _FindType, and caches the result in
 * _typeMap. Wrapped native objects travel only as their Uuid and are rebuilt through
 * _ObjectCache._Create.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using U3DXT.Core;
using U3DXT.Utils;
using U3DXT.iOS.Native.CoreGraphics;
using U3DXT.iOS.Native.CoreFoundation;
using U3DXT.iOS.Native.UIKit;
using U3DXT.iOS.Native.Foundation;

using UnityEngine;

namespace U3DXT.iOS.Native.Internals
{
	public class _Serializer
	{
		/// <summary>
		/// Maps a native class name to the C# type resolved for it. An entry is written only after
		/// a successful resolution, so a name that failed is looked up again on the next call. No
		/// locking is done around reads or writes.
		/// </summary>
		private static Dictionary<string, Type> _typeMap;

		/// <summary>
		/// Maps a two-letter class-name prefix to the namespace _GetType tries first. For example,
		/// "UIButton" has the prefix "UI", so the first candidate is
		/// "U3DXT.iOS.Native.UIKit.UIButton".
		/// </summary>
		private static Dictionary<string, string> _namespaceMap;
		
		/// <summary>
		/// Native call that returns a serialized envelope. _Deserialize expects it to decode to an
		/// object[] of class names and tries them in order.
		/// </summary>
		[DllImport("__Internal")]
		private static extern string UP_getClassHierarchy (string className);

		static _Serializer()
		{
			_typeMap = new Dictionary<string, Type>();

			_namespaceMap = new Dictionary<string, string>();
			_namespaceMap["NS"] = "U3DXT.iOS.Native.Foundation";
			_namespaceMap["UI"] = "U3DXT.iOS.Native.UIKit";
			_namespaceMap["AC"] = "U3DXT.iOS.Native.Accounts";
			_namespaceMap["AL"] = "U3DXT.iOS.Native.AssetsLibrary";
			_namespaceMap["CG"] = "U3DXT.iOS.Native.CoreGraphics";
			_namespaceMap["CF"] = "U3DXT.iOS.Native.CoreFoundation";
			_namespaceMap["CI"] = "U3DXT.iOS.Native.CoreImage";
			_namespaceMap["GK"] = "U3DXT.iOS.Native.GameKit";
			_namespaceMap["AD"] = "U3DXT.iOS.Native.iAd";
			_namespaceMap["MF"] = "U3DXT.iOS.Native.MessageUI";
			_namespaceMap["NK"] = "U3DXT.iOS.Native.NewsstandKit";
			_namespaceMap["PK"] = "U3DXT.iOS.Native.PassKit";
			_namespaceMap["SL"] = "U3DXT.iOS.Native.Social";
			_namespaceMap["SK"] = "U3DXT.iOS.Native.StoreKit";
			_namespaceMap["TW"] = "U3DXT.iOS.Native.Twitter";

			_namespaceMap["AB"] = "U3DXT.iOS.Native.AddressBookUI";
			_namespaceMap["AS"] = "U3DXT.iOS.Native.AdSupport";
			_namespaceMap["AV"] = "U3DXT.iOS.Native.AVFoundation";
			_namespaceMap["CB"] = "U3DXT.iOS.Native.CoreBluetooth";
			_namespaceMap["CL"] = "U3DXT.iOS.Native.CoreLocation";
			_namespaceMap["MI"] = "U3DXT.iOS.Native.CoreMIDI";
			_namespaceMap["CM"] = "U3DXT.iOS.Native.CoreMotion";
			_namespaceMap["CT"] = "U3DXT.iOS.Native.CoreTelephony";
			_namespaceMap["CV"] = "U3DXT.iOS.Native.CoreVideo";
			_namespaceMap["EK"] = "U3DXT.iOS.Native.EventKit";
			_namespaceMap["EA"] = "U3DXT.iOS.Native.ExternalAccessory";
			_namespaceMap["GC"] = "U3DXT.iOS.Native.GameController";
			_namespaceMap["GL"] = "U3DXT.iOS.Native.GLKit";
			_namespaceMap["MK"] = "U3DXT.iOS.Native.MapKit";
			_namespaceMap["MP"] = "U3DXT.iOS.Native.MediaPlayer";
			_namespaceMap["MC"] = "U3DXT.iOS.Native.MultipeerConnectivity";
			_namespaceMap["CA"] = "U3DXT.iOS.Native.QuartzCore";
			_namespaceMap["QL"] = "U3DXT.iOS.Native.QuickLook";
		}

		/// <summary>
		/// Checks run in a fixed order: null, native wrappers, string, value types, IList,
		/// IDictionary. Any object that matches none of them throws U3DXTException.
		/// </summary>
		public static string _Serialize(object obj)
		{
			string s;

			if(obj == null)
			{
				s = "{\"type\":\"null\",\"value\":\"\"}";
			}
			else if(obj is CFType)
			{
				CFType cf = obj as CFType;
				// Core Foundation objects carry only the generic "CFType" tag plus their Uuid.
				s = "{\"type\":\"CFType\",\"value\":\"" + cf.Uuid + "\"}";
			}
			else if(obj is _IosBaseClass)
			{
				_IosBaseClass o = obj as _IosBaseClass;
				// The tag is the wrapper's native class name, which _Deserialize later maps back
				// to a C# type through _GetType.
				s = "{\"type\":\"" + o._className + "\",\"value\":\"" + o.Uuid + "\"}";
			}
			// note: since string is a built-in type and is also an IList, we need to treat it as a special case
			else if(obj is string)
			{
				// Json.Serialize quotes and escapes the text, so the value is a JSON string
				// literal.
				s = "{\"type\":\"string\",\"value\":" + Json.Serialize(obj) + "}";
			}
			else if(obj.GetType().IsValueType)
			{
				if(obj is System.Enum)
				{
					object typedValue;
					var enumObj = obj as System.Enum;
					// An enum whose underlying type is Int32 is written through an int cast; every
					// other enum goes through a uint cast. The tag is the enum's C# type name, so
					// reading it back goes through type resolution and Enum.ToObject.
					if(enumObj.GetTypeCode() == TypeCode.Int32)
					{
						typedValue = (int)obj;
					}
					else
					{
						typedValue = (uint)obj;
					}
					s = "{\"type\":\"" + obj.GetType().Name + "\",\"value\":" + typedValue + "}";
				}
				else if(obj is bool)
				{
					// ToLower turns C#'s "True"/"False" into the JSON literals true and false.
					s = "{\"type\":\"bool\",\"value\":" + obj.ToString().ToLower() + "}";
				}
				else if(obj is int)
				{
					s = "{\"type\":\"int\",\"value\":" + obj.ToString() + "}";
				}
				else if(obj is uint)
				{
					s = "{\"type\":\"uint\",\"value\":" + obj.ToString() + "}";
				}
				else if(obj is long)
				{
					s = "{\"type\":\"long\",\"value\":" + obj.ToString() + "}";
				}
				else if(obj is ulong)
				{
					s = "{\"type\":\"ulong\",\"value\":" + obj.ToString() + "}";
				}
				else if(obj is float)
				{
					// The format keeps at least one decimal digit and at most twelve, and uses the
					// invariant culture so the separator is always a dot. For example, 1f becomes
					// "1.0" and 0.25 becomes "0.25".
					s = "{\"type\":\"float\",\"value\":" + string.Format(CultureInfo.InvariantCulture, "{0:0.0###########}", obj) + "}";
				}
				else if(obj is double)
				{
					s = "{\"type\":\"double\",\"value\":" + string.Format(CultureInfo.InvariantCulture, "{0:0.0###########}", obj) + "}";
				}
				else if(obj is decimal)
				{
					s = "{\"type\":\"decimal\",\"value\":" + string.Format(CultureInfo.InvariantCulture, "{0:0.0###########}", obj) + "}";
				}
				else if(obj is DateTime)
				{
					// UTC ticks are divided by ticks per second, giving seconds counted from
					// DateTime's zero tick rather than from the Unix epoch. For example, 15000000
					// ticks divided by 10000000 gives 1.5. _Deserialize multiplies the value back.
					s = "{\"type\":\"DateTime\",\"value\":" + (((DateTime)obj).ToUniversalTime().Ticks / (double)TimeSpan.TicksPerSecond).ToString(CultureInfo.InvariantCulture) + "}";
				}
				else if(obj is Vector2)
				{
					Vector2 v = (Vector2)obj;
					// A Vector2 is sent under the tag "Point" with fields x and y.
					s = "{\"type\":\"Point\",\"value\":{\"x\":" + v.x.ToString(CultureInfo.InvariantCulture) + ",\"y\":" + v.y.ToString(CultureInfo.InvariantCulture) + "}}";
				}
				else if(obj is U3DXT.Utils.Size)
				{
					U3DXT.Utils.Size v = (U3DXT.Utils.Size)obj;
					s = "{\"type\":\"Size\",\"value\":{\"width\":" + v.Width.ToString(CultureInfo.InvariantCulture) + ",\"height\":" + v.Height.ToString(CultureInfo.InvariantCulture) + "}}";
				}
				else if(obj is Rect)
				{
					Rect v = (Rect)obj;
					s = "{\"type\":\"Rectangle\",\"value\":{\"x\":" + v.x.ToString(CultureInfo.InvariantCulture) + ",\"y\":" + v.y.ToString(CultureInfo.InvariantCulture)
						+ ",\"width\":" + v.width.ToString(CultureInfo.InvariantCulture) + ",\"height\":" + v.height.ToString(CultureInfo.InvariantCulture) + "}}";
				}
				else if(obj is Matrix4x4)
				{
					Matrix4x4 v = (Matrix4x4)obj;
					// The six cells of the 2D affine transform are stored as a=[0,0], b=[0,1],
					// c=[1,0], d=[1,1], tx=[2,0], ty=[2,1]. _Deserialize writes them back to the
					// same cells and leaves every other cell at zero.
					s = "{\"type\":\"AffineTransform\",\"value\":{\"a\":" + v[0,0].ToString(CultureInfo.InvariantCulture) + ",\"b\":" + v[0,1].ToString(CultureInfo.InvariantCulture)
						+ ",\"c\":" + v[1,0].ToString(CultureInfo.InvariantCulture) + ",\"d\":" + v[1,1].ToString(CultureInfo.InvariantCulture) + ",\"tx\":" + v[2,0].ToString(CultureInfo.InvariantCulture) + ",\"ty\":" + v[2,1].ToString(CultureInfo.InvariantCulture) + "}}";
				}
				else
				{
					// attempt to serialize using _Serialize method provided by struct type definition
					var method = obj.GetType().GetMethod("_Serialize", new Type[0]);
					if(method == null)
					{
						throw new U3DXTException("error serializing incompatible types: " + obj);
					}
					// The returned text is inserted without escaping, so it must already be valid
					// JSON.
					string value = method.Invoke(obj, null) as string;

					// wrap the serialized value produced by the type's _Serialize method in type wrapper
					s = "{\"type\":\"" + obj.GetType().Name + "\",\"value\":" + value + "}";
				}
			}
			else if(obj is IList)
			{
				var list = obj as IList;
				string value = "[";
				// Each element is wrapped on its own. For example, {1,2} becomes
				// [{"type":"int","value":1},{"type":"int","value":2}], and an empty list becomes
				// []. Arrays implement IList, so they also take this path.
				for(int i = 0; i < list.Count; i++)
				{
					if(i > 0)
					{
						value += ",";
					}
					value += _Serialize(list[i]);
				}
				value += "]";
				
				// wrap the serialized value produced by the array in type wrapper
				s = "{\"type\":\"Array\",\"value\":" + value + "}";
			}
			else if(obj is IDictionary)
			{
				var dict = obj as IDictionary;
				string value = "[";
				int index = 0;
				// Entries become an array of {key,value} objects rather than a JSON object, so
				// keys can be any serializable value, not just strings. The order follows the
				// dictionary's enumeration.
				foreach(DictionaryEntry entry in dict)
				{
					if(index > 0)
					{
						value += ",";
					}
					value += "{\"key\":" + _Serialize(entry.Key) + "," + "\"value\":" + _Serialize(entry.Value) + "}";
					index++;
				}
				value += "]";

				// wrap the serialized value produced by the dictionary in type wrapper
				s = "{\"type\":\"Dictionary\",\"value\":" + value + "}";
			}
			else
			{
				throw new U3DXTException("error serializing incompatible types: " + obj);
			}

			return s;
		}
		
		/// <summary>
		/// Accepts either raw JSON text or a Dictionary&lt;string,object&gt;. The dictionary form
		/// is what the Array and Dictionary branches pass when they recurse into elements that
		/// Json.Deserialize has already parsed.
		/// </summary>
		public static object _Deserialize(object json)
		{
			var wrapper = ((json is string)?Json.Deserialize(json as string):json) as Dictionary<string,object>;
			
			// unwrap the serialized value
			var type = wrapper["type"] as string;
			var value = wrapper["value"];
			
			if(type == "null")
			{
				return null;
			}
			else if(type == "bool")
			{
				// Convert.ChangeType lets each numeric tag accept whatever numeric type the JSON
				// parser produced, such as a long or a double, and narrow it to the tagged type.
				return (bool)Convert.ChangeType(value, typeof(bool));
			}
			else if(type == "int")
			{
				return (int)Convert.ChangeType(value, typeof(int));
			}
			else if(type == "uint")
			{
				return (uint)Convert.ChangeType(value, typeof(uint));
			}
			else if(type == "long")
			{
				return (long)Convert.ChangeType(value, typeof(long));
			}
			else if(type == "ulong")
			{
				return (ulong)Convert.ChangeType(value, typeof(ulong));
			}
			else if(type == "float")
			{
				return (float)Convert.ChangeType(value, typeof(float));
			}
			else if(type == "double")
			{
				return (double)Convert.ChangeType(value, typeof(double));
			}
			else if(type == "decimal")
			{
				return (decimal)Convert.ChangeType(value, typeof(decimal));
			}
			else if(type == "string")
			{
				return value as string;
			}
			else if(type == "DateTime")
			{
				// This reverses the seconds encoding. The kind is set to Utc because serialization
				// converted the value to universal time, so a local time comes back as its UTC
				// equivalent.
				return new DateTime((long)((double)Convert.ChangeType(value, typeof(double)) * TimeSpan.TicksPerSecond), DateTimeKind.Utc);
			}
			else if(type == "Point")
			{
				var obj = value as Dictionary<string,object>;
				float x = (float)Convert.ChangeType(obj["x"], typeof(float));
				float y = (float)Convert.ChangeType(obj["y"], typeof(float));
				return new Vector2(x, y);
			}
			else if(type == "Size")
			{
				var obj = value as Dictionary<string,object>;
				float width = (float)Convert.ChangeType(obj["width"], typeof(float));
				float height = (float)Convert.ChangeType(obj["height"], typeof(float));
				return new U3DXT.Utils.Size(width, height);
			}
			else if(type == "Rectangle")
			{
				var obj = value as Dictionary<string,object>;
				float x = (float)Convert.ChangeType(obj["x"], typeof(float));
				float y = (float)Convert.ChangeType(obj["y"], typeof(float));
				float width = (float)Convert.ChangeType(obj["width"], typeof(float));
				float height = (float)Convert.ChangeType(obj["height"], typeof(float));
				return new Rect(x, y, width, height);
			}
			else if(type == "AffineTransform")
			{
				var obj = value as Dictionary<string,object>;
				return new Matrix4x4() {
					[0, 0] = (float)Convert.ChangeType(obj["a"], typeof(float)),
					[0, 1] = (float)Convert.ChangeType(obj["b"], typeof(float)),
					[1, 0] = (float)Convert.ChangeType(obj["c"], typeof(float)),
					[1, 1] = (float)Convert.ChangeType(obj["d"], typeof(float)),
					[2, 0] = (float)Convert.ChangeType(obj["tx"], typeof(float)),
					[2, 1] = (float)Convert.ChangeType(obj["ty"], typeof(float))
				};
			}
			else if(type == "Array")
			{
				// Every list comes back as an object[], whatever collection type was serialized.
				// Each element is unwrapped recursively.
				var list = value as List<object>;
				var values = new object[list.Count];
				for(int i = 0; i < list.Count; i++)
				{
					values[i] = _Deserialize(list[i]);
				}
				return values;
			}
			else if(type == "Dictionary")
			{
				var list = value as List<object>;
				// Keys are unwrapped into objects. If two pairs deserialize to equal keys, the
				// indexer keeps the later value.
				var dict = new Dictionary<object,object>(list.Count);
				for(int i = 0; i < list.Count; i++)
				{
					var pair = list[i] as Dictionary<string,object>;
					var key = _Deserialize(pair["key"]);
					var v = _Deserialize(pair["value"]);
					dict[key] = v;
				}
				return dict;
			}
			// must be an iOS object
			else
			{
				Type t;
				// Any tag not matched above is treated as a class name and resolved once, then
				// served from _typeMap.
				if(!_typeMap.TryGetValue(type, out t))
				{
					object[] types = null;
					// Only on a device is the native hierarchy queried. The first name in it that
					// resolves wins, so the order of that list decides which wrapper type is used.
					// A failed native call is logged and falls through to using the tag alone.
					if(CoreXT.IsDevice)
					{
						try
						{
							types = _Deserialize(UP_getClassHierarchy(type)) as object[];
						}
						catch(Exception e)
						{
							Debug.Log("Error getting class hierarchy of type " + type + ": " + e.Message);
						}
					}
					if(types == null || types.Length == 0)
					{
						// if on desktop, just go to the base class
						types = new object[] { type };
					}
					for(int i = 0; i < types.Length; ++i)
					{
						var typeName = types[i] as string;
						t = _GetType(typeName);
						if(t != null)
						{
							break;
						}
					}
					if(t == null)
					{
						throw new U3DXTException("error deserializing incompatible type: " + type);
					}
					// The result is cached under the original tag, even when a name further down
					// the list was the one that resolved.
					_typeMap[type] = t;
				}

				if(t.IsClass)
				{
					// For class types the value is the object's Uuid, which _ObjectCache._Create
					// turns into a wrapper instance.
					return _ObjectCache._Create(t, value as string);
				}
				else if(t.IsEnum)
				{
					// The numeric value written by the enum branch of _Serialize is converted back
					// into the resolved enum type.
					return System.Enum.ToObject(t, value);
				}
				else if(t.IsValueType)
				{	
					// Structs must expose a static _Deserialize(object), which receives the raw,
					// still-unwrapped value.
					var method = t.GetMethod("_Deserialize", new Type[] { typeof(object) });
					if(method == null)
					{
						throw new U3DXTException("error serializing incompatible types: " + type);
					}
					return method.Invoke(null, new object[] { value });
				}
				else
				{
					throw new U3DXTException("error deserializing incompatible type: " + type);
				}
			}
		}

		// by trying different namespaces, get the UIKit.UIButton type for "UIButton", the UIKit.UINavigationItem type for "UINavigationItem",
		// the Foundation.NSObject type for NSObject, the CoreGraphics.CGContext type for "CGContext", etc
		private static Type _GetType(string name)
		{
			// The plain name goes to Type.GetType first, which finds fully qualified names in the
			// calling assembly or mscorlib.
			var t = Type.GetType(name);

			if(t == null)
			{
				string ns = null;
				// The first two characters select a namespace from _namespaceMap. A name shorter
				// than two characters makes Substring throw ArgumentOutOfRangeException.
				if(_namespaceMap.TryGetValue(name.Substring(0,2), out ns))
				{
					t = _FindType(ns + "." + name);
				}
				
				if(t == null)
				{
					// If the prefix search fails, namespaces are tried in a fixed order:
					// Foundation, UIKit and CoreGraphics, then OpenGLES, CoreData, SpriteKit and
					// EventKitUI. The search stops at the first hit.
					t = _FindType("U3DXT.iOS.Native.Foundation." + name);
                    if(t == null)
                    {
                        t = _FindType("U3DXT.iOS.Native.UIKit." + name);
                        if(t == null)
                        {
                            t = _FindType("U3DXT.iOS.Native.CoreGraphics." + name);
                            if( t == null)
                            {
								t = _FindType("U3DXT.iOS.Native.OpenGLES." + name);
			                }
							if(t == null)
							{
								t = _FindType("U3DXT.iOS.Native.CoreData." + name);
				            }
                            if(t == null)
                            {
                                t = _FindType("U3DXT.iOS.Native.SpriteKit." + name);
                            }
							if(t == null)
							{
								t = _FindType("U3DXT.iOS.Native.EventKitUI." + name);
							}
                        }
                    }
			    }
            }

			return t;
		}

		private static Type _FindType(string name)
		{
			// Type.GetType only searches the calling assembly and mscorlib for a name without an
			// assembly qualifier, so a miss here does not mean the type is absent.
			var t = Type.GetType(name);
			if(t != null)
			{
				return t;
			}
			
			// Every loaded assembly is scanned in the order the AppDomain returns them. The first
			// match is returned, or null when none has the name.
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			for(int i = 0; i < assemblies.Length; i++)
			{
				var assembly = assemblies[i];

				t = assembly.GetType(name);
				if(t != null)
				{
					return t;
				}
			}

			return null;
		}
	}
}
