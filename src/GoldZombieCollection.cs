/*
 * Shows the golden zombie piece collection panel and pauses the game while it is open. On enable
 * it fills the day, difficulty and slash level labels from the StageController and Finger
 * singletons, then shows the collected pieces from the player's goldZombieCollection flags and
 * tells TopUIController whether the set is complete. Once all pieces are held, the button takes
 * the "on" colour, and clicking it clears the collection, counts an achievement, saves and loads
 * the bonus scene. OnDisable sets normal game speed again.
 */
using UnityEngine;
using System;


public class GoldZombieCollection : MonoBehaviour
{
    public GameObject[] pieceList;
    public GameObject enableGold;   // OnState(on)
    public GameObject disableGold;  // OffState(off)
    public UISprite buttonSprite;
    public UILabel GoldZombieText;
    public UILabel GoldenZombieButtonText;
    /// <summary>
    /// Indexed by en_collectionStatus, so entry 0 is the off colour and entry 1 is the on colour.
    /// </summary>
    public Color[] buttonColor;
    /// <summary>
    /// Two labels that both get the same "DAY n" text. Entry 0 is shown while collecting and entry
    /// 1 only when the collection is complete.
    /// </summary>
    public UILabel[] dayLabel;
    public UILabel slashLevel;
    /// <summary>
    /// Indexed by en_difficulty, so it needs five markers in very_easy to hell order.
    /// </summary>
    public GameObject[] difficultyArray;

    private Player _player;
    private BoxCollider _buttonColider;
    private StageController _stageController;

    /// <summary>
    /// Its values are used directly as indices into buttonColor.
    /// </summary>
    enum en_collectionStatus
    {
        off,
        on,
    }

    enum en_difficulty
    {
        very_easy,
        easy,
        normal,
        hard,
        hell,
    }

    void Awake()
    {
        _player = Singleton<Player>.GetInstance;
        _buttonColider = buttonSprite.GetComponent<BoxCollider>();
    }

    void OnEnable()
    {
        // Fetched on every enable, before UpdateSlashInfo reads currentDay from it.
        _stageController = Singleton<StageController>.GetInstance;

        UpdateSlashInfo();
        UpdateZombiePieceUI();
        
        if (_player.goldZombieCollection == en_goldZombie.All) {
            Singleton<TopUIController>.GetInstance.NewGoldZombie(true);
        } else {
            Singleton<TopUIController>.GetInstance.NewGoldZombie(false);
        }
        // Freezes scaled time while the panel is open. OnDisable undoes this.
        Time.timeScale = 0;

        
    }


    void UpdateSlashInfo()
    {
        // Any exception in this block is caught and ignored. A failure partway leaves the labels
        // set before it updated and the rest unchanged.
        try {
            dayLabel[0].text = "DAY " + _stageController.currentDay.ToString();
            dayLabel[1].text = "DAY " + _stageController.currentDay.ToString();
            // Monster cash for the day is 5 × 1.4^(day − 1), passed through an integer string. Day
            // 1 gives 5 × 1 = 5.
            BigNumbers.BigNumber bnCashDayIncrement = (BigNumbers.BigNumber)1.4;
            BigNumbers.BigNumber bnCurrentStageMonsterCash = (BigNumbers.BigNumber)5
                                            * bnCashDayIncrement.Pow(_stageController.currentDay - 1);
            BigNumbers.BigNumber bnCurrentStageMonsterCashWithInt = ((BigNumbers.BigNumber)bnCurrentStageMonsterCash.ToIntString());

            BigNumbers.BigNumber bnCurrentAttackPoint = Singleton<Finger>.GetInstance.currentAttackPoint;
            // Estimated hits: one tenth of the day's monster cash divided by the current attack
            // point. Day 1 with attack 0.2 gives 0.5 / 0.2 = 2.5, which selects the easy marker.
            BigNumbers.BigNumber bnCurrentStageGoldZombieSize = ((bnCurrentStageMonsterCashWithInt * 0.1f) / bnCurrentAttackPoint);

            // All markers are hidden first so that exactly one is active after the threshold
            // chain.
            for( int i = 0; i < difficultyArray.Length; i++ ) {
                difficultyArray[i].SetActive(false);
            }
            // Buckets the hit count, with one threshold for each step from 2 to 5 hits.
            if( bnCurrentStageGoldZombieSize < 2 ) {
                difficultyArray[(int)en_difficulty.very_easy].SetActive(true);
            } else if( bnCurrentStageGoldZombieSize < 3 ) {
                difficultyArray[(int)en_difficulty.easy].SetActive(true);
            } else if( bnCurrentStageGoldZombieSize < 4 ) {
                difficultyArray[(int)en_difficulty.normal].SetActive(true);
            } else if( bnCurrentStageGoldZombieSize < 5 ) {
                difficultyArray[(int)en_difficulty.hard].SetActive(true);
            } else {
                difficultyArray[(int)en_difficulty.hell].SetActive(true);
            }

            slashLevel.text = "LV." + Singleton<Finger>.GetInstance.level.ToString();
        }
        catch (Exception) {

        }
    }

    void UpdateZombiePieceUI()
    {
        // j walks pieceList in step with the flag values other than None and All, so pieceList
        // order must follow the order Enum.GetValues returns them in.
        int j = 0;
        // Picks one of the messages goldenZombieMSG_1 to _20. The upper bound of the int
        // Random.Range is exclusive.
        string GoldZombieMSG = Localization.Get("goldenZombieMSG_" + UnityEngine.Random.Range(1, 21));
        string collectedPieces = Localization.Get("goldenZombieCollectedPieces");
        string bonusStage = Localization.Get("bonusStage");

        // There are three cases: no pieces, the full set (All), and any partial set of flags.
        if (_player.goldZombieCollection == en_goldZombie.None) {
            for (int i = 0; i < pieceList.Length; i++) {
                pieceList[i].SetActive(false);
            }
            enableGold.SetActive(false);
            disableGold.SetActive(true);

            buttonSprite.color = buttonColor[(int)en_collectionStatus.off];
            buttonSprite.GetComponent<UIButton>().defaultColor = buttonColor[(int)en_collectionStatus.off];

            GoldZombieText.text = GoldZombieMSG;
            // NGUI markup: [ff0000] colours the count red and [-] ends the colour.
            GoldenZombieButtonText.text = collectedPieces + " [ff0000]0[-]/6";
            dayLabel[1].gameObject.SetActive(false);
            dayLabel[0].gameObject.SetActive(true);
        }
        else if (_player.goldZombieCollection == en_goldZombie.All) {
            for (int i = 0; i < pieceList.Length; i++) {
                pieceList[i].SetActive(true);
            }
            disableGold.SetActive(false);
            enableGold.SetActive(true);

            buttonSprite.color = buttonColor[(int)en_collectionStatus.on];
            buttonSprite.GetComponent<UIButton>().defaultColor = buttonColor[(int)en_collectionStatus.on];

            GoldZombieText.text = GoldZombieMSG;
            GoldenZombieButtonText.text = bonusStage;
            dayLabel[0].gameObject.SetActive(false);
            dayLabel[1].gameObject.SetActive(true);
        }
        else {
            enableGold.SetActive(false);
            disableGold.SetActive(true);

            int counter = 0;
            // Each flag value other than None and All stands for one piece and is tested with a
            // bitwise AND. With two flags held, counter ends at 2 and the label reads "2 / 6".
            foreach (en_goldZombie type in Enum.GetValues(typeof(en_goldZombie))) {
                if (type != en_goldZombie.None && type != en_goldZombie.All) {
                    if ((_player.goldZombieCollection & type) == type) {
                        pieceList[j++].SetActive(true);
                        counter++;
                    }
                    else {
                        pieceList[j++].SetActive(false);
                    }
                }
            }

            GoldZombieText.text = GoldZombieMSG;
            GoldenZombieButtonText.text = collectedPieces + " [ff0000]" + counter + "[-] / 6";
            dayLabel[1].gameObject.SetActive(false);
            dayLabel[0].gameObject.SetActive(true);

        }
    }

    public void OnClickEnterBonusStage()
    {
        _buttonColider.enabled = false;

        // Only a complete collection enters the bonus stage. Otherwise the click only toggles the
        // collider off and on.
        if (_player.goldZombieCollection == en_goldZombie.All) {
            // The collection is reset before SaveCurrentData, so the saved data no longer holds
            // the pieces.
            _player.goldZombieCollection = en_goldZombie.None;
            Singleton<AchievementsManager>.GetInstance.AddCount(en_achievememtId.bonusStage, 1);
            Singleton<GameManager>.GetInstance.SaveCurrentData();
            // Loads the scene by name, so a scene with this exact name must be in the build.
            Application.LoadLevel("BonusStage2");
        }

        _buttonColider.enabled = true;

    }

    void OnDisable()
    {
        // Undoes the timeScale = 0 set in OnEnable.
        Time.timeScale = ConfigGame.gameSpeed_normal;
    }
}
