/*
 * Lets native code call managed delegates by string id. _Init hands the native side four static
 * entry points, so it must run first; CoreXT._Init does this on device. _Add stores a helper and a
 * delegate under a fresh uuid and returns that id for native code to keep. When native code calls
 * _Callback with the id and JSON arguments, the entry is looked up, the JSON is parsed into a
 * dictionary, and the helper runs the delegate with it, its string result going back to native
 * code. Native code drops an id through _Remove.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;


using U3DXT.Utils;
using U3DXT.Core;

namespace U3DXT.iOS.Native.Internals {
	public class _CallbackEntry {
		public string _uuid = "";
		public bool _oneTime = false;
		public _CallbackCache.HelperDelegate _helper = null;
		public object _callback = null;
		public string _ownerUuid = null;
	}
	
	
	public class _CallbackCache {
		/// <summary>
		/// Entries keyed by the id handed to native code; _Add, _Remove and _Get all go through
		/// this map.
		/// </summary>
		private static Dictionary<string, _CallbackEntry> _callbacksById = new Dictionary<string, _CallbackEntry>();
		private static Dictionary<string, Dictionary<string, Delegate>> _callbacksByOwner = new Dictionary<string, Dictionary<string, Delegate>>();
		
		public delegate void DebugCallback(string str);
        [DllImport ("__Internal")] private static extern void UP_initCallbackCache(DebugCallback debugCallback, CallbackCallback callbackCallback, RemoveCallbackCallback removeCallbackCallback, ExceptionCallback exceptionCallback);

		internal static void _Init() {
			  UP_initCallbackCache(_DebugLog, _Callback, _Remove, _ThrowException);
		}
		
        [MonoPInvokeCallback (typeof (DebugCallback))]
		public static void _DebugLog(string str) {
			Debug.Log(str);
		}
		
		public delegate void ExceptionCallback(string str);
        [MonoPInvokeCallback (typeof (ExceptionCallback))]
		public static void _ThrowException(string str) {
			Debug.Log("exception: " + str);
			// Logs first so the message is recorded, then raises it as a managed exception.
			throw new U3DXTException(str);
		}
		

		public delegate object HelperDelegate(Delegate callback, Dictionary<string, object> args);
		public delegate string CallbackCallback(string callbackId, string args);
        [MonoPInvokeCallback (typeof (CallbackCallback))]
		public static string _Callback(string callbackId, string argsJson) {
			string retval = null;
			_CallbackEntry entry = _Get(callbackId);
			if (entry != null) {
				// A stored WeakReference is unwrapped only while its target is alive; a dead one
				// falls through, the cast of the WeakReference to Delegate yields null, and the
				// no-callback message is logged.
				WeakReference weakRef = entry._callback as WeakReference;
				
				Delegate callback;
				if (weakRef != null && weakRef.IsAlive) {
					callback = weakRef.Target as Delegate;
				}
				else {
					callback = entry._callback as Delegate;
				}
				
				if (callback != null) {
					Dictionary<string, object> args = Json.Deserialize(argsJson) as Dictionary<string, object>;
					// A helper result that is not a string comes back to native code as null.
					retval = entry._helper(callback, args) as string;
				}
				else {
					Debug.Log("no callback: " + callbackId + ", " + entry._helper.Method.DeclaringType.Name + "." + entry._helper.Method.Name);
				}
			}
			else {
				Debug.Log("no callback entry: " + callbackId);
			}
			
			return retval;
		}
		
		public static string _Add(HelperDelegate helper, Delegate callback, _IosBaseClass owner) {
			// A null callback is never stored; native code receives an empty id instead.
			if (callback == null) {
				return "";
			}
			_CallbackEntry entry = new _CallbackEntry();
			// A fresh uuid per call, so adding the same delegate twice gives two separate entries.
			entry._uuid = UUID.Generate();
			entry._helper = helper;
			entry._callback = callback;
			_callbacksById[entry._uuid] = entry;
			return entry._uuid;
		}
		
	    public delegate void RemoveCallbackCallback(string callbackId);
        [MonoPInvokeCallback (typeof (RemoveCallbackCallback))]
		public static void _Remove(string callbackId) {
			_CallbackEntry entry = null;
			// An unknown id leaves the map unchanged.
			_callbacksById.TryGetValue(callbackId, out entry);
			if (entry != null) {
				_callbacksById.Remove(callbackId);
			}
		}
		
		public static _CallbackEntry _Get(string callbackId) {
			_CallbackEntry entry = null;
			_callbacksById.TryGetValue(callbackId, out entry);
			return entry;
		}
	}
}
