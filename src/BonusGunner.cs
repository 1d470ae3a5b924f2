/*
 * Base gunner for the bonus stage: OpenFire kills the first walking zombie on its key, in
 * stage-list order, and hands the hit position to FireEffect, which each subclass overrides with
 * its own visuals.
 */
using UnityEngine;
using System.Collections;

public class BonusGunner : MonoBehaviour 
{
	public StaticSet.en_buttonKey gunnerKey;
	Vector3 keyEffPos;
	public StaticSet.en_gunnerStatus status;
	public Animation gunnerAnim;
	public float closeDistance;
	SoundManager _sound;
	public en_effectSound shotSound;

	void Awake() {
		_sound = Singleton<SoundManager>.GetInstance;
		// The position is cached once in Awake and used for the key effect when a shot finds no
		// target.
		keyEffPos = transform.position;
	}

	public void OpenFire()
	{
		_sound.PlaySFX(shotSound);
		// Only the first match is shot, and its distance is stored in closeDistance so subclasses
		// can scale their bullet effects.
		for(int i = 0; i < Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList.Count; ++i)
		{
			if(Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList[i].keyType == gunnerKey && Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList[i].zombieState != StaticSet.en_zombieStatus.die)
			{
				closeDistance = (Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList[i].zombieTrans.position - transform.position).magnitude;
				StartCoroutine(Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList[i].Death());
				status = StaticSet.en_gunnerStatus.attack;
				AnimationGunner(status);
				StartCoroutine(FireEffect(Singleton<MiniGameManager>.GetInstance.zombieListMng.stageZombieList[i].hitPoint.position));
				return;
			}
		}
		// Only a shot that found no zombie on its key shows the key effect.
		Singleton<EffectPool>.GetInstance.ShowResurectionEff(keyEffPos);
	}
	/// <summary>
	/// The base version waits one frame and does nothing.
	/// </summary>
	public virtual IEnumerator FireEffect(Vector3 targetPos)
	{
		yield return null;
	}

	public void AnimationGunner(StaticSet.en_gunnerStatus anim)
	{
		gunnerAnim.Stop();
		gunnerAnim.Play(anim.ToString());
	}
}
