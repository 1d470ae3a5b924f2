// Stand-in for NGUI's UISpriteAnimation: Play shows the frames (sprite names, which NGUI takes from
// the atlas) one after another on the UISprite at framesPerSecond, in unscaled time.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public List<string> frames = new List<string>();

	bool mPlaying;
	int mIndex;
	float mTime;

	public bool isPlaying { get { return mPlaying; } }

	public void Play()
	{
		mPlaying = true;
		mIndex = 0;
		mTime = 0f;
		Show();
	}

	protected void Update()
	{
		if (!mPlaying || framesPerSecond <= 0) return;
		mTime += Time.unscaledDeltaTime;
		while (mPlaying && mTime >= 1f / framesPerSecond)
		{
			mTime -= 1f / framesPerSecond;
			if (++mIndex >= frames.Count)
			{
				if (loop) mIndex = 0;
				else { mIndex = frames.Count - 1; mPlaying = false; }
			}
			Show();
		}
	}

	void Show()
	{
		if (mIndex < 0 || mIndex >= frames.Count) { mPlaying = false; return; }
		UISprite s = GetComponent<UISprite>();
		if (s != null) s.spriteName = frames[mIndex];
	}
}
