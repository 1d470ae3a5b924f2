using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;

using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace U3DXT.iOS.Native.UIKit
{
	/// <summary>
	/// Used to create a new UIWebView instance.
	/// </summary>
    public partial class UIWebView : UIView
    {
		static UIWebView()
		{
			if(_CoreInit._initialized)
			{
			}
		}

		public UIWebView(_IosBaseClass._NewHelper helper, string uuid) : base(helper)
		{
			_Init("UIWebView", uuid);
		}

		/// <summary>
		/// Used to create a new UIWebView instance.
		/// </summary>
		public UIWebView(Rect frame) : base(_IosBaseClass._newHelper)
		{
			// Native allocation takes the frame as serialized JSON and returns the new object's
			// handle.
			var uuid = UP_UIView_alloc_initWithFrame_("UIWebView", _Serializer._Serialize(frame));
			// Null or empty handle means allocation failed; the wrapper is then left with no
			// handle instead of being initialized.
			if(uuid != null && uuid.Length > 0)
			{
				_Init("UIWebView", uuid);
			}
			else
			{
				_uuid = null;
			}
		}

		#region Methods
		[DllImport("__Internal")]
		protected static extern void UP_UIWebView_goBack(string objUuid);
		/// <summary>
		/// Loads the previous item in the back-forward list and makes it the current
		/// page.
		/// </summary>
		public virtual void GoBack()
		{
			UP_UIWebView_goBack(Uuid);
		}

		[DllImport("__Internal")]
		protected static extern void UP_UIWebView_goForward(string objUuid);
		/// <summary>
		/// Loads the next item in the back-forward list and makes it the current page.
		/// </summary>
		public virtual void GoForward()
		{
			UP_UIWebView_goForward(Uuid);
		}

		[DllImport("__Internal")]
		protected static extern void UP_UIWebView_loadHTMLString_baseURL_(string objUuid, string aString, string baseURL);
		/// <summary>
		/// Sets the main page contents and the base URL. Because the data parameter is
		/// assumed to be NSData representation of the source document of an encoding the
		/// URL Loading System knows how to handle, any text encodings in the HTML (such
		/// as through the use of the META HTML tag) are iognored. The main page is the
		/// top-level document that is displayed in the view.
		/// </summary>
		/// <param name="aString">
		/// A string containing the HTML source document to display.
		/// </param>
		/// <param name="baseURL">
		/// The URL you use for for resolving any relative URLs within the document. Notifies
		/// the delegate with the webView:didFailLoadWithError: method if there is a problem
		/// displaying the data as a web page.
		/// </param>
		public virtual void LoadHTMLString(string aString, NSURL baseURL)
		{
			// A null base URL is sent as an empty handle string.
			UP_UIWebView_loadHTMLString_baseURL_(Uuid, aString, baseURL != null ? baseURL.Uuid : "");
		}

		[DllImport("__Internal")]
		protected static extern void UP_UIWebView_loadRequest_(string objUuid, string request);
		/// <summary>
		/// Sets the main page contents and the base URL. The main page is the top-level
		/// document that is displayed in the view. If there is a problem displaying the
		/// data as a web page, notifies the delegate with the webView:didFailLoadWithError:
		/// method. You are responsible for setting the proper character encoding for the
		/// page contents. Do this by setting an appropriate HTTP-Equiv META tag with the
		/// charset parameter in the header of the HTML page or setting the MIME's charset
		/// parameter of the containing NSURLResponse object.
		/// </summary>
		/// <param name="request">A request object  that specifies the page contents and base URL.</param>
		public virtual void LoadRequest(NSURLRequest request)
		{
			UP_UIWebView_loadRequest_(Uuid, request != null ? request.Uuid : "");
		}

		[DllImport("__Internal")]
		protected static extern void UP_UIWebView_stopLoading(string objUuid);
		/// <summary>
		/// Stops the load of any pending data or pending subresources
		/// </summary>
		public virtual void StopLoading()
		{
			UP_UIWebView_stopLoading(Uuid);
		}
		#endregion

		public partial class DidFailLoadEventArgs : EventArgs
		{
			public NSError error { get; private set; }
			public DidFailLoadEventArgs (NSError error)
			{
				this.error = error;
			}
		}

    }
}
