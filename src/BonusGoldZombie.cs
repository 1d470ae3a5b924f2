/*
 * Runs one pooled bonus zombie through its life. InitZombie places it in a random lane, and
 * MoveZombie walks it toward local z -16. Death shows effects, reports the grade from its z at
 * that moment, counts the kill, sinks the body and returns it to the pool. Gunners read its
 * keyType and zombieState to choose targets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class BonusGoldZombie : MonoBehaviour 
{
	public float moveSpeed;
	public Transform hitPoint;
	public Transform zombieTrans;
	Animation animCompo;
	public StaticSet.en_buttonKey keyType;
	public StaticSet.en_zombieStatus zombieState;

	public void InitZombie()
	{
		// Int Range excludes the maximum, so rand is 0..4. For example, 3 gives x 0.28 and key3,
		// which relies on en_buttonKey following keyPositionArr order.
		int rand = UnityEngine.Random.Range(0, StaticSet.keyPositionArr.Length);
		zombieTrans.localPosition = Vector3.right * StaticSet.keyPositionArr[rand];
		keyType = (StaticSet.en_buttonKey)rand;
		moveSpeed = 3f;
		animCompo = GetComponent<Animation>();
		// The zombie is marked dead until MoveZombie, so a gunner cannot target it while it is
		// still being set up.
		zombieState = StaticSet.en_zombieStatus.die;
	}

	public void MoveZombie()
	{
		zombieTrans.localScale = Vector3.one;
		GetComponent<SphereCollider>().enabled = true;
		animCompo["walk"].speed = moveSpeed;
		zombieState = StaticSet.en_zombieStatus.walk;
		PlayAnimation(zombieState);
		iTween.MoveTo(gameObject, iTween.Hash("z", -16, "speed", moveSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	public IEnumerator Death()
	{
		// The state is set first so gunners skip this zombie, and the collider goes off so no
		// second trigger restarts Death.
		zombieState = StaticSet.en_zombieStatus.die;
		GetComponent<SphereCollider>().enabled = false;
		iTween.Stop(gameObject);
		Singleton<EffectPool>.GetInstance.ShowGoldBlood(hitPoint.position);
		Singleton<EffectPool>.GetInstance.ShowGroundGoldBlood(zombieTrans.position);
		Singleton<EffectPool>.GetInstance.ShowCoinEff(hitPoint.position);
		Singleton<GradeLabelController>.GetInstance.JudgeGrade(zombieTrans.localPosition.z);
		Singleton<MiniGameManager>.GetInstance.KillZombie();
		PlayAnimation(zombieState);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveBy(gameObject, iTween.Hash("y", -1, "speed", 0.05f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
		Singleton<MiniGameManager>.GetInstance.zombieListMng.MoveZombieToPool(this);
	}

	public void PlayAnimation(StaticSet.en_zombieStatus anim)
	{
		animCompo.Stop();
		animCompo.Play(anim.ToString());
	}
	void OnTriggerEnter(Collider col)
	{
		StartCoroutine(Death());
	}
}
