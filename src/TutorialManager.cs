/*
 * Runs the first-battle tutorial as a sequence of phases held in tutPhase. TutorialProcess plays
 * the stage-change cutscene, loads the cave background, spawns the tutorial zombie and starts the
 * finger hint. TutorialZombieDie, OnClickGunnerTab and OnClickGunnerUpgrade then each move the
 * finger to the next target and advance the phase. OnClickCloseButton finishes the sequence
 * through ClearTutorial.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : Singleton<TutorialManager>
{
	public bool						isScratchCard;
	public bool						isDNA;

	public	TutorialUI				tutoUICompo;

	public GameObject				tutorialZombie;
	public bool						isDeadTutorialZombie;

	public bool						isTutorial;

	public	enum en_tutoPhase
	{
		fingerSlice,
		clickGunnerTab,
		clickGunnerUpgrade,
		clickClose,
	}

	public	en_tutoPhase			tutPhase;

	private readonly int			NOT_CLEAR_TUTORIAL = 0;
	private readonly int			CLEAR_TUTORIAL = 1;
	private readonly string			TUTORIAL_CLEAR_KEY = "battleTutoSkip";


	void Awake()
	{
		tutoUICompo = GetComponent<TutorialUI>();
		isDeadTutorialZombie = false;
		// isTutorial starts true on every load. isClearTutorial is a separate check against the
		// stored flag.
		isTutorial = true;
	}

	void Start () {
	
		AllData load = GameManager.GetInstance.loadObject;
		if(load != null)
		{
			isScratchCard = load.tutorialData.isScratchCard;
			isDNA = load.tutorialData.isDNA;
		}
		else
		{
			isScratchCard = false;
			isDNA = false;
		}
	}

	public bool isClearTutorial()
	{
		// Reports not cleared when the stored value is 0 or when ConfigGame.clearTutorial is set,
		// so that setting overrides a stored 1. For example, a stored 1 with the setting false
		// gives true.
		if(EncryptedPlayerPrefs.GetInt(TUTORIAL_CLEAR_KEY) == NOT_CLEAR_TUTORIAL || ConfigGame.clearTutorial)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public IEnumerator TutorialProcess()
	{
		tutoUICompo.SetVisibleTopUI(false);

		// The Finger flag and cave background are set between the two halves of the cutscene.
		yield return StartCoroutine(DialogManager.GetInstance.cutSceneCtrl.ChangeStageAndDay());

		Finger.GetInstance.isTutorial = isTutorial; 
		BackgroundManager.GetInstance.LoadBG(en_bgType.Cave);

		yield return StartCoroutine(DialogManager.GetInstance.cutSceneCtrl.ChangeStageAndDay_End());

		tutoUICompo.SetClickableTabButton(false);
		
		tutorialZombie.SetActive(true);
		tutorialZombie.GetComponent<TutorialZombie>().InitTutorialZombie();
		tutorialZombie.GetComponent<TutorialZombie>().ShowUpZombie();


		StartCoroutine(tutoUICompo.MoveTutoFinger());

		tutPhase = en_tutoPhase.fingerSlice;
	}


	public void TutorialZombieDie()
	{
		isDeadTutorialZombie = true;
		Player.GetInstance.AddGold(50L, false);

		// Only tab index 0 stays clickable, so the gunner tab is the one allowed next step.
		tutoUICompo.SetClickableTabButtonIndex(0);
		tutoUICompo.IndicateFinger(tutoUICompo.gunnerTabButton, Vector3.forward * 150.0f);
		tutPhase = en_tutoPhase.clickGunnerTab;
	}


	public void OnClickGunnerTab()
	{
		// Tab clicks made outside the tutorial, or before the zombie has died, leave the phase
		// unchanged.
		if(isTutorial && tutPhase == en_tutoPhase.clickGunnerTab)
		{
			tutoUICompo.SetClickableTabButton(false);
			tutoUICompo.SetClickableGunner(false);
			tutoUICompo.gunnerUpgradeButton = GameObject.Find("GunnerUpgradeItem/ItemButton").transform;
			tutoUICompo.IndicateFinger(tutoUICompo.gunnerUpgradeButton, Vector3.back * 20.0f);

			tutPhase = en_tutoPhase.clickGunnerUpgrade;
		}
	}
	public void OnClickGunnerUpgrade()
	{
		if(isTutorial)
		{
			// The finger is reparented under UIPopup_top and placed on the close sprite. The close
			// sprite's collider is enabled so that it can receive the click handled by
			// OnClickCloseButton.
			Transform close = GameObject.Find("CharacterTab").transform.FindChild("Title/Sprite_close");
			tutoUICompo.tutoFinger.SetActive(false);
			tutoUICompo.tutoFinger.transform.parent = GameObject.Find("UIPopup_top").transform;
			tutoUICompo.tutoFinger.transform.position = close.position;
			tutoUICompo.tutoFinger.SetActive(true);
			close.GetComponent<BoxCollider>().enabled = true;
		
			tutPhase = en_tutoPhase.clickClose;
		}
	}

	public void OnClickCloseButton()
	{
		if(isTutorial && tutPhase == en_tutoPhase.clickClose)
		{
			ClearTutorial();
			DestoryTutorial();
		}
	}

	void ClearTutorial()
	{
		tutoUICompo.tutoFinger.SetActive(false);
		tutoUICompo.SetClickableTabButton(true);
		tutoUICompo.SetClickableGunner(true);
		tutoUICompo.SetVisibleTopUI(true);
		
		// Stores 1, which makes isClearTutorial return true on later checks unless
		// ConfigGame.clearTutorial is set.
		EncryptedPlayerPrefs.SetInt(TUTORIAL_CLEAR_KEY, CLEAR_TUTORIAL);

		// One chained assignment turns off both this manager's tutorial flag and Finger's.
		Finger.GetInstance.isTutorial = isTutorial = false;
		StageController.GetInstance.StartGame();
	}

	public void DestoryTutorial()
	{
	}
}
