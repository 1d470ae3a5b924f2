using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using System.Runtime.InteropServices;

using U3DXT.Core;
using U3DXT.Utils;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.Foundation;

namespace U3DXT.Core {
	// This script initializes the U3DXT library
	[AddComponentMenu("")]	// do not add this component in the inspector
	public partial class CoreXT : MonoBehaviour {
		/// <summary>
		/// Set to true only when running on the device; native calls and object creation depend on
		/// it.
		/// </summary>
		public static bool IsDevice = false;

		public static bool IsiPhone = false;
		public static bool IsiPad = false;
		public static bool IsiPod = false;
		public static bool IsiPhoneOriPod = false;

		public static readonly Version VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
		
		// Static initializer to ensure the associated gameObject gets created in a scene
		static CoreXT() {

			// The static constructor runs before any static member of CoreXT is first used, so
			// library setup always precedes the first call into it.
			_Init();
		}
		
		[DllImport("__Internal")] private static extern void UP_CoreXT_init();

		[DllImport("__Internal")] private static extern bool UP_isTrialActivated();
		[DllImport("__Internal")] private static extern bool UP_CoreXT_isBeta();

		static GameObject _gameObj = null;
		
		/// <summary>
		/// Runs once; later calls return at once. Makes the shared game object that carries CoreXT and
		/// on device starts the native side and both caches; then checks the trial.
		/// </summary>
		public static void _Init() {
			if (_gameObj != null) {
				return;
			}
			_gameObj = new GameObject("U3DXT");
			_gameObj.AddComponent<CoreXT>();
			DontDestroyOnLoad(_gameObj);
			if (IsDevice) {
				UP_CoreXT_init();
				_ObjectCache._Init();
				_CallbackCache._Init();
			}
			_CheckTrial();
		}
		
		
		/// <summary>
		/// Does nothing off device. On a trial or beta build it adds at most one watermark label to
		/// the shared game object.
		/// </summary>
		public static void _CheckTrial() {
			if (!IsDevice) {
				return;
			}
			
			if (UP_isTrialActivated() || UP_CoreXT_isBeta()) {
				// An existing GUIText means the watermark is already shown, so repeated calls
				// never stack labels.
				GUIText watermark = _gameObj.GetComponent<GUIText>();
				if (watermark != null) {
					return;
				}
				
				_gameObj.AddComponent<GUIText>();
				watermark = _gameObj.GetComponent<GUIText>();

				watermark.text = "U3DXT " + (UP_CoreXT_isBeta() ? "Beta" : "Pro Sneak Peek");
				watermark.fontSize = 30;
				watermark.fontStyle = FontStyle.Bold;
				// Shifts the label left by half the screen width and up by half the height from
				// the centred anchor set below. On a 1024x768 screen the offset is (-512, 384).
				watermark.pixelOffset = new Vector2(-Screen.width/2, Screen.height/2);
				_gameObj.transform.position = new Vector3(.5f, .5f, 0f);
			}
		}
		
		/// <summary>
		/// Stays 0 until Start runs. Managed thread ids are never 0, so until then every
		/// RunOnMainThread call is queued.
		/// </summary>
		private static int _mainThreadId = 0;
		private static List<Action> _mainThreadQueuedActions = new List<Action>();
		private static List<Action> _mainThreadCurrentActions = new List<Action>();
		private void Start(){
			_mainThreadId = Thread.CurrentThread.ManagedThreadId;
		}
		/// <summary>
		/// Runs once per frame on the main thread. It flushes pending native disposals, then runs
		/// the queued actions.
		/// </summary>
		private void Update(){
			// Only the object stored in _gameObj drives the object cache, so extra CoreXT
			// instances don't dispose objects twice.
			if (IsDevice && gameObject == _gameObj) {
				_ObjectCache._Gc();
			}
			
			// The queue is moved into a second list under the lock, and the actions run after the
			// lock is released. A queued action can then call RunOnMainThread without blocking,
			// and anything it queues runs next frame.
			lock(_mainThreadQueuedActions){
				if (_mainThreadQueuedActions.Count > 0) {
					_mainThreadCurrentActions.AddRange(_mainThreadQueuedActions);
					_mainThreadQueuedActions.Clear();
				}
			}
			// Each action leaves the list before it runs, so one that throws runs no more and the
			// rest run next frame.
			while (_mainThreadCurrentActions.Count > 0) {
				Action action = _mainThreadCurrentActions[0];
				_mainThreadCurrentActions.RemoveAt(0);
				action();
			}
		}
		/// <summary>
		/// Runs the action at once on the main thread; from any other thread it is queued for the
		/// next Update. Order of queued actions is kept.
		/// </summary>
		public static void RunOnMainThread(Action action){
			if(Thread.CurrentThread != null && Thread.CurrentThread.ManagedThreadId == _mainThreadId){
				action();
				return;
			}
			
			lock(_mainThreadQueuedActions){
				_mainThreadQueuedActions.Add(action);
			}
		}


		private static EventHandler<EventArgs> _appPausedHandlers = null;
		public static event EventHandler<EventArgs> ApplicationPaused {
			add { _appPausedHandlers += value; } 
			remove { _appPausedHandlers -= value; }
		}
		
		private static EventHandler<EventArgs> _appResumedHandlers = null;
		public static event EventHandler<EventArgs> ApplicationResumed {
			add { _appResumedHandlers += value; } 
			remove { _appResumedHandlers -= value; }
		}
	
		/// <summary>
		/// Pause and resume both come through this one callback. Handlers get a null sender.
		/// </summary>
		void OnApplicationPause(bool pauseStatus){
			if (pauseStatus) {
				if (_appPausedHandlers != null) {
					_appPausedHandlers(null, EventArgs.Empty);
				}
			}
			else {
				if (_appResumedHandlers != null) {
					_appResumedHandlers(null, EventArgs.Empty);
				}
			}
		}
	}
}
