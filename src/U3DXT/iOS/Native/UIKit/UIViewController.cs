using U3DXT.Core;
using U3DXT.iOS.Native.Internals;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace U3DXT.iOS.Native.UIKit
{
	/// <summary>
	/// UIViewController on the core of every application. Every app has at least one view controller in charge of displaying views and providing any related interactivity.
	/// At runtime, a view controller makes sure that its content views are properly sized and positioned briefly before being displayed, manages the transition between old
	/// and new content when editing, provides data to the views on request, and handles various events such as low-memory warnings. UIKit provides a number of system-provided
	/// view controllers such as UINavigationController, UITabBarController, UISplitViewController, and UITableViewController to implement many commonly used interface idioms.
	/// An app can also define and add a custom view controllers dedicated to some specialized behavior. Regardless of the source, all view controllers ultimately incorporate the
	/// behaviors provided by UIViewController class.
	/// </summary>
	public class UIViewController : UIResponder
	{

		static UIViewController()
		{
			if(_CoreInit._initialized)
			{
			}
		}
		
		/// <summary>
		/// Used to create a new instance of this class.  Normally should not be used directly.  Use _Wrap instead.
		/// </summary>
		public UIViewController(_IosBaseClass._NewHelper helper) : base(helper)
		{
		}

		public UIViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("UIViewController", uuid);
		}

		#region Properties
		/// <summary>
		/// The root view of the view controller’s view hierarchy.
		/// </summary>
		/// <returns>
		/// A UIView object that represents the root of the view controller’s view hierarchy.
		/// The default value of this property is a default view object (e.g. UIView) which
		/// has its autoresizingMask property set to UIViewAutoresizingFlexibleWidth and UIViewAutoresizingFlexibleHeight
		/// (for resizing both the width and height).
		/// </returns>
		public virtual UIView view
		{
			get
			{
				var uuid = UP_UIViewController_get_view(Uuid);
				// The returned handle is wrapped as UIView even if the native view is a subclass.
				return _ObjectCache._Create(typeof(UIView), uuid) as UIView;
			}
		}
		#endregion

		#region Methods
		[DllImport("__Internal")]
		protected static extern string UP_UIViewController_get_view(string objUuid);

		[DllImport("__Internal")]
		protected static extern void UP_UIViewController_dismissViewControllerAnimated_completion_(string objUuid, bool flag, string completion);
		/// <summary>
		/// Dismisses the view controller that was presented modally by the view controller.
		/// </summary>
		/// <param name="flag">
		/// Pass YES to animate the transition.
		/// </param>
		/// <param name="completion">
		/// The block to execute after the view controller is dismissed. This block has
		/// no return value and takes no parameters. You may specify nil for this parameter.
		/// </param>
		public virtual void DismissViewController(bool flag, Action completion)
		{
			// The completion is registered in the callback cache and only its key is handed to
			// native code; an empty string means no completion.
			UP_UIViewController_dismissViewControllerAnimated_completion_(Uuid, flag, completion != null ? _CallbackCache._Add(_dismissViewControllerAnimated_completion__completion_callback, completion, this) : "");
		}
		/// <summary>
		/// Called from the native side through the callback cache; the action is handed to the main
		/// thread because native completions may arrive elsewhere, and null is always returned.
		/// </summary>
		private static object _dismissViewControllerAnimated_completion__completion_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			CoreXT.RunOnMainThread(delegate() {
				var _callback = _callbackGeneric as System.Action;
				_callback();
			});
			return null;
		}

		[DllImport("__Internal")]
		protected static extern void UP_UIViewController_presentViewController_animated_completion_(string objUuid, string viewControllerToPresent, bool flag, string completion);
		/// <summary>
		/// Presents a view controller modally.
		/// </summary>
		/// <param name="viewControllerToPresent">
		/// The view controller to display over the current view controller’s content.
		/// </param>
		/// <param name="flag">
		/// Pass YES to animate the presentation; otherwise, pass NO.
		/// </param>
		/// <param name="completion">
		/// The block to execute after the view controller is presented. This block has
		/// no return value and takes no parameters. You may specify nil for this parameter.
		/// </param>
		public virtual void PresentViewController(UIViewController viewControllerToPresent, bool flag, Action completion)
		{
			// Null arguments become empty strings, the same convention used for absent handles and
			// callbacks throughout.
			UP_UIViewController_presentViewController_animated_completion_(Uuid, viewControllerToPresent != null ? viewControllerToPresent.Uuid : "", flag, completion != null ? _CallbackCache._Add(_presentViewController_animated_completion__completion_callback, completion, this) : "");
		}
		private static object _presentViewController_animated_completion__completion_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			CoreXT.RunOnMainThread(delegate() {
				var _callback = _callbackGeneric as System.Action;
				_callback();
			});
			return null;
		}
		#endregion

	}
}
