/*
 * Base for managed wrappers of native objects. Construction is gated by a shared sentinel instance
 * and by CoreXT.IsDevice; _Init then either adopts a known uuid or has native code create an
 * object of the class name, and registers the wrapper in _ObjectCache. The finalizer queues the
 * uuid so the native object is disposed on a later _ObjectCache._Gc.
 */
using UnityEngine;
using System.Runtime.InteropServices;

using U3DXT.Core;
using U3DXT.Utils;


namespace U3DXT.iOS.Native.Internals {
	public class _IosBaseClass {
		internal string _className;
		protected string _uuid;
		
		public class _NewHelper { }
		public static _NewHelper _newHelper = new _NewHelper();
		
		[DllImport ("__Internal")] protected static extern string UP_NSObject_alloc_init(string className);
		[DllImport ("__Internal")] private static extern string UP_newObject(string className);
		
		public _IosBaseClass(_NewHelper helper) {
			// Only the shared _newHelper instance passes; any other argument, including a new
			// _NewHelper, throws.
			if (helper != _newHelper) {
				throw new U3DXTException("DO NOT use this constructor.");
			}
			if (!CoreXT.IsDevice) {
				throw new U3DXTException("Creating native objects is only supported on device.");
			}
		}
		
		
		public string Uuid { get { return _uuid; } }
		
		protected void _Init(string className, string uuid) {
			_className = className;
			
			// A given uuid is adopted as is; only a null uuid makes native code create a fresh
			// object.
			if (uuid != null) {
				_uuid = uuid;
				_ObjectCache._Add(_uuid, this);
			}
			else if (_className != null) {
				_uuid = UP_newObject(_className);
				if (_uuid == null || _uuid.Length == 0) {
					throw new U3DXTException("Error creating native object of type " + _className);
				}
				_ObjectCache._Add(_uuid, this);
			}
			else {
				throw new U3DXTException("Error creating instance of _IosBaseClass");
			}
		}
		
		~_IosBaseClass() {
			// Runs on the finalizer thread, which is why _ObjectCache guards its lists with a
			// lock.
			_ObjectCache._Remove(_uuid);
		}
		
		public override string ToString() {
			return string.Format("[{0}: Uuid={1}]", _className, Uuid);
		}
	}
	
	public class _IosBaseDelegate : _IosBaseClass {
		[DllImport ("__Internal")] protected static extern void UP_ProtocolBase_add_optionals(string objUuid, string optionalsJson);

		protected _IosBaseDelegate(_NewHelper helper, string className) : base(helper) {
			// The native instance is made first, so _Init always receives a uuid and never falls
			// back to UP_newObject.
			string uuid = _IosBaseClass.UP_NSObject_alloc_init(className);
			if (uuid == null || uuid.Length == 0) {
				throw new U3DXTException("Error creating native object of type " + className);
			}
			_Init(className, uuid);
			// Called from the base constructor after registration, so an override runs before the
			// derived constructor body.
			_InitImplementedMethods();
		}
		
		protected virtual void _InitImplementedMethods() {}
	}
}
