/*
 * Tests drive the bridge library through a simulated engine loop, where Boot resets the engine,
 * initialises CoreXT and runs one update before each test acts. They cover main-thread dispatch,
 * pause and resume events, serializer round trips under a comma-decimal culture, the callback
 * cache's add, call and remove cycle, and errors from native wrappers off device. Parallel runs
 * are disabled because tests share the static engine and CoreXT state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using U3DXT.Core;
using U3DXT.iOS.Multipeer;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// H37: the iOS bridge library as it runs off device.
public class U3DXTTests
{
	/// <summary>
	/// Reset comes before _Init so state left by earlier tests is cleared, and the Step after runs
	/// one engine update before the test starts.
	/// </summary>
	static void Boot()
	{
		Engine.Reset();
		CoreXT._Init();
		Engine.Step();
	}

	[Fact]
	public void RunOnMainThreadRunsAtOnceOnMainAndQueuesFromOtherThreadsUntilNextUpdate()
	{
		Boot();
		bool ranHere = false;
		CoreXT.RunOnMainThread(() => ranHere = true);
		Assert.True(ranHere);

		// -1 marks "not run yet", since managed thread ids are positive.
		int ranOn = -1;
		Thread worker = new Thread(() => CoreXT.RunOnMainThread(() => ranOn = Thread.CurrentThread.ManagedThreadId));
		worker.Start();
		worker.Join();
		// A call made from a worker thread is only queued, so nothing has run until the engine
		// steps.
		Assert.Equal(-1, ranOn);
		Engine.Step();
		// Step runs the queued action on the test thread, which here plays the main thread.
		Assert.Equal(Thread.CurrentThread.ManagedThreadId, ranOn);
	}

	[Fact]
	public void AQueuedActionThatThrowsRunsOnceAndTheNextOneStillRuns()
	{
		Boot();
		int ran = 0;
		Thread worker = new Thread(() =>
		{
			CoreXT.RunOnMainThread(() => { ran++; throw new InvalidOperationException(); });
			CoreXT.RunOnMainThread(() => ran += 10);
		});
		worker.Start();
		worker.Join();
		Engine.Step();
		// Three Steps give the queue several updates, and 11 means the throwing action added 1
		// once and the next still added 10.
		Engine.Step();
		Engine.Step();
		Assert.Equal(11, ran);
	}

	[Fact]
	public void PauseAndResumeEventsFollowApplicationPause()
	{
		Boot();
		List<string> seen = new List<string>();
		EventHandler<EventArgs> paused = (s, e) => seen.Add("paused");
		EventHandler<EventArgs> resumed = (s, e) => seen.Add("resumed");
		CoreXT.ApplicationPaused += paused;
		CoreXT.ApplicationResumed += resumed;
		// Static events outlive the test, so the handlers are removed in finally even if an
		// assertion fails.
		try
		{
			Engine.Pause(true);
			Engine.Pause(false);
		}
		finally
		{
			CoreXT.ApplicationPaused -= paused;
			CoreXT.ApplicationResumed -= resumed;
		}
		Assert.Equal(new[] { "paused", "resumed" }, seen);
	}

	[Fact]
	public void SerializerRoundTripsItsValues()
	{
		Assert.Equal("a \"quoted\" text", _Serializer._Deserialize(_Serializer._Serialize("a \"quoted\" text")));
		Assert.Equal(true, _Serializer._Deserialize(_Serializer._Serialize(true)));
		// Convert is used because a number may come back as a different numeric type than the one
		// written.
		Assert.Equal(42, Convert.ToInt32(_Serializer._Deserialize(_Serializer._Serialize(42))));
		Assert.Equal(1.5, Convert.ToDouble(_Serializer._Deserialize(_Serializer._Serialize(1.5))));
		Assert.Null(_Serializer._Deserialize(_Serializer._Serialize(null)));
		Vector2 v = (Vector2)_Serializer._Deserialize(_Serializer._Serialize(new Vector2(3f, -4f)));
		Assert.Equal(3f, v.x);
		Assert.Equal(-4f, v.y);
		// Lists come back as object arrays and string-keyed maps as object-keyed dictionaries, so
		// the casts follow the deserializer's result types.
		object[] list = (object[])_Serializer._Deserialize(_Serializer._Serialize(new List<object> { "x", 2 }));
		Assert.Equal("x", list[0]);
		Dictionary<object, object> map = (Dictionary<object, object>)_Serializer._Deserialize(_Serializer._Serialize(new Dictionary<string, object> { { "k", "v" } }));
		Assert.Equal("v", map["k"]);
	}

	[Fact]
	public void SerializerWritesPointDecimalsOnADeviceWithDecimalCommas()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so these round trips only pass if serialization
		// ignores the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(1.5, Convert.ToDouble(_Serializer._Deserialize(_Serializer._Serialize(1.5))));
			Vector2 v = (Vector2)_Serializer._Deserialize(_Serializer._Serialize(new Vector2(0.5f, -4.25f)));
			Assert.Equal(0.5f, v.x);
			Assert.Equal(-4.25f, v.y);
			DateTime t = new DateTime(2020, 1, 2, 3, 4, 5, 500, DateTimeKind.Utc);
			// A one-millisecond tolerance allows for the precision the serialized timestamp keeps.
			Assert.Equal(t, (DateTime)_Serializer._Deserialize(_Serializer._Serialize(t)), TimeSpan.FromMilliseconds(1));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void CallbackCacheAddsCallsBackAndRemoves()
	{
		object got = null;
		Action<string> callback = s => got = s;
		// The first argument adapts the parsed args to the stored callback; _Callback parses the
		// JSON and returns what that adapter returns.
		string id = _CallbackCache._Add((cb, args) => { ((Action<string>)cb)((string)args["name"]); return "ok"; }, callback, null);
		Assert.Same(callback, _CallbackCache._Get(id)._callback);
		Assert.Equal("ok", _CallbackCache._Callback(id, "{\"name\":\"peer\"}"));
		Assert.Equal("peer", got);
		_CallbackCache._Remove(id);
		Assert.Null(_CallbackCache._Get(id));
	}

	[Fact]
	public void NativeWrappersAndMultipeerRaiseOffDevice()
	{
		Boot();
		Assert.Throws<U3DXTException>(() => new UIWebView(new Rect(0, 0, 1, 1)));
		Assert.Throws<U3DXTException>(() => MultipeerXT.ShowBrowser("me", "u3dxt-peer"));
		// The advertiser's error is not thrown here but raised during the next Step and collected
		// in Engine.Errors.
		new GameObject("Advertiser").AddComponent<MultipeerAdvertiser>();
		Engine.Step();
		Assert.Contains(Engine.Errors, e => e is U3DXTException);
	}
}
