/*
 * Maps native uuids to managed wrappers held by weak reference, so a live wrapper is reused rather
 * than duplicated. _Add is called from _IosBaseClass._Init; _Create returns the cached wrapper or
 * builds one through its (_NewHelper, string) constructor, which registers itself. When a wrapper
 * is finalized, _Remove queues its uuid; CoreXT.Update calls _Gc each frame on device, which
 * disposes the native object of each queued uuid that has no live wrapper and then empties the
 * queue. Both collections are touched only under the lock on _nativeObjs, since finalizers and the
 * main thread reach them from different threads.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;


using U3DXT.Utils;

namespace U3DXT.iOS.Native.Internals {
	public class _ObjectCache {
		private static Dictionary<string, WeakReference> _nativeObjs = new Dictionary<string, WeakReference>();
        [DllImport ("__Internal")] private static extern void UP_initObjectCache(RemoveCallback removeCallback);
        [DllImport ("__Internal")] private static extern void UP_disposeObject(string uuid);
        
        public delegate void RemoveCallback(string uuid);
        
        internal static void _Init() {
			UP_initObjectCache(_RemoveCallback);
		}
		

        [MonoPInvokeCallback (typeof (RemoveCallback))]
        public static void _RemoveCallback(string uuid) {
        
        }
        
        internal static void _Add(string uuid, _IosBaseClass obj) {
        	// Overwrites any earlier entry for the uuid, so the newest wrapper is the one found.
        	lock(_nativeObjs) {
				_nativeObjs[uuid] = new WeakReference(obj);
			}
		}
        
        internal static _IosBaseClass _Get(string uuid) {
        	// Lock is re-entrant, so _Create, _Remove and _Gc can call this while already holding
        	// it.
        	lock(_nativeObjs) {
				WeakReference wr = null;
				if (_nativeObjs.TryGetValue(uuid, out wr) && wr.IsAlive) {
					return wr.Target as _IosBaseClass;
				}
				return null;
			}
		}

		private static Type[] s_constructorTypes = new Type[]{typeof(_IosBaseClass._NewHelper), typeof(string)};
		public static _IosBaseClass _Create(Type type, string uuid) {
			lock(_nativeObjs) {
				// Null or empty uuids yield null before any lookup or reflection.
				if (uuid == null || uuid.Length == 0) {
					return null;
				}
				
				_IosBaseClass obj = _Get(uuid);
				if (obj != null) {
					return obj;
				}
				
				ConstructorInfo constructor = type.GetConstructor(s_constructorTypes);
				obj = constructor.Invoke(new object[]{_IosBaseClass._newHelper, uuid}) as _IosBaseClass;
				
				return obj;
			}
		}
		
		/// <summary>
		/// Uuids waiting for _Gc; a uuid re-wrapped before then is skipped and its native object
		/// kept.
		/// </summary>
		static List<string> _deletingUuids = new List<string>();
		public static void _Remove(string uuid) {
			if (uuid != null) {
				lock(_nativeObjs) {
					// we hang onto _IosBaseClass's a bit before freeing their native objs
					_deletingUuids.Add(uuid);
					// The entry stays when it already holds a newer live wrapper of the same uuid.
					if (_Get(uuid) == null) {
						_nativeObjs.Remove(uuid);
					}
				}
			}
		}
		
		
		internal static void _Gc() {
			lock(_nativeObjs) {
				if (_deletingUuids.Count > 0) {
					foreach (string uuid in _deletingUuids) {
						if (_Get(uuid) == null) {
							// A failing native dispose is swallowed so the remaining uuids are
							// still processed and the queue cleared.
							try {
								UP_disposeObject(uuid);
							}
							catch (Exception) {
							}
						}
					}
					_deletingUuids.Clear();
				}
			}
		}
	}
}
