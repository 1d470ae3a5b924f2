using System.Collections;
using UnityEngine;

/// <summary>
/// Start of the battle scene. Awake reads the save; Start waits for the network, the server login
/// and the version check, hands the data to every part of the game in order and starts the day
/// (or the first-battle tutorial). The game is saved when it is paused or quit.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	// 불러온 저장 데이터 (새 게임이면 초기값)
	public AllData loadObject;

	private bool isNewGame;
	// Set once the save is handed out: until then (e.g. at the update dialog) nothing is saved over it.
	private bool isLoaded;

	void Awake()
	{
		// Read in Awake so the other components' Start (AdManager, TutorialManager) sees the save.
		// A new game gets blank sections here and its full data in Start.
		loadObject = Singleton<GameDataManager>.GetInstance.Load();
		isNewGame = (loadObject == null);
		if (isNewGame)
		{
			loadObject = new AllData();
		}
	}

	void Start()
	{
		StartCoroutine(StartBattle());
	}

	IEnumerator StartBattle()
	{
		// One frame, so every component of both battle scenes has run its own Start first.
		yield return null;

		yield return StartCoroutine(Singleton<NetworkManager>.GetInstance.CheckConnection());
		yield return StartCoroutine(Singleton<PlayFabZombieServer>.GetInstance.LoginWait());
		yield return StartCoroutine(Singleton<UpdateVersionManager>.GetInstance.VersionCheck());

		if (isNewGame)
		{
			// 새 게임: the components now hold ConfigGame's init values (Player.Awake,
			// StageController.Start), so the new-game data is taken from them.
			loadObject.UpdateData();
		}

		// Everything that the first save (ReadyWave inside SetLoadData_Day) writes back must be
		// loaded before it.
		Player player = Singleton<Player>.GetInstance;
		player.SetLoadData_Player();
		Singleton<AchievementsManager>.GetInstance.SetLoadData_Achievements();
		Singleton<PostManager>.GetInstance.SetReadList(loadObject.stageData.readPostList);
		Singleton<SkillMana>.GetInstance.InitMana();
		// 저장된 마나 복원
		Singleton<SkillMana>.GetInstance.SetCurentMana(float.Parse(loadObject.stageData.currentMana));

		StageController stageCtrl = Singleton<StageController>.GetInstance;
		isLoaded = true;
		yield return StartCoroutine(stageCtrl.SetLoadData_Day());
		yield return StartCoroutine(Singleton<ContentLoader>.GetInstance.LoadZombieObj());
		Singleton<CalendarManager>.GetInstance.InitCalendar();
		// The bottom tabs' "new" badges start once the wallet and the levels are loaded.
		foreach (TabController tab in FindObjectsOfType(typeof(TabController)))
			tab.InitTabController();

		Singleton<NoticeManager>.GetInstance.InitNotice();
		yield return StartCoroutine(Singleton<NoticeManager>.GetInstance.ShowNoticePopup());

		// 오프라인 보상
		player.rewardCompo.RewardProc();

		TutorialManager tutorial = Singleton<TutorialManager>.GetInstance;
		// Awake sets isTutorial; a cleared tutorial must not catch the tab and upgrade clicks.
		if (tutorial.isClearTutorial())
			tutorial.isTutorial = false;
		if (stageCtrl.gameMode == en_mode.TraningMode)
		{
			// A game saved in training mode goes back to it (the one call without the effect).
			StartCoroutine(player.StartTraningMode(false));
		}
		else if (tutorial.isClearTutorial())
		{
			stageCtrl.StartGame();
		}
		else
		{
			// The tutorial starts the game itself when it is cleared.
			StartCoroutine(tutorial.TutorialProcess());
		}
	}

	void Update()
	{
		// 뒤로가기: the back key closes the top dialog, or asks to exit when none is open.
		if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<DialogManager>.GetInstance.BackPressDialog())
		{
			Singleton<DialogManager>.GetInstance.EnableExitDialog();
		}
	}

	public void SaveCurrentData()
	{
		// GameDataManager.Save builds the data from the game's current state (AllData.UpdateData).
		if (isLoaded)
			Singleton<GameDataManager>.GetInstance.Save();
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			SaveCurrentData();
		}
	}

	void OnApplicationQuit()
	{
		SaveCurrentData();
	}
}
