/*
 * Drives the in-game top bar: the day label, per-wave bubbles with remaining-zombie counts, gold,
 * feature badges, and animations that fly reward items into their icons. The wave methods are
 * called from outside with a 1-based wave number, and each turns it into the shared waveIndex, so
 * every wave array must be at least as long as the wave count. AnimClearDay follows a day's last
 * wave and also grants day-milestone rewards and opens dialogs. The New* methods toggle badges and
 * set the menu badge from isMenuOpen, which OnClickMenu flips. Start builds the scratch-card pool
 * that AniAddScratchCard reuses.
 */
using UnityEngine;
using System.Collections;

public class TopUIController : Singleton<TopUIController> {
	public UILabel label_day;
	public GameObject sprite_line;
    public GameObject waveParent;
    public UISprite[] waveBubble;
    public UISprite[] waveIcon;
    public UISprite[] waveIconGlow;
	public UILabel[] label_kills;
	public UISprite[] completeWaveMedal;
	public UISprite[] completeWaveMedalTwinkle;

	/// <summary>
	/// 0-based index of the wave last passed to a wave method. Each of them overwrites it from its
	/// 1-based argument, so wave 1 becomes 0.
	/// </summary>
	public int waveIndex = 0;	

	public QuickZombieButton quickZombie;

	public UILabel label_Gold;
	public TweenScale goldScale;

    public UILabel label_Diamond;
    public TweenScale invenScale;
    public GameObject inventory;
    public UIButton radioButton;
    [SerializeField] public Color[] radioColor;

    public bool isRadioOn = false;
    public GameObject broadcastRadio;

    public GameObject[] goldZombiePiece;
    public GameObject goldZombieEffect;
    public GameObject goldZombieIconCenter;

    public GameObject scratchCardParent;
    public GameObject scratchCard;
    public GameObject scratchCardEffect;
    public GameObject scratchCardCenter;

    public GameObject gunnerInfoIcon;
    public GameObject zombieWareIcon;

	public GameObject citizenItemBrain;
	public GameObject citizonItemEffect;

    public GameObject getItemEffect;


	public TweenPosition warningCitizenPosition;
	public TweenScale warningCitizenScale;

	public GameObject newCalendar;
	public GameObject newZombieLibrary;

    public GameObject newMenu;
    public GameObject newGunnerInfo;
    public GameObject newScrathCard;    
	public GameObject newZombieware;
    public GameObject newGoldZombie;

	public Transform popup3DPanel;
	public Transform popupTop;

    //Training mode
    public GameObject modeDisplay;
    public GameObject exitButton;

	private StageController stageCTR;
    private SoundManager _soundManager;
    private Player _player;

    /// <summary>
    /// Filled in Start with ConfigGame.maxScratchCard hidden copies of scratchCard.
    /// AniAddScratchCard indexes it directly, so its index must be below that count.
    /// </summary>
    public System.Collections.Generic.List<GameObject> scratchCardPool = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Seconds left in the CheckTouchDelay countdown, reset to 3 at each start. The loop rereads it
	/// on every tick.
	/// </summary>
	public float countTime = 3.0f;

    /// <summary>
    /// Normal-wave sprite set. InitWaveUISetting resets every bubble to these before it applies the
    /// boss set to the third bubble on boss days.
    /// </summary>
    private readonly string defaultWaveSpriteName = "wave_normal_bg";
    private readonly string defaultWaveIconSpriteName = "wave_normal";
    private readonly string defaultWaveIconGlowSpriteName = "wave_normal_glow";
    private readonly string defaultWaveCompleteSpriteName = "wave_normal_medal";
    private readonly string defaultWaveTwinkleSpriteName = "wave_glow";

    private readonly string bossWaveSpriteName = "wave_boss_bg";
    private readonly string bossWaveIconSpriteName = "wave_boss";
    private readonly string bossWaveIconGlowSpriteName = "wave_boss_glow";
    private readonly string bossWaveCompleteSpriteName = "wave_boss_medal";
    private readonly string bossWaveTwinkleSpriteName = "wave_glow2";


    /// <summary>
    /// Awake runs before Start, so isRadioOn is false when Start makes its first OnClickRadio call.
    /// </summary>
    private void Awake()
    {
        waveIndex = 0;
        isRadioOn = false;
        _soundManager = Singleton<SoundManager>.GetInstance;
        _player = Singleton<Player>.GetInstance;
    }

	// Use this for initialization
	private void Start () {
		stageCTR = Singleton<StageController>.GetInstance;
		// Pre-instantiates one hidden card per ConfigGame.maxScratchCard under scratchCardParent,
		// on the Popup_top layer at 0.3 scale. AniAddScratchCard then reuses these cards by index
		// instead of creating new ones.
		for(int i = 0; i < ConfigGame.maxScratchCard; ++i){
			GameObject instScratchCard = NGUITools.AddChild(scratchCardParent, scratchCard);
			instScratchCard.name = "scratchCard_" + i;
			Singleton<GameUtil>.GetInstance.SetLayerRecursively(instScratchCard, en_layer.Popup_top);
			instScratchCard.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
			instScratchCard.SetActive(false);
			scratchCardPool.Add(instScratchCard);
		}
        // Since Awake left isRadioOn false, this call takes the "on" branch. The bar moves to the
        // local origin, the button gets radioColor[1], isRadioOn becomes true, and the button
        // sound plays.
        OnClickRadio();
	}

    void OnEnable()
    {
        // The cached Player is fetched again on every enable, as well as in Awake.
        _player = Singleton<Player>.GetInstance;
    }

	public void ChangeDayLabel(int dayCount) {
		label_day.text = "DAY " + dayCount;
	}

	/// <summary>
	/// Resets and pops in each wave bubble in turn, 0.5 s apart. Each starts at 0.1 scale with an
	/// elastic scale-up to 1, an alpha tween and a bubble sound. All count labels and medals stay
	/// hidden until every bubble is shown. Then the day's boss sprites are applied and wave 1 is
	/// highlighted: enlarged to 1.2, glow shown, plain icon hidden and kill label shown.
	/// </summary>
	public IEnumerator InitWaveUISetting(int dayCount) {
        for (int i = 0; i < waveBubble.Length; i++)
        {
            waveBubble[i].transform.localScale = Vector3.one * 0.1f;
            waveBubble[i].spriteName = defaultWaveSpriteName;
            waveIcon[i].spriteName = defaultWaveIconSpriteName;
            waveIconGlow[i].spriteName = defaultWaveIconGlowSpriteName;
            completeWaveMedal[i].spriteName = defaultWaveCompleteSpriteName;
            completeWaveMedalTwinkle[i].spriteName = defaultWaveTwinkleSpriteName;
            
            // Placeholder text; UpdateZombieKillCount writes the real remaining count into the
            // same label.
            label_kills[i].text = "30";

            _soundManager.PlaySFX(en_effectSound.bubble);
            iTween.ScaleTo(waveBubble[i].gameObject, iTween.Hash("x",1.0f, "y",1.0f, "z",1.0f, "time",1.0f, "easetype",iTween.EaseType.easeOutElastic));
            TweenAlpha.Begin(waveBubble[i].gameObject, 0.1f,1.0f);
            waveBubble[i].gameObject.SetActive(true);

            waveIcon[i].gameObject.SetActive(true);
            waveIconGlow[i].gameObject.SetActive(false);

            label_kills[i].gameObject.SetActive(false);
            completeWaveMedal[i].gameObject.SetActive(false);

            yield return new WaitForSeconds(0.5f);
        }

		sprite_line.SetActive(true);

        // Boss sprites always go on index 2, so on boss days every wave array needs at least three
        // entries.
        bool isBossDay = Singleton<StageController>.GetInstance._stageInfo.GetIsBossStae(dayCount);
        if (isBossDay)
        {
            waveBubble[2].spriteName = bossWaveSpriteName;
            waveIcon[2].spriteName = bossWaveIconSpriteName;
            waveIconGlow[2].spriteName = bossWaveIconGlowSpriteName;
            completeWaveMedal[2].spriteName = bossWaveCompleteSpriteName;
            completeWaveMedalTwinkle[2].spriteName= bossWaveTwinkleSpriteName;
        }

        //Wave 1 activate
        iTween.ScaleTo(waveBubble[0].gameObject, Vector3.one * 1.2f, 0.5f);
        waveIconGlow[0].gameObject.SetActive(true);
        waveIcon[0].gameObject.SetActive(false);
        label_kills[0].gameObject.SetActive(true);

		yield return null;
		
	}


	/// <summary>
	/// Settles every earlier wave (medal shown, label and glow hidden, bubble back to scale 1) and
	/// highlights the given one. After 0.7 s the wave's icon is swapped for its kill label.
	/// Example: wave 3 gives waveIndex 2, so bubbles 0 and 1 are settled and bubble 2 grows to 1.2.
	/// </summary>
	public IEnumerator UpdateDisplayWave(int wave) {
		waveIndex = wave - 1;

        for(int i=0; i < waveIndex; i++)
        {
            label_kills[i].gameObject.SetActive(false);
            completeWaveMedal[i].gameObject.SetActive(true);

            iTween.ScaleTo(waveBubble[i].gameObject, Vector3.one, 0.1f);
            waveIconGlow[i].gameObject.SetActive(false);
        }

        iTween.ScaleTo(waveBubble[waveIndex].gameObject, Vector3.one * 1.2f, 0.5f);
        waveIconGlow[waveIndex].gameObject.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        waveIcon[waveIndex].gameObject.SetActive(false);
        label_kills[waveIndex].gameObject.SetActive(true);
        
	}

	/// <summary>
	/// Shows the zombies still left in the current wave, computed as StageController's wave total
	/// minus its kill count and clamped at 0. Example: 30 total with 12 killed shows 18, and 32
	/// kills show 0. The wave is passed by ref but only read.
	/// </summary>
	public void UpdateZombieKillCount(ref int wave) {
		waveIndex = wave - 1;
		int total_zombie = stageCTR.waveZombieCount;
		int infected_zombie = total_zombie - stageCTR.waveKillZombieCount;
		if(infected_zombie < 0) {
			infected_zombie = 0;
		}
		
		label_kills[waveIndex].text = infected_zombie.ToString();
		
	}

	/// <summary>
	/// Timed medal sequence for one wave. It hides the count and pops the medal in; after 0.7 s it
	/// flashes the twinkle for 0.15 s, shrinks the bubble back to 1 and plays the medal sound.
	/// After another 0.25 s it drops the glow, about 1.1 s in total.
	/// </summary>
	public IEnumerator AnimClearWave(int wave) {
		waveIndex = wave - 1;

		label_kills[waveIndex].gameObject.SetActive(false);

		completeWaveMedal[waveIndex].alpha = 1.0f;
		// Resetting the tween before activation makes the pop-in replay from its start each time
		// the medal is shown again.
		completeWaveMedal[waveIndex].GetComponent<TweenScale>().ResetToBeginning();
		completeWaveMedal[waveIndex].gameObject.SetActive(true);
		completeWaveMedal[waveIndex].GetComponent<TweenScale>().PlayForward();

		yield return new  WaitForSeconds(0.7f);

		completeWaveMedalTwinkle[waveIndex].gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.15f);

		completeWaveMedalTwinkle[waveIndex].gameObject.SetActive(false);
		iTween.ScaleTo(waveBubble[waveIndex].gameObject, Vector3.one, 0.5f);

		Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.medalGet);

		yield return new WaitForSeconds(0.25f);

		waveIconGlow[waveIndex].gameObject.SetActive(false);

	}

	/// <summary>
	/// Runs after a day's waves. It blows each medal up to 3x and fades its bubble out, staggered
	/// 0.2 s apart, then waits 0.8 s before the day-end steps. The steps are the time machine,
	/// milestone rewards, the coupon dialog, and the boss-kill dialog on boss days other than
	/// ConfigGame.finalDay. The caller is held until the boss-kill dialog coroutine finishes.
	/// </summary>
	public IEnumerator AnimClearDay(int day) {
		sprite_line.SetActive(false);
		
		for(int i=0; i < completeWaveMedal.Length; i++) {
			iTween.ScaleTo(completeWaveMedal[i].gameObject, Vector3.one * 3.0f, 0.7f);
			
			yield return new WaitForSeconds(0.2f);
			
			TweenAlpha.Begin(waveBubble[i].gameObject, 0.5f, 0.0f);
		} 

		yield return new WaitForSeconds(0.8f);

        // On the day before ConfigGame.timetravelDay, the time machine dialog is shown for 3 s and
        // the calendar badge is lit.
        if(day == ConfigGame.timetravelDay-1)
		{
			Singleton<DialogManager>.GetInstance.EnableTimeMachine();
			NewCalendar(true);
			yield return new WaitForSeconds(3.0f);
            Singleton<DialogManager>.GetInstance.DisableTimeMachine();

			yield return null;
		}

		//GET DAILY CONSTANT COMPENSATION
		if(_player.lastGetCompensationDay < Singleton<StageController>.GetInstance.highestDay) {
			for(int i = _player.lastGetCompensationDay; i <= Singleton<StageController>.GetInstance.highestDay; ++i) {
				if(i == 0)
					continue;
				if(i%15 == 0 || i == 365) {
					if(i > _player.lastGetCompensationDay) {

						// The achievement is looked up by name, SuccessClearDay followed by the
						// day number (for example SuccessClearDay30). Enum.Parse throws if the
						// enum has no such member.
						Singleton<GameServiceManager>.GetInstance.SetAchievement((GameServiceManager.en_achievement)System.Enum.Parse(typeof(GameServiceManager.en_achievement), "SuccessClearDay" + i));

						//zombieware
						if(_player.zwCandidate.Count > 0) {
							ZombieWareInfo zwInfo = _player.CreateCompensationZombieware();
							Singleton<DialogManager>.GetInstance.EnableClearDayItem(zwInfo, i);
							_player.AddZombieware(zwInfo);
						}
						//non zombieware only jewel
						else {
							Singleton<DialogManager>.GetInstance.EnableClearDayItem(new BigNumbers.BigNumber(300), i);
							_player.AddDiamond(new BigNumbers.BigNumber(300));
						}

						// Recorded right after each grant and before the wait, so each milestone
						// is granted once even when several are paid in one pass.
						_player.lastGetCompensationDay = i;
                        yield return StartCoroutine(CheckTouchDelay());                      
                        Singleton<DialogManager>.GetInstance.DisableClearDayItem();
					}
				}
			}
		}

		// Uses currentDay rather than the day argument. The pref check lets a CouponPopup value of
		// 1, set by OnClickEventButton, suppress this automatic coupon dialog.
		if(Singleton<StageController>.GetInstance.currentDay == ConfigGame.eventDay - 1 && PlayerPrefs.GetInt("CouponPopup") != 1) { 
			Singleton<DialogManager>.GetInstance.EnableCoupon();
		}
        if (Singleton<StageController>.GetInstance._stageInfo.GetIsBossStae(day) && day!= ConfigGame.finalDay)
        {
            yield return StartCoroutine(Singleton<DialogManager>.GetInstance.EnabledBossKillDialog());
        }
	    yield return null;
	}

	//touch delay check
	public IEnumerator CheckTouchDelay() {
		countTime = 3.0f;
		WaitForSeconds delay = new WaitForSeconds(0.1f);
		while(countTime > 0.0f) {
			countTime -= 0.1f;
			yield return delay;
		}
	}

	public void ChangeGoldLabel(int goldCount) {
		label_Gold.text = goldCount.ToString();
	}

    /// <summary>
    /// Only showing the badge plays the notice sound and updates the menu badge; hiding leaves the
    /// menu badge as it was.
    /// </summary>
    public void NewGoldZombie(bool newPiece)
    {
        if (newPiece)
        {
            newGoldZombie.SetActive(true);
            _soundManager.PlaySFX(en_effectSound.se_noti);

            SetVisibleMenuNewIcon(!isMenuOpen);
        }
        else
        {
            newGoldZombie.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the piece to goldZombiePiece slots 0 to 5 in the order Stand, Arms, Body, Face, Eyes,
    /// Brain, then animates with tweens that ignore time scale. The piece sits at _pos for 1 s and
    /// flies to its parent at full scale with the effect on. After a 2 s hold it shrinks to 0.3
    /// into goldZombieIconCenter over 1 s and is hidden. A value outside the switch skips the
    /// animation but still lights the badge.
    /// </summary>
    public IEnumerator AniGoldZombiePiece(Vector2 _pos, en_goldZombie piece)
    {
        GameObject currentPiece = null;
        switch (piece)
        {
            case en_goldZombie.Stand:
                currentPiece = goldZombiePiece[0];
                break;
            case en_goldZombie.Arms:
                currentPiece = goldZombiePiece[1];
                break;
            case en_goldZombie.Body:
                currentPiece = goldZombiePiece[2];
                break;
            case en_goldZombie.Face:
                currentPiece = goldZombiePiece[3];
                break;
            case en_goldZombie.Eyes:
                currentPiece = goldZombiePiece[4];
                break;
            case en_goldZombie.Brain:
                currentPiece = goldZombiePiece[5];
                break;
        }

        if (currentPiece != null)
        {
            
            currentPiece.transform.localPosition = _pos;
            currentPiece.SetActive(true);

            // Waits are given an absolute target of realtimeSinceStartup plus the delay, so they
            // are measured in real seconds.
            yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));

            iTween.MoveTo(currentPiece, iTween.Hash("position", currentPiece.transform.parent.position, "time", 1.0f, "ignoretimescale", true));
            iTween.ScaleTo(currentPiece, iTween.Hash("scale", Vector3.one, "ignoretimescale", true));
            goldZombieEffect.SetActive(true);
            
            _soundManager.PlaySFX(en_effectSound.bonusItem);
            
            yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2.0f));

            iTween.MoveTo(currentPiece, iTween.Hash("position", goldZombieIconCenter.transform.position, "time", 1.0f, "ignoretimescale", true));
            iTween.ScaleTo(currentPiece, iTween.Hash("scale", Vector3.one * 0.3f, "ignoretimescale", true));

            yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));

            goldZombieEffect.SetActive(false);
            currentPiece.SetActive(false);
        }

        NewGoldZombie(true);
    }

    /// <summary>
    /// The menu badge is set from isMenuOpen alone, both when showing and when hiding this badge.
    /// Nothing happens if the badge object is unassigned; NewZombieLibrary, NewScratchCard and
    /// NewZombieware follow the same pattern.
    /// </summary>
    public void NewGunnerInfo(bool isNewGunnerInfo)
    {
        if (newGunnerInfo != null)
        {
            newGunnerInfo.SetActive(isNewGunnerInfo);
            if (isNewGunnerInfo)
            {
                _soundManager.PlaySFX(en_effectSound.se_noti);
            }

            SetVisibleMenuNewIcon(!isMenuOpen);
        }
    }

    public void NewZombieLibrary(bool isNewCard)
    {
        if (newZombieLibrary != null)
        {
            newZombieLibrary.SetActive(isNewCard);
            if (isNewCard)
            {
                _soundManager.PlaySFX(en_effectSound.se_noti);
            }

            SetVisibleMenuNewIcon(!isMenuOpen);
        }
    }

    /// <summary>
    /// The calendar badge never changes the menu badge, and OnClickMenu's badge check leaves it out
    /// as well.
    /// </summary>
    public void NewCalendar(bool isNewCalendar)
    {
        if (newCalendar != null)
        {
            newCalendar.SetActive(isNewCalendar);
            if (isNewCalendar)
            {
                _soundManager.PlaySFX(en_effectSound.se_noti);
            }
        }
    }

    public void NewScratchCard(bool isNewCard)
    {
        if (newScrathCard != null)
        {
            newScrathCard.SetActive(isNewCard);
            if (isNewCard)
            {
                _soundManager.PlaySFX(en_effectSound.se_noti);
            }

            SetVisibleMenuNewIcon(!isMenuOpen);
        }
    }

    public void NewZombieware(bool isNewZombieware)
    {
        if (newZombieware != null)
        {
            newZombieware.SetActive(isNewZombieware);
            if (isNewZombieware)
            {
                _soundManager.PlaySFX(en_effectSound.se_noti);
            }

            SetVisibleMenuNewIcon(!isMenuOpen);
        }
    }

    /// <summary>
    /// Same real-time fly-in as the gold zombie piece, using pool slot index. The card sits 1 s at
    /// _pos, then flies to the pool parent at full scale while the effect's first child particle
    /// system restarts. After a 2 s hold it moves over 0.5 s into scratchCardCenter at 0.3 scale
    /// and is hidden. One card is then added to the Player's scratch-card count.
    /// </summary>
    public IEnumerator AniAddScratchCard(Vector2 _pos, int index)
    {
        scratchCardPool[index].transform.localPosition = _pos;
        // iTween.Init prepares the pooled object for tweening before it is shown and moved.
        iTween.Init(scratchCardPool[index]);
        scratchCardPool[index].SetActive(true);

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));

        iTween.MoveTo(scratchCardPool[index], iTween.Hash("position", scratchCardPool[index].transform.parent.position, "time", 1.0f, "ignoretimescale", true));
        iTween.ScaleTo(scratchCardPool[index], iTween.Hash("scale", Vector3.one, "ignoretimescale", true));

        // Turning the effect off and on restarts it even if a previous card left it active.
        scratchCardEffect.SetActive(false);     
        scratchCardEffect.SetActive(true);
        scratchCardEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

        _soundManager.PlaySFX(en_effectSound.bonusItem);

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2.0f));

        iTween.MoveTo(scratchCardPool[index], iTween.Hash("position", scratchCardCenter.transform.position, "time", 0.5f, "ignoretimescale", true));
        iTween.ScaleTo(scratchCardPool[index], iTween.Hash("scale", Vector3.one * 0.3f, "ignoretimescale", true));

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));

        scratchCardEffect.transform.GetChild(0).GetComponent<ParticleSystem>().Clear();
        scratchCardPool[index].SetActive(false);

        _player.AddScratchCard(new BigNumbers.BigNumber(1));
    }

	/// <summary>
	/// Moves the gift under popupTop and the tickle object under popup3DPanel. The gift sits 1 s at
	/// _startPos at half scale, then rises to local (0, 240) at full scale while tickle's particles
	/// play. After 2 s it eases to _endPos at 0.3 scale, local or world per isLocal. The inventory
	/// icon then pulses and the gift is hidden with its tweens stopped. Both objects stay under the
	/// popup panels afterwards.
	/// </summary>
	public IEnumerator AniGetCitizenItem(Vector2 _startPos, Vector3 _endPos, bool isLocal, GameObject giftItem, GameObject tickle) {
		giftItem.SetActive(false);
		
		giftItem.transform.parent = popupTop;

        

        tickle.transform.parent = popup3DPanel;

		giftItem.transform.localPosition = _startPos;
		giftItem.transform.localScale = Vector3.one * 0.5f;
        tickle.transform.localPosition = Vector3.zero;

		giftItem.SetActive(true);

		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));
		
		iTween.MoveTo(giftItem, iTween.Hash("position", Vector3.up * 240.0f, "islocal", true, "ignoretimescale", true));
		iTween.ScaleTo(giftItem, iTween.Hash("scale", Vector3.one,  "ignoretimescale", true));
        
        tickle.SetActive(false);
        tickle.SetActive(true);
        tickle.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
		
		_soundManager.PlaySFX(en_effectSound.bonusItem);
		
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2.0f));
		
		iTween.MoveTo(giftItem, iTween.Hash("position", _endPos, "easetype", iTween.EaseType.easeInSine, "islocal", isLocal, "ignoretimescale", true));
		iTween.ScaleTo(giftItem, iTween.Hash("scale", Vector3.one * 0.3f, "ignoretimescale", true));
		
		yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 1.0f));

		invenScale.ResetToBeginning();
		invenScale.PlayForward();
		giftItem.SetActive(false);
		iTween.Stop(giftItem);

        tickle.transform.GetChild(0).GetComponent<ParticleSystem>().Clear();
	}

	public void WarningCitizen() {
		StartCoroutine(AnimWarningCitizen());
	}

	/// <summary>
	/// Replays the position and scale tweens from their start and hides the warning 0.5 s after the
	/// position tween's duration; the scale tween's own duration is not waited on.
	/// </summary>
	IEnumerator AnimWarningCitizen() {
		warningCitizenPosition.gameObject.SetActive(true);
		warningCitizenPosition.ResetToBeginning();
		warningCitizenPosition.PlayForward();
		
		warningCitizenScale.ResetToBeginning();
		warningCitizenScale.PlayForward();
		
		yield return new WaitForSeconds(warningCitizenPosition.duration + 0.5f);
		
		warningCitizenPosition.gameObject.SetActive(false);
	}

    #region Training mode

    /// <summary>
    /// Normal mode shows the wave bubbles and quick-zombie button. Every other mode hides them and
    /// shows the mode label and exit button instead.
    /// </summary>
    public void SwtichTraningModeUI(en_mode mode)
    {
        switch (mode)
        {
            case en_mode.Normal:
                modeDisplay.SetActive(false);
                exitButton.SetActive(false);
                quickZombie.gameObject.SetActive(true);
                waveParent.SetActive(true);
                break;
            default:
                quickZombie.gameObject.SetActive(false);
                waveParent.SetActive(false);

                modeDisplay.SetActive(true);
                exitButton.SetActive(true);
                break;
        }
    }

    #endregion

    #region button
    public void OnClickSettings()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnabledSetting();
    }

    public void OnClickMyInfo()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableGunnerInfo();
    }

    /// <summary>
    /// Toggles the position of this whole object: off lifts it to local (0, 30) with radioColor[0],
    /// and on returns it to the origin with radioColor[1]. radioColor needs at least two entries.
    /// </summary>
    public void OnClickRadio()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        if (isRadioOn)
        {
            transform.localPosition = Vector3.up * 30.0f;
            radioButton.defaultColor = radioColor[0];
            isRadioOn = false;
        }
        else
        {
            transform.localPosition = Vector3.zero;
            radioButton.defaultColor = radioColor[1];
            isRadioOn = true;
        }
    }

    public void OnClickRank()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableRanking();
    }

    public void OnClickArchivement()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableAchievements();
    }

    public void OnClickZombieLibrary()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableZombieLibrary();
    }

    public void OnClickZombieWare()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableZombieWare();
    }

    public void OnClickScratchCard()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableScratchCard();
    }

    public void OnClickGoldZombie()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableGoldZombie();
    }
    #endregion

    #region inventory
    /// <summary>
    /// The inventory is visible only while the button is held; OnReleaseInven hides it again.
    /// </summary>
    public void OnPressInven()
    {           
		
        _soundManager.PlaySFX(en_effectSound.Button);
		inventory.SetActive(true);
    }

    public void OnReleaseInven()
    {
		inventory.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Before highestDay reaches ConfigGame.eventDay, only a localized notice is shown. Afterwards
    /// the CouponPopup pref is set to 1, so AnimClearDay no longer opens the coupon dialog by
    /// itself.
    /// </summary>
    public void OnClickEventButton()
    {
        if (Singleton<StageController>.GetInstance.highestDay >= ConfigGame.eventDay)
        {
            PlayerPrefs.SetInt("CouponPopup", 1);
            Singleton<DialogManager>.GetInstance.EnableCoupon();
        }
        else
        {
            Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("eventCodeNoti"));
        }
	}

    /// <summary>
    /// Read by the badge methods to decide the menu badge, and flipped by OnClickMenu only after it
    /// has used the old value.
    /// </summary>
    public bool isMenuOpen = false;
    public GameObject goldIcon;
    public UISprite menuSprite;
    public UIGrid uiGrid;
    public TweenAlpha tweenAlpha;

    /// <summary>
    /// Closing collapses the grid to a cell height of 0 and fades out. Opening spaces it at 65,
    /// fades in and resets the bottom tabs. The menu badge is then lit if any feature badge except
    /// the calendar is active in the hierarchy. repositionNow lays the grid out with the new
    /// spacing.
    /// </summary>
    public void OnClickMenu()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        if (isMenuOpen)
        {
            menuSprite.spriteName = "btn_menu1";
            uiGrid.cellHeight = 0.0f;
            tweenAlpha.PlayReverse();
        }
        else
        {
            menuSprite.spriteName = "btn_menu2";
            uiGrid.cellHeight = 65.0f;
            tweenAlpha.PlayForward();
            Singleton<BottomUIController>.GetInstance.ResetTab();
        }

        if (newZombieLibrary.activeInHierarchy || newGunnerInfo.activeInHierarchy || newScrathCard.activeInHierarchy || newZombieware.activeInHierarchy || newGoldZombie.activeInHierarchy)
            SetVisibleMenuNewIcon(true);
        else
            SetVisibleMenuNewIcon(false);

        uiGrid.repositionNow = true;
        isMenuOpen = !isMenuOpen;

        // Requests the gunner-upgrade tutorial box on every menu click, whether the menu is
        // opening or closing.
        Singleton<TutoController>.GetInstance.ShowTutoBox(en_tutoBoxType.gunnerUpgrade);

    }
    private void SetVisibleMenuNewIcon(bool visible)
    {
        newMenu.SetActive(visible);
    }

	public void OnClickPost(){
		_soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnablePostBox();
	}

	/// <summary>
	/// Opening the calendar clears its badge without touching the menu badge.
	/// </summary>
	public void OnClickCalender(){
		_soundManager.PlaySFX(en_effectSound.Button);
		Singleton<DialogManager>.GetInstance.EnableCalender();
		NewCalendar(false);

	}
}
