// Stand-in for Unity's engine (UnityEngine): ParticleSystem. No particles: it keeps its settings
// and a clock (Time.time, or Simulate's steps); one that does not loop stops playing after duration.
using System;

namespace UnityEngine
{
public class ParticleSystem : Component
{
	bool playing, paused;
	float baseTime, since;

	public float duration { get; set; } = 5f;
	public bool loop { get; set; } = true;
	public float startLifetime { get; set; } = 5f;
	public float startSize { get; set; } = 1f;
	public float startSpeed { get; set; } = 5f;
	public float emissionRate { get; set; } = 10f;
	public float playbackSpeed { get; set; } = 1f;

	public float time
	{
		get { return baseTime + (playing && !paused ? (Time.time - since) * playbackSpeed : 0f); }
		set { baseTime = value; since = Time.time; }
	}

	public bool isPlaying { get { return playing && !paused && (loop || time < duration); } }
	public bool isPaused { get { return playing && paused; } }
	public bool isStopped { get { return !isPlaying && !isPaused; } }

	public void Play() { Play(true); }
	public void Play(bool withChildren)
	{
		if (playing && paused) { paused = false; since = Time.time; return; }
		baseTime = isPlaying ? time : 0f;
		playing = true; since = Time.time;
	}
	public void Stop() { Stop(true); }
	public void Stop(bool withChildren) { playing = false; paused = false; baseTime = 0f; }
	public void Pause() { Pause(true); }
	public void Pause(bool withChildren) { if (playing && !paused) { baseTime = time; paused = true; } }
	public void Clear() { }
	public void Clear(bool withChildren) { }

	// Advances the clock by t (from 0 when restart); the system is left paused, as in Unity.
	public void Simulate(float t, bool withChildren = true, bool restart = true)
	{
		baseTime = (restart ? 0f : time) + t;
		playing = true; paused = true; since = Time.time;
	}
}
}
