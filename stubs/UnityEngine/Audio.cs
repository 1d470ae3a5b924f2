// Stand-in for Unity's engine (UnityEngine): AudioSource and AudioClip. No sound is made: a source
// keeps what it plays and for how long (by Time.realtimeSinceStartup, as audio ignores timeScale).
using System;

namespace UnityEngine
{
public class AudioClip : Object
{
	// seconds; set by whoever makes the clip
	public float length { get; set; } = 1f;
}

public class AudioSource : Behaviour
{
	bool playing, paused;
	float played, since;

	public AudioClip clip { get; set; }
	public bool loop { get; set; }
	public AudioClip lastOneShot { get; private set; }

	float elapsed { get { return played + (playing && !paused ? (Time.realtimeSinceStartup - since) : 0f); } }

	public bool isPlaying
	{
		get { return playing && !paused && (loop || clip == null || elapsed < clip.length); }
	}

	public void Play() { playing = true; paused = false; played = 0f; since = Time.realtimeSinceStartup; }
	public void Stop() { playing = false; paused = false; played = 0f; }
	public void Pause() { if (playing && !paused) { played = elapsed; paused = true; } }
	public void UnPause() { if (paused) { paused = false; since = Time.realtimeSinceStartup; } }
	public void PlayOneShot(AudioClip c) { lastOneShot = c; }
	public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
}
}
