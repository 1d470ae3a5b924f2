// Stand-in for Unity's engine (UnityEngine): Animation (legacy), AnimationState, AnimationClip and
// AnimationEvent. Nothing is posed: a state keeps its clock, read lazily from Time.time, so a clip
// that does not loop stops playing after length / |speed| seconds. A clip's events are sent (as
// SendMessage to the object) in the frame in which the playing state's time passes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Animation : Behaviour, IEnumerable
{
	Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

	public WrapMode wrapMode { get; set; }
	public bool playAutomatically { get; set; } = true;
	// name of the default clip that Play() plays
	public string clipName { get; set; }

	// A state is made on first use, with a clip length of 1 s.
	public AnimationState this[string name]
	{
		get
		{
			AnimationState s;
			if (!states.TryGetValue(name, out s))
			{
				s = new AnimationState(this, name);
				states[name] = s;
				if (clipName == null) clipName = name;
			}
			return s;
		}
	}

	public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
	public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.playing; }

	public bool Play() { return clipName != null && Play(clipName); }
	// Stops the other states; a state already playing goes on, a stopped one starts from its time.
	public bool Play(string name)
	{
		AnimationState target = this[name];
		foreach (AnimationState s in states.Values)
			if (s != target) s.Stop();
		if (!target.playing) target.Start();
		return true;
	}

	public void Stop() { foreach (AnimationState s in states.Values) s.Stop(); }
	public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) s.Stop(); }

	// Instantiate copies fields member-wise: give the copy its own states.
	internal override void Cloned()
	{
		Dictionary<string, AnimationState> old = states;
		states = new Dictionary<string, AnimationState>();
		foreach (KeyValuePair<string, AnimationState> p in old) states[p.Key] = p.Value.CopyFor(this);
	}

	public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

	void Update()
	{
		foreach (AnimationState s in new List<AnimationState>(states.Values))
			s.Events(gameObject);
	}
}

public class AnimationEvent
{
	public string functionName { get; set; }
	public float time { get; set; }
}

public class AnimationClip : Object
{
	internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
	public void AddEvent(AnimationEvent evt) { events.Add(evt); }
}

public sealed class AnimationState
{
	Animation owner;
	float baseTime, since, spd = 1f;
	bool on;
	// clip time up to which this play's events were sent; NaN while stopped
	float evAt = float.NaN;
	AnimationClip clipAsset;

	internal AnimationState(Animation owner, string name) { this.owner = owner; this.name = name; }

	public string name { get; set; }
	public float length { get; set; } = 1f;
	public AnimationClip clip { get { return clipAsset ?? (clipAsset = new AnimationClip { name = name }); } }
	public float weight { get; set; }
	public WrapMode wrapMode { get; set; }

	bool loops { get { WrapMode w = wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode; return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever; } }

	// A clip that does not loop ends (disabled, rewound) once its time leaves 0..length.
	void Settle()
	{
		if (!on || loops) return;
		float t = baseTime + (Time.time - since) * spd;
		if (t > length || t < 0f) { on = false; baseTime = 0f; }
	}

	internal bool playing { get { Settle(); return on; } }

	public bool enabled
	{
		get { Settle(); return on; }
		set { float t = time; on = value; baseTime = t; since = Time.time; }
	}
	public float time
	{
		get { Settle(); return on ? baseTime + (Time.time - since) * spd : baseTime; }
		set { baseTime = value; since = Time.time; }
	}
	public float speed
	{
		get { return spd; }
		set { float t = time; baseTime = t; since = Time.time; spd = value; }
	}
	public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

	internal void Start()
	{
		if (spd < 0f && baseTime <= 0f) baseTime = length;
		on = true; weight = 1f; since = Time.time; evAt = baseTime;
	}
	internal void Stop() { on = false; baseTime = 0f; evAt = float.NaN; }

	// One pass of the clip: the events between the last frame's time and now (its end, once it stopped by itself).
	internal void Events(GameObject go)
	{
		if (float.IsNaN(evAt) || clipAsset == null) return;
		Settle();
		float t = on ? baseTime + (Time.time - since) * spd : (spd < 0f ? 0f : length), from = evAt;
		evAt = on ? t : float.NaN;
		foreach (AnimationEvent e in clipAsset.events.ToArray())
			if (spd >= 0f ? from < e.time && e.time <= t : t <= e.time && e.time < from)
				go.SendMessage(e.functionName);
	}
	internal AnimationState CopyFor(Animation a) { AnimationState s = (AnimationState)MemberwiseClone(); s.owner = a; return s; }
}
}
