/*
 * Runs the day-and-wave loop of a zombie stage. It keeps day, wave, spawn and kill counters,
 * spawns zombies in order from the day's spawn sequence, and decides when a wave or a day is
 * cleared. StartGame starts the SpawnZombie and CheckStage coroutines. CheckStage polls once a
 * second and starts ClearWave, which either readies the next wave and calls StartGame again or
 * runs ClearDay, which leads on to NextDay or the ending. Every new-game, load, restart and
 * clear-ticket path resets the same counters and then runs ReadyDay before ReadyWave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;
using UnityEngine;

public class StageController : Singleton<StageController>
{
	/// <summary>
	/// Only NextDay raises it; Rebirth sends currentDay back to 1 but leaves this value alone.
	/// </summary>
	public int highestDay;

	public int currentDay;

	/// <summary>
	/// Index into listSpawnSeq of the next zombie to spawn, counted over the whole day rather than
	/// per wave; SpawnZombie subtracts earlier waves' sizes from it to resume partway through a
	/// wave.
	/// </summary>
	public int zombieSpawnCount;

	public int currentWave;

	/// <summary>
	/// Kills over the whole day; ClearWave compares it with zombieTotalCount to decide between the
	/// next wave and ClearDay.
	/// </summary>
	public int killZombieCount;

	/// <summary>
	/// Kills in the current wave, zeroed by ClearWave; if it falls short of waveZombieCount,
	/// ClearWave spawns the missing zombies through SpawnExtraZombie.
	/// </summary>
	public int waveKillZombieCount;

	/// <summary>
	/// One entry per zombie of the day, handed to ZombiePool in order; UseClearTicket also reads
	/// each entry's "zombieGold" key.
	/// </summary>
	public List<Dictionary<string, object>> listSpawnSeq;

	public bool isBossDead;

	public Dictionary<string, bool> achievement;

	/// <summary>
	/// ClearWave and UseClearTicket reset it to false; if it is still false when ClearDay runs, the
	/// no-damage-day achievement is counted.
	/// </summary>
	public bool isHitDay;

	/// <summary>
	/// Set only when SpawnZombie's loop ends; CheckStage clears a normal wave only when this is
	/// true and the stage list is empty.
	/// </summary>
	public bool isWaveSpawnComplete;

	public en_mode gameMode;

	public int ratingVersion;

	public int dayWaveCount;

	/// <summary>
	/// ReadyDay sets it from stage data, but SpawnZombie and SpawnExtraZombie overwrite it with a
	/// random delay before each spawn.
	/// </summary>
	public float zombieSpawnInterval;

	public int zombieTotalCount;

	public StageInfo _stageInfo;

	public TopUIController _topUIController;

	public ZombieController _zombieController;

	/// <summary>
	/// Set by ClearWave, BossKill and UseClearTicket to end the spawn loop; SpawnZombie sets it
	/// back to false each time it starts.
	/// </summary>
	public bool spawnStop;

	public int waveZombieCount;

	private Camera cameraUI;

	private Player _player;

	private TargetZombiePool tzPool;

	/// <summary>
	/// Fresh-game defaults; SetLoadData_Day overwrites these counters from saved data.
	/// </summary>
	private void Start()
	{
		_player = Singleton<Player>.GetInstance;
		currentDay = ConfigGame.initDay;
		currentWave = ConfigGame.initWave;
		highestDay = currentDay;
		killZombieCount = 0;
		waveKillZombieCount = 0;
		zombieSpawnCount = 0;
		isBossDead = false;
		spawnStop = false;
		achievement = new Dictionary<string, bool>();
		isHitDay = false;
		isWaveSpawnComplete = false;
		cameraUI = GameObject.Find("UICamera").GetComponent<Camera>();
		_stageInfo = GetComponent<StageInfo>();
		_topUIController = Singleton<TopUIController>.GetInstance;
		_zombieController = Singleton<ZombieController>.GetInstance;
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
	}

	/// <summary>
	/// Restores the saved counters, then rebuilds the day and wave setup; listSpawnSeq and
	/// achievement take the loaded objects by reference, so they share them with loadObject.
	/// </summary>
	public IEnumerator SetLoadData_Day()
	{
		AllData loadObject = Singleton<GameManager>.GetInstance.loadObject;
		highestDay = loadObject.stageData.highestDay;
		currentDay = loadObject.stageData.day;
		currentWave = loadObject.stageData.currentWave;
		zombieSpawnCount = loadObject.stageData.zombieSpawnCount;
		killZombieCount = loadObject.stageData.killZombieCount;
		waveKillZombieCount = loadObject.stageData.waveKillZombieCount;
		listSpawnSeq = loadObject.stageData.listSpawnSeq;
		isBossDead = loadObject.stageData.isBossDead;
		achievement = loadObject.stageData.achievement;
		isHitDay = loadObject.stageData.isHitDay;
		isWaveSpawnComplete = loadObject.stageData.isWaveSpawnComplete;
		gameMode = loadObject.stageData.gameMode;
		ratingVersion = loadObject.stageData.ratingVersion;
		// Day and wave setup must run before restored zombies are added. ReadyWave saves the game,
		// so the game is saved again once they are restored.
		yield return StartCoroutine(ReadyDay());
		yield return StartCoroutine(ReadyWave());
		LoadSavedZombie();
		Singleton<GameManager>.GetInstance.SaveCurrentData();
		Singleton<BackgroundManager>.GetInstance.LoadBG(_stageInfo.GetBGName(currentDay));
	}

	/// <summary>
	/// Each saved record needs "zombieType" and "zombieNumber"; type "BoyZombie" with number 2
	/// loads "3DModelPrefab/Zombies/BoyZombie/BoyZombie2". Both zombie lists get one entry per
	/// record, so they stay in step.
	/// </summary>
	private void LoadSavedZombie()
	{
		AllData loadObject = Singleton<GameManager>.GetInstance.loadObject;
		for (int i = 0; i < loadObject.stageData.listStageZombie.Count; i++)
		{
			string zombieType = Convert.ToString(loadObject.stageData.listStageZombie[i]["zombieType"]);
			int zombieNumber = Convert.ToInt32(loadObject.stageData.listStageZombie[i]["zombieNumber"]);
			GameObject zombieObject = UnityEngine.Object.Instantiate(Resources.Load("3DModelPrefab/Zombies/" + zombieType + "/" + zombieType + zombieNumber) as GameObject);
			zombieObject.transform.parent = _zombieController.stageZombieTrans;
			zombieObject.transform.localPosition = Vector3.zero;
			zombieObject.GetComponent<Zombie>().InitZombie(loadObject.stageData.listStageZombie[i]);
			_zombieController.ListStageZombiesCompo.Add(zombieObject.GetComponent<Zombie>());
			_zombieController.ListStageZombies.Add(zombieObject.transform);
			// InitZombie leaves it immortal, as a spawn does until ZombieMoveStart.
			StartCoroutine(ZombieMoveStart(zombieObject.GetComponent<Zombie>()));
		}
	}

	public IEnumerator ReadyDay()
	{
		// The stage's interval is scaled by the quick-zombie speed multiplier.
		zombieSpawnInterval = _stageInfo.GetSpawnInterval(currentDay) * QuickZombieButton.advenceSpawnSpeed;
		zombieTotalCount = _stageInfo.GetTotalZombieCount(currentDay);
		dayWaveCount = _stageInfo.GetWaveCount(currentDay);
		_topUIController.ChangeDayLabel(currentDay);
		yield return StartCoroutine(_topUIController.InitWaveUISetting(currentDay));
	}

	public IEnumerator ReadyWave()
	{
		// Sets the size of the wave that SpawnZombie, ClearWave and SpawnExtraZombie work against.
		waveZombieCount = _stageInfo.GetWaveZombieCount(currentWave);
		yield return StartCoroutine(_topUIController.UpdateDisplayWave(currentWave));
		// currentWave is passed by ref, so this UI call can change it.
		_topUIController.UpdateZombieKillCount(ref currentWave);
		Singleton<GameManager>.GetInstance.SaveCurrentData();
	}

	public void StartGame()
	{
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);
		// When play resumes in wave 2 or 3 with fewer spawns than that wave's start, both counters
		// jump to it and earlier spawns count as kills; if GetWaveZombieCount(3) is 15 and only 20
		// have spawned in wave 3, both become 30.
		if (currentWave == 2 && zombieSpawnCount < _stageInfo.GetWaveZombieCount(2))
		{
			zombieSpawnCount = _stageInfo.GetWaveZombieCount(2);
			killZombieCount = zombieSpawnCount;
		}
		else if (currentWave == 3 && zombieSpawnCount < _stageInfo.GetWaveZombieCount(3) * 2)
		{
			zombieSpawnCount = _stageInfo.GetWaveZombieCount(3) * 2;
			killZombieCount = zombieSpawnCount;
		}
		// Stopping the string-started SpawnZombie first keeps two spawn loops from running at once
		// when StartGame is called again.
		StopCoroutine("SpawnZombie");
		StartCoroutine("SpawnZombie");
		StartCoroutine("CheckStage");
	}

	public void Rebirth()
	{
		currentDay = 1;
		killZombieCount = 0;
		waveKillZombieCount = 0;
		zombieSpawnCount = 0;
		currentWave = 1;
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		spawnStop = false;
		// Ends the spawn and check loops; zombies already on stage and highestDay are left as they
		// are.
		StopAllCoroutines();
	}

	private IEnumerator CheckStage()
	{
		WaitForSeconds waitSec = new WaitForSeconds(1f);
		while (true)
		{
			// The boss test comes first, so a boss day clears as soon as the boss dies even while
			// other zombies remain; ClearWave then kills them.
			if (isBossDead && _stageInfo.GetIsBossStae(currentDay))
			{
				Singleton<BottomUIController>.GetInstance.ResetTab();
				yield return StartCoroutine(ClearWave());
			}
			else if (isWaveSpawnComplete && _zombieController.ListStageZombies.Count <= 0)
			{
				if (currentWave == 3)
				{
					// A cleared third wave forces the day total, so ClearWave goes on to ClearDay.
					killZombieCount = zombieTotalCount;
				}
				yield return StartCoroutine(ClearWave());
			}
			yield return waitSec;
		}
	}

	/// <summary>
	/// Runs as its own coroutine, so stopping CheckStage here does not end it; StartGame starts a
	/// fresh CheckStage for the next wave.
	/// </summary>
	private IEnumerator ClearWave()
	{
		spawnStop = true;
		yield return null;
		StopCoroutine("SpawnZombie");
		isWaveSpawnComplete = false;
		isHitDay = false;
		StopCoroutine("CheckStage");
		if (_stageInfo.GetIsBossStae(currentDay) && isBossDead)
		{
			Zombie[] stageZombies = _zombieController.ListStageZombiesCompo.ToArray();
			for (int i = 0; i < stageZombies.Length; i++)
			{
				stageZombies[i].currentHealthPoint = 0L;
				StartCoroutine(stageZombies[i].Death());
			}
		}
		yield return StartCoroutine(_topUIController.AnimClearWave(currentWave));
		// With a wave of 20 and 17 kills, three extra zombies are spawned before moving on; this
		// is skipped once the boss is dead.
		if (waveZombieCount - waveKillZombieCount > 0 && !isBossDead)
		{
			yield return StartCoroutine(SpawnExtraZombie());
		}
		waveKillZombieCount = 0;
		// The wave number never passes the day's wave count.
		if (currentWave < dayWaveCount)
		{
			currentWave++;
		}
		if (_stageInfo.GetIsBossStae(currentDay) && isBossDead)
		{
			Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.bossKillCount, 1L);
			yield return StartCoroutine(ClearDay());
		}
		else if (killZombieCount >= zombieTotalCount)
		{
			yield return StartCoroutine(ClearDay());
		}
		else
		{
			// Neither a boss kill nor enough kills for the day, so the next wave is set up and
			// spawning restarts.
			yield return StartCoroutine(ReadyWave());
			StartGame();
		}
	}

	/// <summary>
	/// NextDay is started without waiting, so this coroutine ends while the next day loads.
	/// </summary>
	private IEnumerator ClearDay()
	{
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);
		if (!isHitDay)
		{
			Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.noDamageDayCount, 1L);
		}
		yield return StartCoroutine(_topUIController.AnimClearDay(currentDay));
		GC.Collect();
		yield return null;
		if (currentDay >= ConfigGame.finalDay)
		{
			yield return StartCoroutine(Singleton<EndingController>.GetInstance.StartFirstEndingCut());
		}
		else
		{
			StartCoroutine(NextDay());
		}
	}

	/// <summary>
	/// Rebuilds the current day from wave 1 and reloads its zombie objects; unlike NextDay it does
	/// not call StartGame.
	/// </summary>
	public IEnumerator RestartDay()
	{
		_zombieController.ClearStageZombie();
		currentWave = 1;
		zombieSpawnCount = 0;
		killZombieCount = 0;
		waveKillZombieCount = 0;
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		isBossDead = false;
		spawnStop = false;
		isWaveSpawnComplete = false;
		yield return StartCoroutine(ReadyDay());
		yield return StartCoroutine(ReadyWave());
		Singleton<GameManager>.GetInstance.SaveCurrentData();
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());
	}

	/// <summary>
	/// Sets the counters to the start of the given wave, matching the values StartGame checks; any
	/// wave other than 1 to 3 keeps the previous counts.
	/// </summary>
	public IEnumerator RestartWave(int wave)
	{
		_zombieController.ClearStageZombie();
		currentWave = wave;
		if (currentWave == 1)
		{
			zombieSpawnCount = 0;
			killZombieCount = 0;
		}
		else if (currentWave == 2)
		{
			zombieSpawnCount = _stageInfo.GetWaveZombieCount(2);
			killZombieCount = zombieSpawnCount;
		}
		else if (currentWave == 3)
		{
			zombieSpawnCount = _stageInfo.GetWaveZombieCount(3) * 2;
			killZombieCount = zombieSpawnCount;
		}
		waveKillZombieCount = 0;
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		isBossDead = false;
		spawnStop = false;
		isWaveSpawnComplete = false;
		yield return StartCoroutine(ReadyDay());
		yield return StartCoroutine(ReadyWave());
		Singleton<GameManager>.GetInstance.SaveCurrentData();
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());
	}

	/// <summary>
	/// The day is clamped to finalDay. The cut scene and background change play after a boss day,
	/// on day 1 and on the final day.
	/// </summary>
	public IEnumerator NextDay()
	{
		currentDay++;
		if (currentDay >= ConfigGame.finalDay)
		{
			currentDay = ConfigGame.finalDay;
		}
		if (_stageInfo.GetIsBossStae(currentDay - 1) || currentDay == 1 || currentDay == ConfigGame.finalDay)
		{
			yield return StartCoroutine(Singleton<DialogManager>.GetInstance.cutSceneCtrl.ChangeStageAndDay());
			Singleton<BackgroundManager>.GetInstance.LoadBG(_stageInfo.GetBGName(currentDay));
		}
		_zombieController.ClearStageZombie();
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());
		if (_stageInfo.GetIsBossStae(currentDay - 1) || currentDay == 1 || currentDay == ConfigGame.finalDay)
		{
			yield return StartCoroutine(Singleton<DialogManager>.GetInstance.cutSceneCtrl.ChangeStageAndDay_End());
		}
		if (highestDay < currentDay)
		{
			highestDay = currentDay;
		}
		// Counters reset only after the new day's zombie objects are loaded; ReadyDay and
		// ReadyWave then run before StartGame.
		killZombieCount = 0;
		waveKillZombieCount = 0;
		zombieSpawnCount = 0;
		currentWave = 1;
		isBossDead = false;
		spawnStop = false;
		yield return StartCoroutine(ReadyDay());
		yield return StartCoroutine(ReadyWave());
		StartGame();
		Singleton<CalendarManager>.GetInstance.UpdateCalendarInfo();
	}

	/// <summary>
	/// Resumes a wave from its saved position: in wave 2 with wave 1 sized 10 and 13 spawned, the
	/// loop starts at k = 3. A start index at or beyond the wave size restarts the wave at 0.
	/// </summary>
	private IEnumerator SpawnZombie()
	{
		spawnStop = false;
		int prevWaveZombieCount = 0;
		for (int i = 1; i < currentWave; i++)
		{
			prevWaveZombieCount += _stageInfo.GetWaveZombieCount(i);
		}
		int initCount = zombieSpawnCount - prevWaveZombieCount;
		if (initCount >= waveZombieCount)
		{
			initCount = 0;
		}
		// Zombies already on stage are reactivated and set moving before any new spawn.
		for (int j = 0; j < _zombieController.ListStageZombiesCompo.Count; j++)
		{
			_zombieController.ListStageZombiesCompo[j].gameObject.SetActive(true);
			_zombieController.ListStageZombiesCompo[j].MoveZombie();
		}
		if (isWaveSpawnComplete)
		{
			yield break;
		}
		int citizenIDX = -1;
		// With citizenProbability percent chance, one index in the wave is picked and a citizen
		// appears right after that zombie; an index below the resume point gives no citizen.
		if (UnityEngine.Random.Range(0, 100) < ConfigGame.citizenProbability)
		{
			citizenIDX = UnityEngine.Random.Range(0, waveZombieCount);
		}
		for (int k = initCount; k < waveZombieCount; k++)
		{
			zombieSpawnInterval = UnityEngine.Random.Range(0.1f, 3f) * QuickZombieButton.advenceSpawnSpeed;
			yield return new WaitForSeconds(zombieSpawnInterval);
			if (spawnStop || isBossDead)
			{
				break;
			}
			// Running out of spawn entries ends the loop, and the wave still counts as fully
			// spawned.
			if (zombieSpawnCount >= listSpawnSeq.Count)
			{
				break;
			}
			Transform zombieTransform = Singleton<ZombiePool>.GetInstance.GetPoolZombie(listSpawnSeq[zombieSpawnCount]);
			Zombie zombie = zombieTransform.GetComponent<Zombie>();
			zombieSpawnCount++;
			yield return StartCoroutine(PrepareZombie(zombieTransform, zombie));
			StartCoroutine(ZombieMoveStart(zombie));
			Singleton<DialogManager>.GetInstance.DisableBlackBG();
			// If the wave was stopped during PrepareZombie, the zombie just placed is killed at
			// once.
			if (spawnStop)
			{
				zombie.currentHealthPoint = 0L;
				StartCoroutine(zombie.Death());
				break;
			}
			if (citizenIDX != -1 && k == citizenIDX)
			{
				Singleton<CitizenManager>.GetInstance.SpwanCitizen((en_citizen)UnityEngine.Random.Range(0, 5));
			}
			// Shows the tutorial only for the first zombie on day 1, and only when the loop starts
			// from 0.
			if (currentDay == 1 && k == 0)
			{
				Singleton<TutoController>.GetInstance.ShowTutoBox(en_tutoBoxType.radio);
			}
		}
		isWaveSpawnComplete = true;
	}

	/// <summary>
	/// Extra zombies come from the end of listSpawnSeq: with three extras it uses indexes Count-3,
	/// Count-2 and Count-1.
	/// </summary>
	private IEnumerator SpawnExtraZombie()
	{
		int extraSpawnCount = waveZombieCount - waveKillZombieCount;
		waveKillZombieCount = waveZombieCount - extraSpawnCount;
		_topUIController.UpdateZombieKillCount(ref currentWave);
		for (int i = 0; i < extraSpawnCount; i++)
		{
			Transform zombieTransform = Singleton<ZombiePool>.GetInstance.GetPoolZombie(listSpawnSeq[listSpawnSeq.Count - (extraSpawnCount - i)]);
			Zombie zombie = zombieTransform.GetComponent<Zombie>();
			yield return StartCoroutine(PrepareZombie(zombieTransform, zombie));
			StartCoroutine(ZombieMoveStart(zombie));
			zombieSpawnInterval = UnityEngine.Random.Range(0.1f, 3f) * QuickZombieButton.advenceSpawnSpeed;
			yield return new WaitForSeconds(zombieSpawnInterval);
		}
	}

	/// <summary>
	/// The zombie stays in die state until ZombieMoveStart sets it walking. A normal zombie appears
	/// at a random spot within the configured x and z range. A boss first hides dialogs and the top
	/// UI, resets game speed, plays the warning, waits five seconds, then restores the UI and the
	/// previous speed index.
	/// </summary>
	private IEnumerator PrepareZombie(Transform zombieTransform, Zombie zombie)
	{
		zombie.zombieState = en_zombieAnimation.die;
		zombieTransform.parent = _zombieController.transform;
		zombie.zombiePlace = Zombie.en_palce.stage;
		if (!zombie.isBoss)
		{
			float x = UnityEngine.Random.Range(-ConfigGame.x_maxPosition, ConfigGame.x_maxPosition);
			float z = UnityEngine.Random.Range(-ConfigGame.z_randPosition, ConfigGame.z_randPosition);
			zombieTransform.transform.localPosition = new Vector3(x, 0f, z);
			zombieTransform.gameObject.SetActive(true);
			zombie.ShowUpZombie();
		}
		else
		{
			Singleton<DialogManager>.GetInstance.EnableBlackBG();
			yield return new WaitForSeconds(0.5f);
			Singleton<DialogManager>.GetInstance.AllDisableDialog();
			Singleton<BottomUIController>.GetInstance.ResetTab();
			int beforeSpeed = _topUIController.quickZombie.CurrentSpeedIndex;
			_topUIController.quickZombie.ResetSpeed();
			TopUIOff();
			zombieTransform.transform.localPosition = Vector3.zero;
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(BossWarning(zombie));
			yield return new WaitForSeconds(0.3f);
			zombieTransform.gameObject.SetActive(true);
			zombie.ShowUpZombie();
			Singleton<Finger>.GetInstance.EnableFinger(false);
			yield return new WaitForSeconds(5f);
			TopUION();
			Singleton<Finger>.GetInstance.EnableFinger(true);
			_topUIController.quickZombie.CurrentSpeedIndex = beforeSpeed;
		}
	}

	/// <summary>
	/// A one-second pause before the zombie can be hit and can move; a zombie that has been
	/// destroyed, or any zombie once the boss is dead, is left unchanged.
	/// </summary>
	private IEnumerator ZombieMoveStart(Zombie zombie)
	{
		yield return new WaitForSeconds(1f);
		if (zombie != null && !isBossDead)
		{
			zombie.GetComponent<SphereCollider>().enabled = true;
			zombie.moveSpeed = zombie.rawSpeed;
			zombie.zombieState = en_zombieAnimation.walk;
			zombie.MoveZombie();
			Vector3 localPosition = zombie.transform.localPosition;
			localPosition.y = 0f;
			zombie.transform.localPosition = localPosition;
			zombie.isImmortal = false;
		}
	}

	private IEnumerator BossWarning(Zombie boss)
	{
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(false);
		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_boss_warning);
		Singleton<DialogManager>.GetInstance.EnableBossWarning();
		// Uses the second TweenPosition on the main camera, so at least two must be present. It
		// plays forward over one second and back over half a second.
		TweenPosition[] tp = Camera.main.GetComponents<TweenPosition>();
		tp[1].duration = 1f;
		tp[1].PlayForward();
		yield return new WaitForSeconds(1.5f);
		// Pauses the boss walk animation for one second, then restores its earlier speed.
		float rowSpeed = boss.zombieAnim["walk"].speed;
		boss.zombieAnim["walk"].speed = 0f;
		yield return new WaitForSeconds(1f);
		boss.zombieAnim["walk"].speed = rowSpeed;
		yield return new WaitForSeconds(1.5f);
		Singleton<DialogManager>.GetInstance.dialog_bossWarning.GetComponent<Animator>().SetTrigger("WarningEnd");
		yield return new WaitForSeconds(0.3f);
		tp[1].duration = 0.5f;
		tp[1].PlayReverse();
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble(true);
	}

	/// <summary>
	/// CheckStage and the spawn loops read these flags to end the wave.
	/// </summary>
	public void BossKill()
	{
		spawnStop = true;
		isBossDead = true;
		Singleton<CitizenManager>.GetInstance.KillCitizen();
	}

	public void KillZombie()
	{
		killZombieCount++;
		waveKillZombieCount++;
		_topUIController.UpdateZombieKillCount(ref currentWave);
		Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.killCount, 1L);
	}

	/// <summary>
	/// Pays gold for today's zombies not yet spawned and counts them as kills. Each skipped day
	/// after today adds 90 times its first default zombie's gold, and that sum is then multiplied
	/// by five. With jumpDays 3, days +1 and +2 pay 450 times their zombie gold in all. Each boss
	/// day from today onward grants 25 DNA to a random gunner.
	/// </summary>
	public IEnumerator UseClearTicket(int jumpDays)
	{
		StopCoroutine("CheckStage");
		spawnStop = true;
		_zombieController.ClearStageZombie();
		BigNumber stageGold = 0L;
		for (int i = zombieSpawnCount; i < listSpawnSeq.Count; i++)
		{
			stageGold += (BigNumber)listSpawnSeq[i]["zombieGold"].ToString();
		}
		_player.AddGold(stageGold, false);
		Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.killCount, listSpawnSeq.Count - zombieSpawnCount);
		BigNumber rewardGold = 0L;
		for (int j = 1; j < jumpDays; j++)
		{
			BigNumber oneDayRewardGold = _stageInfo.GetZombieGold(currentDay + j, _stageInfo.GetDefaultZombieType(currentDay + j)[0]);
			rewardGold += oneDayRewardGold * 90;
		}
		_player.AddGold(rewardGold * 5, false);
		for (int k = 0; k < jumpDays; k++)
		{
			if (_stageInfo.GetIsBossStae(currentDay + k))
			{
				_player.AddDNA((en_gunners)UnityEngine.Random.Range(0, 5), 25L);
			}
		}
		currentDay += jumpDays;
		currentWave = 1;
		killZombieCount = 0;
		waveKillZombieCount = 0;
		zombieSpawnCount = 0;
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		isBossDead = false;
		isWaveSpawnComplete = false;
		isHitDay = false;
		yield return StartCoroutine(ReadyDay());
		yield return StartCoroutine(ReadyWave());
		Singleton<BackgroundManager>.GetInstance.LoadBG(_stageInfo.GetBGName(currentDay));
		listSpawnSeq = _stageInfo.GetZombieList(currentDay);
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());
		StartGame();
		Singleton<CalendarManager>.GetInstance.UpdateCalendarInfo();
	}

	/// <summary>
	/// Spawns target zombies forever, one every half second, pausing while 12 or more are on stage.
	/// Each gives a tenth of a BoyZombie's gold and has half its HP. tzPool is set here, so
	/// PushAllTargetZombieToPool depends on this having started.
	/// </summary>
	public IEnumerator SpawnTargetZombie()
	{
		tzPool = Singleton<TargetZombiePool>.GetInstance;
		WaitForSeconds waitSec = new WaitForSeconds(0.5f);
		BigNumber gold = _stageInfo.GetZombieGold(currentDay, en_zombieType.BoyZombie);
		gold *= 0.10000000149011612;
		BigNumber hp = _stageInfo.GetZombieHp(currentDay, en_zombieType.BoyZombie);
		hp *= 0.5;
		while (true)
		{
			GameObject target = tzPool.PopObject();
			TargetZombie comp = target.GetComponent<TargetZombie>();
			target.transform.parent = _zombieController.transform;
			_zombieController.ListStageZombies.Add(target.transform);
			_zombieController.ListStageZombiesCompo.Add(target.GetComponent<Zombie>());
			comp.InitTargetZombie(gold, hp);
			comp.MoveZombie();
			yield return waitSec;
			while (_zombieController.ListStageZombies.Count >= 12)
			{
				yield return waitSec;
			}
		}
	}

	public void PushAllTargetZombieToPool()
	{
		TargetZombie[] targetZombies = _zombieController.transform.GetComponentsInChildren<TargetZombie>();
		for (int i = 0; i < targetZombies.Length; i++)
		{
			tzPool.PushObject(targetZombies[i].gameObject);
		}
	}

	public void TopUION()
	{
		// TopUIOff and TopUION are used as a pair by PrepareZombie to hide and then show the top
		// UI during a boss entrance.
		cameraUI.cullingMask = 4128;
	}

	public void TopUIOff()
	{
		cameraUI.cullingMask = 4096;
	}
}
