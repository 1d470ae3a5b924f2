// Stand-in for Unity's engine (UnityEngine): Coroutine, the handle StartCoroutine returns. It keeps
// the running enumerators (a yielded IEnumerator runs nested) and what the current step waits for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public sealed class Coroutine
{
	internal MonoBehaviour owner;
	internal string method;
	internal IEnumerator root;
	internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal bool done;
	int frame;
	float until = -1f;
	Coroutine wait;

	internal bool Ready { get { return Time.frameCount >= frame && (wait != null ? wait.done : Time.time >= until); } }

	/// <summary>Runs until the next yield that waits (or the end).</summary>
	internal void Resume()
	{
		while (!done)
		{
			IEnumerator top = stack.Peek();
			bool more;
			try { more = top.MoveNext(); }
			catch (Exception e) { Engine.Error(e); done = true; return; }
			if (done) return;
			if (!more)
			{
				stack.Pop();
				if (stack.Count == 0) done = true;
				continue;
			}
			object y = top.Current;
			if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
			wait = y as Coroutine;
			WaitForSeconds w = y as WaitForSeconds;
			until = w != null ? Time.time + w.seconds : -1f;
			frame = Time.frameCount + 1;
			return;
		}
	}
}
}
