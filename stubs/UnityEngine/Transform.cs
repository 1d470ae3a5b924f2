// Stand-in for Unity's engine (UnityEngine): Transform, the place of a GameObject in the hierarchy and
// in space. The local values are kept; the world ones follow the parents: world position = parent's
// position + parent's rotation * (parent's lossy scale x local position).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
/// <summary>
/// World values follow the parent chain with lossy scale multiplied per axis, so under a rotated
/// parent with a non-uniformly scaled grandparent they differ from Unity, which composes full
/// matrices and can skew.
/// </summary>
public class Transform : Component, IEnumerable
{
	internal Transform parentT;
	internal readonly List<Transform> children = new List<Transform>();
	Vector3 lp;
	Quaternion lr = Quaternion.identity;
	Vector3 ls = Vector3.one;

	internal Transform() { }

	internal void CopyLocal(Transform from) { lp = from.lp; lr = from.lr; ls = from.ls; }

	public Transform parent { get { return parentT; } set { SetParent(value, true); } }
	public void SetParent(Transform p) { SetParent(p, true); }
	public void SetParent(Transform p, bool worldPositionStays)
	{
		if (ReferenceEquals(p, parentT)) return;
		Vector3 wp = position, wl = lossyScale;
		Quaternion wr = rotation;
		bool was = go.activeInHierarchy;
		if (parentT != null) parentT.children.Remove(this);
		parentT = p;
		if (p != null) p.children.Add(this);
		if (worldPositionStays)
		{
			position = wp;
			rotation = wr;
			ls = p == null ? wl : Div(wl, p.lossyScale);
		}
		if (go.activeInHierarchy != was) Engine.HierarchyActive(go, !was);
	}

	public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }
	/// <summary>
	/// On a root transform this does nothing here, while Unity moves a root object to the top of
	/// its scene's order.
	/// </summary>
	public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }

	/// <summary>By name among the direct children, or by path "a/b" one level per name; inactive ones too.</summary>
	public Transform Find(string name)
	{
		Transform t = this;
		foreach (string part in name.Split('/'))
		{
			Transform next = null;
			foreach (Transform ch in t.children) if (ch.go.name == part) { next = ch; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }

	public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Quaternion localRotation { get { return lr; } set { lr = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }
	public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

	public Vector3 position
	{
		get { return parentT == null ? lp : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, lp); }
		set { lp = parentT == null ? value : Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
	}
	public Quaternion rotation
	{
		get { return parentT == null ? lr : parentT.rotation * lr; }
		set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

	/// <summary>Turns by Euler angles in local space.</summary>
	public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
	public void LookAt(Transform target) { LookAt(target.position); }
	public void LookAt(Vector3 worldPosition)
	{
		Vector3 d = worldPosition - position;
		if (d.x * d.x + d.y * d.y + d.z * d.z > 0f) rotation = Quaternion.LookRotation(d);
	}

	static Vector3 Div(Vector3 a, Vector3 b)
	{
		return new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z);
	}
}
}
