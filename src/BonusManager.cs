/*
 * Runs the timed bonus stage. BonusStageStart starts a zombie-spawning loop and a 30-second
 * countdown. Each spawn takes its type, speed, hp, position and size from the util and activates a
 * pooled zombie. Hits and kills add gold to the player and refresh the gold label. When the
 * countdown ends, it disables the finger, stops the spawners and shows the result; EndBonusStage
 * then saves and loads the battle scenes.
 */
using UnityEngine;
using System.Collections;

public class BonusManager : Singleton<BonusManager> {
	public Transform runway;
	public BonusZombiePool zomiePool;
	public BonusCitizenPool citicenPool;
	public BonusStageUI stageUI;
	public BonusStagePlayer player;
	public BonusStageUtil util;
	public BonusFinger finger;
	SoundManager sound;
	
	float totaltime = 30f;
	float spwanTime = 0.12f;
	
	void Start()
	{
		sound = Singleton<SoundManager>.GetInstance;
		sound.StopBGM();

		StartCoroutine(playReadGoSound());
	}
	
	IEnumerator playReadGoSound()
	{
		yield return new WaitForSeconds(1.4f);
		sound.PlaySFX(en_effectSound.se_scratch_getItem);
	}
	
	public void BonusStageStart()
	{
		// Started by name so that ResultBonusStage can stop it with the string overload.
		StartCoroutine("SpwanZombie");
		StartCoroutine(CountLimitTime(totaltime));
		Singleton<SoundManager>.GetInstance.PlayBGM(en_effectSound.highbrow_zombie_bonus_bgm);
	}
	
	IEnumerator SpwanZombie()
	{
		// One wait object is reused, so a zombie appears about every 0.12 seconds until the
		// coroutine is stopped.
		WaitForSeconds waitSec = new WaitForSeconds(spwanTime);
				
		while(true)
		{
			yield return waitSec;
		
			BonusZombie zombie = zomiePool.GetZombie(runway);
			en_bonusZombieType zombieType = util.GetBonusZombieType();
			zombie.InitZombie(zombieType, util.GetSpeed(zombieType), util.GetHp(zombieType), util.GetRandomPosition(), util.GetSize(zombieType));
			zombie.gameObject.SetActive(true);
			zombie.ShowUpZombie();
		}
	}
	
	IEnumerator SpwanCitizen()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(2f, 4f));
			// The int overload of Random.Range excludes its upper bound, giving citizen types 0 to
			// 4.
			en_citizen citizenType = (en_citizen)Random.Range(0, 5);
			BonusCitizen citizen = citicenPool.GetCitizen(citizenType, runway);
			citizen.InitCitizen(util.GetCitizenSpwanPosition() , util.GetCitizenSpeed());
			citizen.gameObject.SetActive(true);
			citizen.StartRun();
		}
	}
	
	IEnumerator CountLimitTime(float totalTime)
	{
		WaitForSeconds waitSec = new WaitForSeconds(0.1f);
		double remaintime = totalTime;
		
		while(remaintime >= 0)
		{
			yield return waitSec;
			// Rounding to one decimal keeps repeated subtraction from drifting: 30 steps cleanly
			// to 29.9, 29.8 and so on.
			remaintime = System.Math.Round(remaintime - 0.1f, 1);
			stageUI.LimitTime(remaintime);
			
			// From 5 seconds remaining, StartAlram is called again on every 0.1-second tick.
			if(remaintime <= 5)
			{
				stageUI.StartAlram();
			}
		}
		
		stageUI.LimitTime(0);
		stageUI.StopAlram();
		ResultBonusStage ();
	}
	
	public void UnderAttackZombie(en_bonusZombieType zombieType)
	{
		//hit zombie
		player.AddGold(util.GetHalfGold());
		stageUI.GoldIncreaseAnim(util.GetNumberFormat(player.GetGold()));
	}
	
	public void KillZombie(en_bonusZombieType zombieType)
	{
		//kill zombie
		player.AddGold(util.GetGold());
		stageUI.GoldIncreaseAnim(util.GetNumberFormat(player.GetGold()));
	}
	
	void ResultBonusStage()
	{
		finger.gameObject.SetActive(false);
		StopCoroutine("SpwanZombie");
		StopCoroutine("SpwanCitizen");
		
		sound.StopBGM();
		
		stageUI.ShowResult();
	}
	
	public void EndBonusStage()
	{
		player.SaveBonusData();
		// LoadLevel replaces the current scene with the battle scene, and the battle UI scene is
		// then added on top.
		Application.LoadLevel("Battle_GAME");
		Application.LoadLevelAdditive("Battle_UI");
	}
}
