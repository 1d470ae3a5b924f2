/*
 * Plays effect and background clips from one array indexed by the en_effectSound value, so the
 * array order must match the enum; the mute flags gate new playback.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
	public AudioSource sfxSource;
	public AudioSource bgmSource;

	public AudioClip[] soundClipSound;

	private bool muteSFX = false;
	private bool muteBGM = false;

	public void PlaySFX(en_effectSound clip)
	{
		if(!muteSFX	)
		{
			sfxSource.PlayOneShot(soundClipSound[(int)clip]);	
		}
	}

	public void StopSFX()
	{
		sfxSource.Stop();
	}
	
	public void PlayBGM(en_effectSound clip)
	{
		if(bgmSource.clip != null)
		{
			// A clip with the same name is only resumed, not restarted.
			if(bgmSource.clip.name.Equals(clip.ToString())) // 이미 플레이 하는 클립인경우
			{
				if(!muteBGM)
					bgmSource.UnPause();
				return;
			}
		}
		
		if(!muteBGM)
		{
			bgmSource.Pause();
			bgmSource.clip = soundClipSound[(int)clip];
			bgmSource.Play();
		}
	}
	
	public void StopBGM()
	{
		bgmSource.Pause(); // 다시 재생 시킬수 있기 때문에 pause로 처리
	}
	
	public void SetMuteSFX(bool muteSFX)
	{
		this.muteSFX = muteSFX;
		if(muteSFX)
		{
			StopSFX();
		}
	}
	
	public void SetMuteBGM(bool muteBGM)
	{
		this.muteBGM = muteBGM;
		if(muteBGM)
		{
			StopBGM();
		}
		else
		{			
			// A paused source reports not playing, so unmuting after a mute goes through PlayBGM,
			// which resumes a matching clip.
			if(bgmSource.isPlaying)
			{
				bgmSource.UnPause();
			}
			else // 실행중이지 않았으면
			{
				PlayBGM(en_effectSound.bgm_destroide);
			}
		}
	}
}
