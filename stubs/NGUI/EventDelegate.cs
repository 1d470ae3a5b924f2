// Stand-in for NGUI's EventDelegate: a callback, or a target script's method called by name with
// its parameters; lists of them are run by Execute and edited by Add/Set/Remove.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	// A method argument: obj itself, or the value of obj's field/property named by field.
	public class Parameter
	{
		public Object obj;
		public string field;

		public Parameter() { }
		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				if ((object)obj == null || string.IsNullOrEmpty(this.field)) return obj;
				const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = obj.GetType().GetField(this.field, f);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = obj.GetType().GetProperty(this.field, f);
				return pi != null ? pi.GetValue(obj, null) : null;
			}
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	Parameter[] mParameters;

	public bool oneShot;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public MonoBehaviour target { get { return mTarget; } }
	public string methodName { get { return mMethodName; } }

	// One slot per parameter of the target method.
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo m = FindMethod();
				mParameters = new Parameter[m != null ? m.GetParameters().Length : 0];
				for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	MethodInfo FindMethod()
	{
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type t = (object)mTarget != null ? mTarget.GetType() : null; t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(f))
				if (m.Name == mMethodName) return m;
		}
		return null;
	}

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null) return false;
		MethodInfo m = FindMethod();
		if (m == null) return false;
		Parameter[] ps = parameters;
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) args[i] = ps[i] != null ? ps[i].value : null;
		object r = m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
		if (r is IEnumerator) mTarget.StartCoroutine((IEnumerator)r);
		return true;
	}

	// Runs every delegate of the list (a copy, so callbacks may edit the list); one-shot ones are removed.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
		{
			if (d == null) continue;
			d.Execute();
			if (d.oneShot) list.Remove(d);
		}
	}

	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list != null && del != null && !list.Contains(del)) list.Add(del);
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		Add(list, del);
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate del)
	{
		return list != null && list.Remove(del);
	}

	// Same callback, or same target and method name.
	public override bool Equals(object o)
	{
		EventDelegate d = o as EventDelegate;
		if (d == null) return false;
		if (mCallback != null || d.mCallback != null) return Equals(mCallback, d.mCallback);
		return (object)mTarget == (object)d.mTarget && mMethodName == d.mMethodName;
	}

	public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }
}
