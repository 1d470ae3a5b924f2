// Stand-in for Unity's engine (UnityEngine): Component, a part of a GameObject. Its lookups forward
// to the GameObject; the engine keeps its lifecycle state (Awake/OnEnable/Start done) here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Component : Object
{
	internal GameObject go;
	internal Engine.Messages msgs;
	internal bool awoken, started, enabledCalled;

	/// <summary>False for a disabled Behaviour.</summary>
	internal virtual bool IsOn { get { return true; } }

	/// <summary>Called on each copy made by Instantiate, after its fields were copied and remapped.</summary>
	internal virtual void Cloned() { }

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.name; } set { go.name = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public bool CompareTag(string tag) { return go.CompareTag(tag); }

	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public Component GetComponent(Type type) { return go.GetComponent(type); }
	public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
	public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }

	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
