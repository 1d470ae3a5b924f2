// An example caller of the iOS bridge library (U3DXT), run off device on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Threading;
using U3DXT.Core;
using U3DXT.iOS.Multipeer;
using U3DXT.iOS.Native.Internals;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Runs the library's own start-up and then one engine step, before looking for the U3DXT
		// object; the printout shows which components that object carries.
		CoreXT._Init();
		Engine.Step();
		GameObject lib = GameObject.Find("U3DXT");
		Console.WriteLine("init: U3DXT object has CoreXT " + (lib.GetComponent<CoreXT>() != null) + ", on device " + CoreXT.IsDevice + ", trial watermark " + (lib.GetComponent<GUIText>() != null));

		string ran = "not yet";
		// The delegate is handed over from a second thread, and Join waits for that thread. The
		// first printout therefore shows whether the queued action had already run. The second
		// shows its value after an Engine.Step on the main thread.
		Thread worker = new Thread(() => CoreXT.RunOnMainThread(() => ran = "on thread " + Thread.CurrentThread.ManagedThreadId));
		worker.Start();
		worker.Join();
		Console.WriteLine("queued from thread " + worker.ManagedThreadId + ": " + ran);
		Engine.Step();
		Console.WriteLine("next frame (main thread " + Thread.CurrentThread.ManagedThreadId + "): ran " + ran);

		// Both handlers are subscribed before the two Pause calls, so any event those calls raise
		// can reach them.
		CoreXT.ApplicationPaused += (s, e) => Console.WriteLine("handler: paused");
		CoreXT.ApplicationResumed += (s, e) => Console.WriteLine("handler: resumed");
		Engine.Pause(true);
		Engine.Pause(false);

		foreach (object v in new object[] { "a \"quoted\" text", 42, 1.5, true, new Vector2(3f, -4f), new List<object> { "x", 2 } })
		{
			string json = _Serializer._Serialize(v);
			object back = _Serializer._Deserialize(json);
			// An array result is joined element by element, because concatenating an object[]
			// directly would only print its type name.
			Console.WriteLine("serializer: " + json + " -> " + (back is object[] ? string.Join(", ", (object[])back) : back) + " (" + back.GetType().Name + ")");
		}

		// Only U3DXTException is caught here; any other exception ends Main.
		try
		{
			MultipeerXT.StartAdvertiserAssistant("Example", "u3dxt-peer");
		}
		catch (U3DXTException e)
		{
			Console.WriteLine("multipeer: " + e.GetType().Name + ": " + e.Message);
		}
	}
}
