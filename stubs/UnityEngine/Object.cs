// Stand-in for Unity's engine (UnityEngine): Object, the base of every engine object. It reads as
// null once destroyed (fake null), and offers Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Object
{
	internal bool destroyed;
	string objName = "";

	public virtual string name { get { return objName; } set { objName = value; } }

	static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !Dead(o); }
	public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return name + " (" + GetType().FullName + ")"; }

	internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

	/// <summary>Takes effect at the end of the frame (after t seconds of scaled time).</summary>
	public static void Destroy(Object obj) { Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.QueueDestroy(obj, t); }

	/// <summary>Copies the object's whole GameObject tree; returns the copy of <paramref name="original"/>.</summary>
	public static Object Instantiate(Object original) { return Engine.Clone(original); }
	public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

	public static void DontDestroyOnLoad(Object target)
	{
		GameObject go = target as GameObject ?? ((Component)target).gameObject;
		go.transform.root.gameObject.keep = true;
	}

	/// <summary>The first live component (or GameObject) of the type on an active object, or null.</summary>
	public static Object FindObjectOfType(Type type) { return Engine.FindOfType(type, false); }
	public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindOfType(typeof(T), false); }
	/// <summary>Every live component of the type on an active object.</summary>
	public static Object[] FindObjectsOfType(Type type) { return Engine.FindAllOfType(type).ToArray(); }
}
}
