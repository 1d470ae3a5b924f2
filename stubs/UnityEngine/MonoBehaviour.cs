// Stand-in for Unity's engine (UnityEngine): MonoBehaviour, the base of the game's scripts.
// Messages (Awake, Start, Update, ...) are found by reflection and sent by Engine; this class holds
// coroutines and Invoke by method name, both run by Engine's frame loop in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
public class MonoBehaviour : Behaviour
{
	/// <summary>Runs the first step at once; later steps in the frame loop. Null when the object is inactive.</summary>
	public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
	public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
	public Coroutine StartCoroutine(string methodName, object value)
	{
		MethodInfo m = Engine.FindMethod(GetType(), methodName, 1) ?? Engine.FindMethod(GetType(), methodName, 0);
		if (m == null) { Engine.Error(new MissingMethodException(GetType().Name, methodName)); return null; }
		IEnumerator e = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		return Engine.StartCoroutine(this, e, methodName);
	}

	/// <summary>By name, only coroutines started by name stop, as in Unity.</summary>
	public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.method == methodName); }
	public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.root == routine); }
	public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
	public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

	public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke() { Engine.CancelInvoke(this, null); }
	public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
}
}
