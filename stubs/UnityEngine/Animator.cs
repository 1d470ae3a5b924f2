// Stand-in for Unity's engine (UnityEngine): Animator (Mecanim). Nothing is posed; parameters are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
public class Animator : Behaviour
{
	HashSet<string> triggers = new HashSet<string>();

	internal override void Cloned() { triggers = new HashSet<string>(triggers); }

	public void SetTrigger(string name) { triggers.Add(name); }
	// stand-in only: whether a trigger was set and not reset
	public bool IsTriggerSet(string name) { return triggers.Contains(name); }
}
}
