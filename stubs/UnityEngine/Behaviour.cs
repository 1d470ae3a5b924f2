// Stand-in for Unity's engine (UnityEngine): Behaviour, a component that can be enabled and disabled
// (OnEnable/OnDisable follow the switch while its object is active).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Behaviour : Component
{
	bool on = true;

	internal override bool IsOn { get { return on; } }

	public bool enabled
	{
		get { return on; }
		set
		{
			if (on == value) return;
			on = value;
			if (go != null && awoken && go.activeInHierarchy)
			{
				if (value) Engine.Activate(this);
				else Engine.Deactivate(this, false);
			}
		}
	}
}
}
