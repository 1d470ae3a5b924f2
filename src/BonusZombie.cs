/*
 * Controls one pooled bonus-stage zombie. InitZombie sets its stats, position and scale and leaves
 * it in the die state, so it stays inert until ShowUpZombie raises it and MoveZombie walks it to z
 * 0, where FinishRun returns it to the pool. UnderAttack lowers hp, plays hit effects and reports
 * each hit to BonusManager; at zero hp Death reports the kill and also returns it to the pool. The
 * die state is the shared gate that stops movement and hit reactions.
 */
using UnityEngine;
using System.Collections;

public class BonusZombie : MonoBehaviour {

	public ParticleSystem dustEff;
	public ParticleSystem coinEff;
	public ParticleSystem hitEff;
	public ParticleSystem[] slashHitArr;
	public ParticleSystem[] coinArr;


	float speed;
	BigNumbers.BigNumber hp;

	public Animation anim;
	public SphereCollider collider;

	WaitForSeconds waitSec;

	en_zombieAnimation zombieState;

	public Material[] matArr;
	public Renderer renderer;

	en_bonusZombieType zombieType;


	BonusManager manager;

	SoundManager _sound;


	void Awake()
	{
		manager = Singleton<BonusManager>.GetInstance;

		// Length of the underAttack clip, used both for the hit flash and for the pause after the
		// death animation starts.
		float  length = anim[en_zombieAnimation.underAttack.ToString()].length;

		waitSec = new WaitForSeconds(length);
		
		_sound = Singleton<SoundManager>.GetInstance;
	}

	public void InitZombie(en_bonusZombieType zombieType, float speed, BigNumbers.BigNumber hp, Vector3 spwanPosition, float size)
	{
		renderer.sharedMaterial = matArr[0];
		this.zombieType = zombieType;
		this.speed = speed;
		this.hp = hp;

		transform.localPosition = spwanPosition;
		transform.localScale = Vector3.one * size;

		zombieState = en_zombieAnimation.die;
	}

	public void ShowUpZombie()
	{
		collider.enabled = true;

		anim["walk"].speed = speed;

		zombieState = en_zombieAnimation.walk;
		PlayAnimation(zombieState);

		dustEff.gameObject.SetActive(true);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Called after the 0.5-second rise has ended, so stopping iTweens there does not cut the
		// rise short.
		Invoke("MoveZombie", 0.6f);
	}

	public void MoveZombie()
	{
		// A zombie killed during the rise never starts walking.
		if(zombieState == en_zombieAnimation.die)
		{
			return;
		}

		iTween.Stop(gameObject);

		// iTween calls FinishRun on arrival at z 0, which a killed zombie never reaches since
		// Death stops its tweens.
		iTween.MoveTo(gameObject, iTween.Hash("z", 0 , "speed",speed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "FinishRun"));

		zombieState = en_zombieAnimation.walk;

		PlayAnimation(zombieState);

	}

	public void FinishRun()
	{
		iTween.Stop(gameObject);

		HideAllEff();

		gameObject.SetActive(false);

		manager.zomiePool.PushZombiePool(transform);

	}

	/// <summary>
	/// Cycles through the hit effects; coinArr is indexed with it too, so it must be at least as
	/// long as slashHitArr. With three effects, hits use 0, 1, 2, 0.
	/// </summary>
	int hitIndex;

	public void UnderAttack(BigNumbers.BigNumber damage)
	{
		renderer.sharedMaterial = matArr[1];

		hp -= damage;

		slashHitArr[hitIndex].gameObject.SetActive(false);
		slashHitArr[hitIndex].gameObject.SetActive(true);
		slashHitArr[hitIndex].Play();

		coinArr[hitIndex].gameObject.SetActive(false);
		coinArr[hitIndex].gameObject.SetActive(true);
		coinArr[hitIndex].Play();

		hitIndex ++;
		if(hitIndex >= slashHitArr.Length)
		{
			hitIndex = 0;
		}

		_sound.PlaySFX(en_effectSound.se_money_get);

		// A dying zombie keeps its die state and clip, so the check below starts Death only once.
		if(zombieState != en_zombieAnimation.die)
		{
			zombieState = en_zombieAnimation.underAttack;

			PlayAnimation(zombieState);
		}

		manager.UnderAttackZombie(zombieType);

		if(hp <= 0 && zombieState != en_zombieAnimation.die)
		{
			StartCoroutine(Death ());
		}
		else
		{
			// Stopped and started by name so each new hit restarts the flash timer instead of
			// stacking another.
			StopCoroutine("UnderAttackAnim");
			StartCoroutine("UnderAttackAnim");
		}
	}

	IEnumerator UnderAttackAnim()
	{
		yield return waitSec;
		if(zombieState != en_zombieAnimation.die)
		{
			zombieState = en_zombieAnimation.walk;
			PlayAnimation(zombieState);
		}

		renderer.sharedMaterial = matArr[0];
	}

	public IEnumerator Death()
	{
		// Set first so MoveZombie, UnderAttack and UnderAttackAnim stop changing the animation or
		// starting Death again.
		zombieState = en_zombieAnimation.die;

		collider.enabled = false;

		iTween.Stop(gameObject);

		hitEff.gameObject.SetActive(true);

		coinEff.gameObject.SetActive(true);

		_sound.PlaySFX(en_effectSound.se_money_drop);

		PlayAnimation(zombieState);

		yield return waitSec;


		renderer.sharedMaterial = matArr[0];


		yield return new WaitForSeconds(1.0f);

		// iTween.Stop below ends this sink one second after it starts.
		iTween.MoveBy(gameObject, iTween.Hash("y", -1 , "speed", 0.05f, "easetype", iTween.EaseType.linear));


		yield return new WaitForSeconds(1.0f);

		// The kill is reported only after the death animation and sink, about two seconds plus the
		// clip length.
		manager.KillZombie(zombieType);

		HideAllEff();

		iTween.Stop(gameObject);

		gameObject.SetActive(false);

		manager.zomiePool.PushZombiePool(transform);

		for(int i=0;i<slashHitArr.Length;i++)
		{
			slashHitArr[i].Clear();
			coinArr[i].Clear();
		}
	}

	private void HideAllEff()
	{
		coinEff.gameObject.SetActive(false);
		hitEff.gameObject.SetActive(false);

		for (int i=0;i<slashHitArr.Length;i++)
		{
			slashHitArr[i].gameObject.SetActive(false);

			coinArr[i].gameObject.SetActive(false);

			slashHitArr[i].Clear();
			coinArr[i].Clear();
		}
	
	}

	void PlayAnimation(en_zombieAnimation en_anim)
	{
		anim.Stop();
		// Plays the clip whose name equals the enum member, so every state used needs a clip of
		// that name.
		anim.Play(en_anim.ToString());
	}
}
