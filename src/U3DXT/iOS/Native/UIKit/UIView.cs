using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;

using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace U3DXT.iOS.Native.UIKit
{
	/// <summary>
	/// Views in an application are represented by UIView objects, which are specialized instances of the UIKit UIView class. The UIView class defines a rectangular
	/// area and is responsible for rendering its content and handling any events that occur within its boundaries. For example, views are almost always responsible
	/// for drawing any content that is displayed to the user by your application. The events that are generally handled by views are touch events, which are sent
	/// to your application whenever the user touches the view content. Your application uses these events to determine how it should respond.
	/// </summary>
	public class UIView : UIResponder
	{

		static UIView()
		{
			if(_CoreInit._initialized)
			{
			}
		}
		
		/// <summary>
		/// Used to create a new instance of this class.  Normally should not be used directly.  Use _Wrap instead.
		/// </summary>
		public UIView(_IosBaseClass._NewHelper helper) : base(helper)
		{
		}

		public UIView(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("UIView", uuid);
		}

		#region Properties
		/// <summary>
		/// A rectangle defining the bounds of the receiver.
		/// </summary>
		/// <returns>
		/// A rectangle defining the bounds of the receiver.
		/// </returns>
		public virtual Rect bounds
		{
			get
			{
				// The native side returns the bounds as serialized JSON, which must carry the
				// "Rectangle" type for the cast to Rect to work.
				return (Rect)_Serializer._Deserialize(UP_UIView_get_bounds(Uuid));
			}
		}
		/// <summary>
		/// A Boolean indicating whether the view is hidden.
		/// </summary>
		/// <returns>
		/// YES if the receiver is hidden, otherwise NO.
		/// </returns>
		public virtual bool hidden
		{
			get
			{
				return UP_UIView_get_hidden(Uuid);
			}
			set
			{
				UP_UIView_set_hidden(Uuid, value);
			}
		}
		#endregion

		#region Methods
		[DllImport("__Internal")]
		protected static extern string UP_UIView_get_bounds(string objUuid);

		[DllImport("__Internal")]
		protected static extern bool UP_UIView_get_hidden(string objUuid);

		[DllImport("__Internal")]
		protected static extern void UP_UIView_set_hidden(string objUuid, bool value);

		[DllImport("__Internal")]
		protected static extern void UP_UIView_addSubview_(string objUuid, string view);
		/// <summary>
		/// Adds a view to the end of the receiver's list of subviews.
		/// </summary>
		/// <param name="view">
		/// The view to be added. The view is retained by its new superview (the receiver).
		/// </param>
		/// <remarks>
		/// The view is also retained by the invoking view so that the given view is not
		/// released until the invoking superview itself releases it. Views are retained
		/// so that developers can safely release a view and insert it elsewhere within a
		/// view hierarchy without it being inadvertently released. The recommended way to
		/// release a view inserted as a subview is simply to call its removeFromSuperview
		/// method. You can also use this method to move a view within its own hierarchy,
		/// but this instead causes it to be released and retained, which may have
		/// side-effects if you don’t account for those calls (such as if you have
		/// overridden retain and release in a subclass).
		/// </remarks>
		public virtual void AddSubview(UIView view)
		{
			// A null view is passed to the native side as an empty handle string.
			UP_UIView_addSubview_(Uuid, view != null ? view.Uuid : "");
		}

		[DllImport("__Internal")]
		protected static extern string UP_UIView_alloc_initWithFrame_(string className, string frame);

		[DllImport("__Internal")]
		protected static extern void UP_UIView_removeFromSuperview(string objUuid);
		/// <summary>
		/// Unlinks the receiver from its superview and its window, removing it from the
		/// responder chain.
		/// </summary>
		public virtual void RemoveFromSuperview()
		{
			UP_UIView_removeFromSuperview(Uuid);
		}
		#endregion

	}
}
