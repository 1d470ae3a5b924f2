/*
 * Runs the bonus stage: Start plays the intro tweens and labels, then starts either the tutorial
 * or SummonZombie. SummonZombie schedules one ZombieRun per beat and starts the music. Each zombie
 * death calls KillZombie, and the last one triggers ranking, gold and the result window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameManager : Singleton<MiniGameManager> 
{
	public int totalZombiecount;
	int killZombieCount;
	public BonusPlayer bonusPlayer;
	WaitForSeconds[] waitBeatArr;
	public TweenAlpha tweenOpenCutten;
	public TweenPosition tweenCameraPos; 
	public GameObject readyLabel;
	public GameObject goLabel;
	public GoldZombieListManager zombieListMng;
	public GoldZombieGenerator zombieGenerator;
	public DataManager datamanager;
	public BonusTutorialManager bonusTutoMng;
	public ResultBoard resultBoard;

	void Start()
	{
		InitGame();
		StartCoroutine(MinigameSequence());
	}

	void InitGame()
	{
		// This count also sets the maximum score in BonusPlayer.JudgeRank and the number of kills
		// needed to finish.
		totalZombiecount = 51;
		bonusPlayer = Singleton<BonusPlayer>.GetInstance;
	}

	IEnumerator MinigameSequence()
	{
		tweenOpenCutten.enabled = true;
		yield return new WaitForSeconds(2f);
		tweenOpenCutten.gameObject.SetActive(false);
		tweenCameraPos.enabled = true;
		yield return new WaitForSeconds(2f);
		readyLabel.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		goLabel.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		readyLabel.SetActive(false);
		goLabel.SetActive(false);

		if(!bonusTutoMng.TutorialSkip())
			StartCoroutine(bonusTutoMng.BonusTutorialProcess());
		else
			SummonZombie();
	}

	public void SummonZombie()
	{
		StartCoroutine(StartBGM());
		MakeBeatArr();
		for(int i = 0; i < waitBeatArr.Length; i++)
		{
			// All the coroutines start together, so each wait is a time from now, not a gap: the
			// first zombie appears at 1.85 s and the second at 2.59 s.
			StartCoroutine(ZombieRun(waitBeatArr[i]));
		}
	}

	IEnumerator ZombieRun(WaitForSeconds waitBeat)
	{
		yield return waitBeat;
		BonusGoldZombie zombie = zombieListMng.MoveZombieToStage();
		zombie.InitZombie();
		zombie.gameObject.SetActive(true);
		zombie.MoveZombie();
	}

	void MakeBeatArr()
	{
		float[] beatArr = new float[]{1.85f, 2.59f, 4.75f, 5.1f, 5.49f, 7.68f, 8.4f, 10.58f, 10.96f, 11.32f, 
			11.69f, 12.96f, 13.15f, 14.23f, 14.59f, 15.87f, 16.06f, 17.12f, 17.51f, 18.77f, 18.96f, 20.03f, 20.4f, 21.13f,
			21.88f, 22.23f, 22.61f, 22.96f, 23.68f, 24.4f, 25.13f, 25.51f, 25.87f, 26.59f, 27.31f, 28.05f, 28.42f, 28.6f, 28.79f, 29.51f, 
			30.22f, 30.95f, 31.32f, 31.69f, 32.42f, 33.13f, 33.32f, 33.86f, 34.25f, 34.42f, 34.59f};
		// The array is sized by totalZombiecount but filled from beatArr, so the 51 beats must
		// stay equal to totalZombiecount.
		waitBeatArr = new WaitForSeconds[totalZombiecount];
		for(int i = 0; i < beatArr.Length; i++)
		{
			waitBeatArr[i] = new WaitForSeconds(beatArr[i]);
		}
	}

	IEnumerator StartBGM()
	{
		// The music starts 4.2 s after summoning begins, apart from the zombie timers.
		yield return new WaitForSeconds(4.2f);
		Singleton<SoundManager>.GetInstance.PlayBGM(en_effectSound.highbrow_zombie_bonus_bgm);
	}

	public void KillZombie()
	{
		killZombieCount++;
		if(killZombieCount >= totalZombiecount)
		{
			Singleton<SoundManager>.GetInstance.StopBGM();
			Singleton<GradeLabelController>.GetInstance.SetVisibleComboLabel(false);
			// JudgeRank must come first, because SetTotalGold reads the rankPercent it sets.
			bonusPlayer.JudgeRank();
			bonusPlayer.SetTotalGold(bonusPlayer.totalGradeNumArr);
			resultBoard.resultWindow.SetActive(true);
		}
	}

	public void EndBonusStage()
	{
		datamanager.SaveDataSet();
		// Replaces the current scene with Battle_GAME, then adds Battle_UI on top.
		Application.LoadLevel("Battle_GAME");

		Application.LoadLevelAdditive("Battle_UI");
	}
}
