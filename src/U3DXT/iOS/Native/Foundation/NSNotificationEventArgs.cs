/*
 * Event arguments that hand the NSNotification wrapper to handlers; the wrapper is set once in the
 * constructor and is read-only outside it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


using U3DXT.iOS.Native.Internals;



namespace U3DXT.iOS.Native.Foundation {
	public partial class NSNotificationEventArgs : EventArgs {
		private string _name;
		private Dictionary<object, object> _userInfo;
		public NSNotification notification { get; private set; }
		
		public NSNotificationEventArgs(NSNotification notification){
			this.notification = notification;
		}
	}
}
