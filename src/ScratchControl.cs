/*
 * Runs one scratch card: it rolls a hidden reward, lets the player rub a cover texture away with
 * the mouse, and pays out the reward when the player confirms. ResetCovering copies a cover
 * texture into a fresh Texture2D and, when normal cards remain, rolls a level and a reward kind
 * into _compensationType and _compensationCount. Update raycasts the pointer onto the card, paints
 * brush-coloured circles into that copy and recomputes how much alpha is left; the first time at
 * least 1% is gone, one card is consumed. Confirm, or disabling after a card is used, calls
 * GiveCompensation, and after an animation ResetCovering prepares the next card.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;

public class ScratchControl : MonoBehaviour
{
    //카메라 오브젝트 -- (임시오브젝트)
    public Camera currentCamera;

    //스크래치 카드 수 -- (임시오브젝트)
    public UILabel label_numberOfScratchCard;

    public GameObject infoPopup;
    public GameObject scratchImageObj;
    public GameObject confirmButton;
    public GameObject exitButton;
    public GameObject ItemImageObj;
    public UITable ItemTable;
    public UISprite sprite_icon;
    public UILabel item_count;
    public Texture2D[] currentTexture;
    public Renderer currentRender;

    public Color brush;
    public UISlider useScratchCardCount;
    public UILabel label_useScratchCardCount;
    public GameObject premiumScratchCardButton;

    public Transform scratchEffect_tr;
    public ParticleSystem scratchEffect_particle;
    public GameObject zw_effect;

    public GameObject zw_info;
    public UISprite sprite_zwIcon;
    public UILabel label_zwTitle;
    public UILabel label_zwOption;
    public UILabel label_zwType;
    public UILabel label_zwDesc;

    //-- Compensation Count
    private en_scratchCardType _compensationType;
    /// <summary>
    /// Amount of the rolled reward; together with _compensationType it is set by a MakeCompensation
    /// method and read by GiveCompensation.
    /// </summary>
    private BigNumber _compensationCount;
    //--------------------------------
    #region <<Debug>>
    public enum RefreshRate
    {
        _10_FPS = 10,
        _20_FPS = 20,
        _30_FPS = 30,
        _40_FPS = 40,
        _50_FPS = 50,
        _60_FPS = 60
    }

    public bool interpolateMovement = true;
    public RefreshRate refreshRate = RefreshRate._60_FPS;
    /// <summary>
    /// Longest pointer jump, in texture pixels, that is still joined by a line of circles, and also
    /// the cap on steps per interpolation.
    /// </summary>
    [Range(10, 500), SerializeField]
    int maxCycleByInterpolation = 100;  //Total Count
    [Range(1f, 10f), SerializeField]
    int alphaCheckPrecision = 5;
    //--------------------
    [ReadOnly]
    public readonly int maxUseCardCount = 10;
    public float ScratchCompleted
    {
        get { return scratchCompleted; }
    }
    /// <summary>
    /// Pixels of the source cover texture; besides seeding tex, their count is the denominator in
    /// updatePercentage.
    /// </summary>
    private Color32[] data;
    /// <summary>
    /// Working copy that is painted on; ResetCovering replaces it and destroys the previous copy.
    /// </summary>
    private Texture2D tex;

    private float timer;
    private Vector2 oldPosition;
    #endregion

    [SerializeField] private float scratchCompleted;
    /// <summary>
    /// 0 means a card with a rolled reward is loaded and can be scratched; 1 means no card, and
    /// Update ignores input.
    /// </summary>
    private int currentIdx = 0;

    //P. 확률테이블[꽝, 스크래치카드, 마나포션, 다이아, 소탕권, DNA]
    private readonly float[] PROBABILITY = { 0f, 500f, 2000f, 2000f, 2500f, 3000f };
    #region <<Cache>>
    private Player _player;
    private ConfigGame _configGame;
    private bool isUsedCard = false;
    private bool isGetItem = false;
    private BoxCollider _confirmButtonCol;

    private int _tex_width, _tex_height;
    RaycastHit hit;

    int countTest;
    #endregion
    /// <summary>
    /// Relies on OnEnable having run ResetCovering first, which Unity does before Start, so tex
    /// already exists when its size is cached for Circle.
    /// </summary>
    void Start()
    {
        _confirmButtonCol = confirmButton.GetComponent<BoxCollider>();

        isUsedCard = false;
        isGetItem = false;
        oldPosition = Vector2.zero;
        timer = 0.0F;
        // Cached once; Circle clamps against these sizes, not against the texture it is given.
        _tex_height = tex.height;
        _tex_width = tex.width;
    }

    void OnEnable()
    {
        if (_player == null)
            _player = Singleton<Player>.GetInstance;
        if (_configGame == null)
            _configGame = Singleton<ConfigGame>.GetInstance;

        // Order matters: the counts are shown before ResetCovering rolls a reward, and
        // ResetCovering creates tex before anything paints.
        UpdateNumberOfScratchCard();
        UpdateUseScratchCardCount();
        ResetCovering();

        scratchImageObj.SetActive(true);
        ItemImageObj.SetActive(true);

        scratchEffect_particle.gameObject.SetActive(false);
    }

    void Update()
    {
        //현재 스크래치 카드가 가리고 있는 Layer에 적중한 경우 [Loop]카드를 긁고 있는 중이고 맨 낙위에 위치함.
        if (currentIdx == 0 && !infoPopup.activeInHierarchy)
        {
            // Unscaled time keeps the paint rate independent of Time.timeScale.
            timer += Time.unscaledDeltaTime;

            if (Input.GetMouseButton(0))
            {
                // RaycastHit.textureCoord is only filled in for MeshCollider hits. UV times
                // texture size gives the pixel: UV (0.5, 0.25) on a 256×256 texture is pixel (128,
                // 64).
                if (Physics.Raycast(currentCamera.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    try
                    {
                        if (hit.collider.gameObject == scratchImageObj)
                        {
                            // Without interpolation, each frame paints a point at once, but the
                            // upload and percentage still wait for the timer.
                            if (!interpolateMovement)
                                scratch(Vector2.right * (hit.textureCoord.x * tex.width) + Vector2.up * (hit.textureCoord.y * tex.height));

                            // At 60 FPS this fires once timer exceeds 1/60 ≈ 0.0167 s, so the
                            // costly Apply and alpha scan run at most at that rate.
                            if (timer > 1f / (int)refreshRate)
                            {
                                if (interpolateMovement)
                                {
                                    scratch(Vector2.right * (hit.textureCoord.x * tex.width) + Vector2.up * (hit.textureCoord.y * tex.height));
                                }

                                //set percentage
                                updatePercentage();
                                tex.Apply();

                                timer = 0;
                            }
                        }
                    }catch { }
                }
                
            }
        }
    }

    //--------------------------------------------------
    // 1 << Update UI >>
    //--------------------------------------------------
    void UpdateNumberOfScratchCard()
    {
        BigNumber normalScratchCard = _player.normalScratchCard;
        // NGUI colour tags: green when cards remain, red at zero or below.
        if (normalScratchCard > 0) {
            label_numberOfScratchCard.text = "[00ff00]" + normalScratchCard.ToIntString () + "[-]";
        } else {                
            label_numberOfScratchCard.text = "[ff0000]" + normalScratchCard.ToIntString () + "[-]";
        }
    }

    void UpdateButton()
    {
        BigNumber normalScratchCard = _player.normalScratchCard;
        // The confirm button stays hidden until updatePercentage finds that the card has been
        // used.
        confirmButton.SetActive(false);
    }
    //--------------------------------------------------
    // - << //Update UI >>
    //--------------------------------------------------

    //--------------------------------------------------
    // 2 << ResetCovering Function >>
    //--------------------------------------------------
    public void ResetCovering()
    {
        // A fresh card may be swapped for the premium one again; updatePercentage hides this
        // button once scratching starts.
        premiumScratchCardButton.SetActive(true);

        //-->Update Number
        UpdateNumberOfScratchCard();
 
        // The reward is rolled now, before any scratching, so it is fixed while the cover is
        // rubbed off.
        if (_player.normalScratchCard > 0)
        {
            //-->Init Compensation
            InitCompensation();
            CompensationScratchCard();

            currentIdx = 0;            
        }
        else
        {
            // With no cards left, the second texture is loaded and Update will not scratch it.
            currentIdx = 1;
        }

        //-->Update Button
        UpdateButton();

        //-->Update Image
        data = currentTexture[currentIdx].GetPixels32();

        // Painting goes into a new texture copy, so the source assets in currentTexture are never
        // changed.
        Texture2D tmpTexture = new Texture2D(currentTexture[currentIdx].width, currentTexture[currentIdx].height);
        tmpTexture.SetPixels32(data);
        currentRender.material.SetTexture(0, tmpTexture);
        // The old copy is destroyed because Unity does not free runtime-created textures on its
        // own.
        if (tex != null)
            Destroy(tex);
        tex = tmpTexture;
        tex.Apply();

        // Both flags reset so that the next scratch consumes a card and OnDisable knows no reward
        // is owed yet.
        isUsedCard = false;
        isGetItem = false;
    }
    //--------------------------------------------------
    // - << //ResetCoverring Function >
    //--------------------------------------------------
    
    //-->without Button
    public void ScratchCardPress()
    {

    }

    //--------------------------------------------------
    // 2 << updatePercentage Function >>
    //--------------------------------------------------
    public void updatePercentage()
    {        
        Color32[] pixels = tex.GetPixels32();
        float numColor = 0;

        // Sums alpha over every alphaCheckPrecision-th pixel; fully covered pixels add 255 each
        // and scratched ones add their brush alpha.
        for (int i = 0; i < pixels.Length; i += alphaCheckPrecision)
        {
            //-->Calculate the remaining alpha.
            //-->a(lpha)
            numColor += pixels[i].a;

        }

        // Fraction scratched. Example: 10,000 pixels with stride 5 gives a full-cover sum of 255 ×
        // 2,000 = 510,000; a measured 459,000 gives 1 − 0.9 = 0.1.
        scratchCompleted = 1f - (numColor / (255L * data.Length / alphaCheckPrecision));

        //-->Use Scratch Card
        if (isUsedCard == false && ScratchCompleted >= 0.01f)
        {
            premiumScratchCardButton.SetActive(false);

            isUsedCard = true;
            _player.UseScratchCard(1);
            exitButton.SetActive(false);
            confirmButton.SetActive(true);
            
            Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_drag);

        }
    }

    //--------------------------------------------------
    // 2 << UpdateUseScratchCardCount Function >>
    //--------------------------------------------------
    void UpdateUseScratchCardCount () {

        //-->Update UI
        useScratchCardCount.value = float.Parse (_player.normalScratchCardUseCount.ToIntString ()) / maxUseCardCount;
        label_useScratchCardCount.text = _player.normalScratchCardUseCount.ToIntString () + "/" + maxUseCardCount;

        //-->Give Premium Scratch Card
        if (int.Parse (_player.normalScratchCardUseCount.ToIntString ()) == maxUseCardCount) {
            StartCoroutine (CompensationUseScratchCard ());
        }
    }

    IEnumerator CompensationUseScratchCard()
    {
        _player.AddPremiumScratchCard(1);

        Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("scratch_GetNormalCompensation"));
        // Resetting before the recursive call stops the equality check above from firing again.
        _player.normalScratchCardUseCount = 0;
        UpdateUseScratchCardCount();

        yield return null;
    }
    //--------------------------------------------------
    // - << //UpdateUseScratchCardCount >>
    //--------------------------------------------------
    //-->Use Function
    void ClearImage()
    {
        // Paints the whole cover with the brush colour, the same one Circle uses, so the card
        // looks fully scratched before the reward animates.
        currentIdx = 1;
        
        Color[] pixels = tex.GetPixels();
        Color[] newImage = new Color[pixels.Length];

        for (int i = 0; i < newImage.Length; i++)
        {
            newImage[i] = brush;
        }
        tex.SetPixels(newImage);
        tex.Apply();

        currentIdx = 0;
    }
    //--------------------------------------------------
    // 2 << Compensation Function >>
    //--------------------------------------------------
    //---------------------------
    // (01) Init Compensation
    //---------------------------
    void InitCompensation()
    {
        _compensationType = en_scratchCardType.none;
        _compensationCount = 0;
    }
    //---------------------------
    // (02) Give Compensation
    //---------------------------

    void GiveCompensation()
    {
        // Pays _compensationCount of the rolled kind to the player; none and zombieware add
        // nothing, but isGetItem is still set so OnDisable will not pay again.
        switch (_compensationType)
        {
            case en_scratchCardType.none:
                break;
            case en_scratchCardType.gold:
                _player.AddGold(_compensationCount, false);
                break;
            case en_scratchCardType.clearTicket:
                _player.AddClearTicket(_compensationCount);
                break;
            case en_scratchCardType.diamond:
                _player.AddDiamond(_compensationCount);
                break;
            case en_scratchCardType.manapotion:
                _player.AddManaPotion(_compensationCount);
                break;
            case en_scratchCardType.scratchCard:
                _player.AddScratchCard(_compensationCount);
                break;
            case en_scratchCardType.goldZombiePiece:
                _player.AddGoldZombiePiece(_compensationCount);
                break;
            case en_scratchCardType.zombieBrain:
                _player.AddZombieBrain(_compensationCount);
                break;
            case en_scratchCardType.dna_dan:
                _player.AddDNA(en_gunners.DoctorDan, _compensationCount);
                break;
            case en_scratchCardType.dna_larry:
                _player.AddDNA(en_gunners.LumberjackLarry, _compensationCount);
                break;
            case en_scratchCardType.dna_phil:
                _player.AddDNA(en_gunners.FamerPhil, _compensationCount);
                break;
            case en_scratchCardType.dna_chelsey:
                _player.AddDNA(en_gunners.CheerleaderChelsey, _compensationCount);
                break;
            case en_scratchCardType.dna_ben:
                _player.AddDNA(en_gunners.BabyBen, _compensationCount);
                break;
            case en_scratchCardType.zombieware:
                break;
            default:
                break;
        }
        isGetItem = true;
    }

    //---------------------------
    // (03) Give Scratch Card Compensation
    //---------------------------
    public void CompensationScratchCard()
    {
        // Shows the reward under the cover and removes any leftover iTween components, so a new
        // roll starts at scale 1 with right pivot.
        ItemTable.gameObject.SetActive(true);

        item_count.gameObject.SetActive (true);

        iTween.Init(sprite_icon.gameObject);
        iTween[] itweens = sprite_icon.GetComponents<iTween>();
        for(int i = 0 ; i < itweens.Length; ++i)
        {
            Destroy(itweens[i]);
        }

        sprite_icon.transform.localScale = Vector3.one;

        sprite_icon.pivot = UIWidget.Pivot.Right;

        //variaty 최적화
        var rand = UnityEngine.Random.Range(0, 10000);
        var level = 0;
        if (rand < 1)
        {
            level = 10;
        }
        else if (rand < 10)
        {
            level = 9;
        }
        else if (rand < 60)
        {
            level = 8;
        }
        else if (rand < 140)
        {
            level = 7;
        }
        else if (rand < 400)
        {
            level = 6;
        }
        else if (rand < 800)
        {
            level = 5;
        }
        else if (rand < 2600)
        {
            level = 4;
        }
        else if (rand < 4800)
        {
            level = 3;
        }
        else if (rand < 8000)
        {
            level = 2;
        }
        else
        {
            level = 1;
        }

        // Kind is picked from the cumulative PROBABILITY weights: 0–499 scratch card (5%),
        // 500–2499 mana potion (20%), 2500–4499 diamond (20%), 4500–6999 clear ticket (25%),
        // 7000–9999 DNA (30%).
        var rand2 = UnityEngine.Random.Range(0, 10000);
        if (rand2 < PROBABILITY[0])
            Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_win);
        else if (rand2 < PROBABILITY[0] + PROBABILITY[1])
            MakeCompensationScratchCard(level);
        else if (rand2 < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2])
            MakeCompensationManapotion(level);
        else if (rand2 < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2] + PROBABILITY[3])
            MakeCompensationDiamond(level);
        else if (rand2 < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2] + PROBABILITY[3] + PROBABILITY[4])
            MakeCompensationClearTicket(level);
        else
            MakeCompensationGunnerDNA(level);

        // Asks NGUI's table to lay out the icon and count again now that their content has
        // changed.
        ItemTable.repositionNow = true;
    }

    void MakeCompensationGold(int compensationLevel)
    {
        _compensationType = en_scratchCardType.gold;
        sprite_icon.spriteName = ("icon_coin");

        BigNumber _PARAMETER_REWARD_GOLD_RATE = 2;
        BigNumber baseGold = Singleton<StageController>.GetInstance._stageInfo.GetBaseGold(Singleton<StageController>.GetInstance.currentDay);
        // Doubles per level: level 3 pays 2³ = 8 times the base gold of the current day.
        _compensationCount = baseGold * _PARAMETER_REWARD_GOLD_RATE.Pow(compensationLevel);

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationClearTicket(int compensationLevel)
    {
        _compensationType = en_scratchCardType.clearTicket;
        sprite_icon.spriteName = ("icon_sweep");
        // One ticket per level, so the count ranges from 1 to 10.
        _compensationCount = compensationLevel;

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationDiamond(int compensationLevel)
    {
        _compensationType = en_scratchCardType.diamond;
        sprite_icon.spriteName = ("icon_diamond");
        // Level plus two: level 1 gives 3 diamonds and level 10 gives 12.
        _compensationCount = compensationLevel + 2;
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationManapotion(int compensationLevel)
    {
        _compensationType = en_scratchCardType.manapotion;
        sprite_icon.spriteName = ("mana_potion");
        // Roughly half the level: level 1 → 0.6 → 1, level 2 → 1.1 → 1, level 3 → 1.6 → 2, level
        // 10 → 5.1 → 5.
        _compensationCount = Mathf.Round(compensationLevel * 0.5f + 0.1f);

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationScratchCard(int compensationLevel)
    {
        _compensationType = en_scratchCardType.scratchCard;
        sprite_icon.spriteName = ("icon_scratchCard2");
        BigNumber _PARAMETER_REWARD_NORMAL_SCRATCHCARD_RATE = 1.26;
        // 1.26 to the level, then Round(0): level 1 is 1.26 → 1, level 3 is about 2.0004 → 2,
        // level 10 is about 10.09 → 10.
        _compensationCount = _PARAMETER_REWARD_NORMAL_SCRATCHCARD_RATE.Pow(compensationLevel).Round(0);

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationZombieBrain(int compensationLevel)
    {
        _compensationType = en_scratchCardType.zombieBrain;
        sprite_icon.spriteName = ("icon_brain");
        BigNumber _PARAMETER_REWARD_BRAIN_RATE = 1.26;
        _compensationCount = _PARAMETER_REWARD_BRAIN_RATE.Pow(compensationLevel).Round(0);

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationGunnerDNA(int compensationLevel)
    {            
        // One of five gunners with equal odds; the enum name doubles as the sprite name.
        int rand = UnityEngine.Random.Range(0, 5);

        switch (rand)
        {
            case 0:
                _compensationType = en_scratchCardType.dna_dan;
                sprite_icon.spriteName = (en_scratchCardType.dna_dan.ToString());
                break;
            case 1:
                _compensationType = en_scratchCardType.dna_larry;
                sprite_icon.spriteName = (en_scratchCardType.dna_larry.ToString());
                break;
            case 2:
                _compensationType = en_scratchCardType.dna_phil;
                sprite_icon.spriteName = (en_scratchCardType.dna_phil.ToString());
                break;
            case 3:
                _compensationType = en_scratchCardType.dna_chelsey;
                sprite_icon.spriteName = (en_scratchCardType.dna_chelsey.ToString());
                break;
            case 4:
                _compensationType = en_scratchCardType.dna_ben;
                sprite_icon.spriteName = (en_scratchCardType.dna_ben.ToString());
                break;
            default:
                _compensationType = en_scratchCardType.dna_dan;
                sprite_icon.spriteName = (en_scratchCardType.dna_dan.ToString());
                break;
        }

        BigNumber _PARAMETER_REWARD_DNA_RATE = 1.26;
        _compensationCount = _PARAMETER_REWARD_DNA_RATE.Pow(compensationLevel).Round(0);

        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationGoldZombiePiece(int compensationLevel)
    {
        _compensationType = en_scratchCardType.goldZombiePiece;

        List<en_goldZombie> unownedPieces = new List<en_goldZombie>();
        foreach (en_goldZombie z in Enum.GetValues(typeof(en_goldZombie)))
        {
            // A piece counts as unowned when its flag bits are not all set in the collection; the
            // All value is skipped.
            if ((z != en_goldZombie.All) && ((_player.goldZombieCollection & z) != z))
            {
                unownedPieces.Add(z);
            }
        }

        // General Variable Value
        int _randZombieIndex = UnityEngine.Random.Range(0, unownedPieces.Count);
        // The stored count is the piece's position among the enum values, which also picks the
        // statue sprite.
        int stateIndex = System.Array.IndexOf(Enum.GetValues(typeof(en_goldZombie)), unownedPieces[_randZombieIndex]);

        sprite_icon.spriteName = ("icon_statue2_" + stateIndex + "_i");
        _compensationCount = stateIndex;

        item_count.text = "x1";
    }
    //-- Scratch Card Info Popup
    //---------------------------
    // (04) Scratch Card Info
    //---------------------------
    public void OnClickInfo()
    {
        // One depth above this panel, so the popup draws over the card.
        infoPopup.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
        infoPopup.SetActive(true);
    }

    public void OnClickCloseInfo()
    {
        if (infoPopup != null)
        {
            infoPopup.SetActive(false);
        }
    }

    //---------------------------
    // (05) <<On Click Confirm Button>>
    //---------------------------
    public void OnClickConfirmButton()
    {
        // GiveCompensation sets isGetItem, so the OnDisable fallback will not pay this reward a
        // second time.
        GiveCompensation();
        Singleton<GameManager>.GetInstance.SaveCurrentData ();
        UpdateUseScratchCardCount();
        UpdateNumberOfScratchCard();
        confirmButton.SetActive(false);

        // The animation and the reset of the next card run over later frames; exit returns only
        // when they finish.
        StartCoroutine(ConfirmItemGet());
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.Effect_ButtonTab);
        
        currentRender.gameObject.SetActive(true);
    }

    public IEnumerator ConfirmItemGet () {
        //-- animation for get item
        yield return StartCoroutine (ConfirmAnimation ());        
        
        // Loads the next card, rolling a new reward if normal cards remain, or the empty texture
        // if not.
        ResetCovering();

        UpdateButton();
        exitButton.SetActive(true);
    }

    public IEnumerator ConfirmAnimation()
    {
        // The cover is wiped first, and after 0.1 s the icon grows to 1.5× and moves to its
        // parent's position over 0.5 s; the 0.6 s wait lets both tweens finish before the table is
        // hidden.
        ClearImage();

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.1f));

        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.getItem);

        item_count.gameObject.SetActive (false);

        sprite_icon.pivot = UIWidget.Pivot.Center;

        iTween.MoveTo(sprite_icon.gameObject,
        iTween.Hash("position",
            sprite_icon.transform.parent.position,
            "time", 0.5f,
            "ignoretimescale", true)
        );
        iTween.ScaleTo(sprite_icon.gameObject, iTween.Hash(
            "x",1.5f,
            "y",1.5f,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutBack,
            "ignoretimescale", true
        ));


        yield return StartCoroutine (GameUtil.WaitForRealSeconds (Time.realtimeSinceStartup + 0.6f));

        ItemTable.gameObject.SetActive(false);

        yield return null;
    }
    //---------------------------
    // - << //On Click Confirm Button >>
    //---------------------------

    //---------------------------
    // (06) <<On Click Buy Button>>
    //---------------------------

    public void OnClickScratchCardBuyButton()
    {
        // Single purchase: one card for the base price, then a fresh card is rolled.
        int cost = _configGame.initNormalScratchCardPrice;

        if (_player.diamond >= cost)
        {
            _player.UseDiamond (cost);
            _player.AddScratchCard (1);

            UpdateNumberOfScratchCard ();
            ResetCovering ();
        }
    }

    public void OnClickScratchCardBuyButton_10()
    {
        int cost = _configGame.initNormalScratchCardPrice * 10;

        if (_player.diamond >= cost)
        {
            _player.UseDiamond (cost);
            // The pack costs ten times the base price but adds 11 cards.
            _player.AddScratchCard (11);

            UpdateNumberOfScratchCard ();
            ResetCovering ();
        }
    }
    //---------------------------
    // - << //On Click Buy Button>
    //---------------------------

    //--------------------------------------------------
    // - << //Compensation Function >>
    //--------------------------------------------------
    void OnDisable()
    {
        // Everything here is wrapped so that a teardown error is swallowed instead of stopping the
        // disable.
        try{
        OnClickCloseInfo();

        // Same tween cleanup as CompensationScratchCard, so the icon is back at normal scale and
        // pivot for the next opening.
        iTween.Init(sprite_icon.gameObject);
        iTween[] itweens = sprite_icon.GetComponents<iTween>();
        for (int i = 0; i < itweens.Length; ++i)
        {
            Destroy(itweens[i]);
        }

        sprite_icon.transform.localScale = Vector3.one;
        sprite_icon.pivot = UIWidget.Pivot.Right;

        // A card that was consumed but not confirmed still pays out when the window closes.
        if (isUsedCard && !isGetItem)
        {
            GiveCompensation();
            Singleton<GameManager>.GetInstance.SaveCurrentData ();
        }

        if (_player.normalScratchCard <= 0)
        {
            Singleton<TopUIController>.GetInstance.NewScratchCard (false);
        }

        if (scratchImageObj != null)
        {
            scratchImageObj.SetActive(false);
        }
        if (exitButton != null)
        {
            exitButton.SetActive(true);
        }
        }catch(Exception){}
    }

    private void scratchInterpolated(Vector2 position)
    {
        // On the press frame the anchor jumps to the pointer, so a new stroke is not joined to
        // where the last one ended.
        if (Input.GetMouseButtonDown(0))
        {
            oldPosition = position;
        }

        int count = 0;
        Vector2 nextPosition = oldPosition;
        Vector2 direction = (position - nextPosition).normalized;

        // A jump longer than maxCycleByInterpolation pixels is treated as a new stroke: the anchor
        // moves and only the target is painted, which avoids drawing a line across the card.
        if (Vector2.Distance(nextPosition, position) > maxCycleByInterpolation)
        {
            oldPosition = position;
        }
        else
        {
            // Walks from the anchor in 1-pixel steps. From (100,100) to (110,100) it paints x =
            // 100 to 107, stops at 2 px away, then paints the target; at most
            // maxCycleByInterpolation + 1 points are painted.
            while (Vector2.Distance(nextPosition, position) > 2f)
            {
                // The anchor moves only when a step is painted, so moves of 2 px or less keep the
                // old anchor and add up until they are long enough.
                oldPosition = position;
                scratchPoint(nextPosition);
                nextPosition += direction;
                count++;
                if (count > maxCycleByInterpolation)
                {
                    break;
                }
            }
        }
        scratchPoint(position);
    }

    public void scratchPoint(Vector2 position)
    {
        // Clamp with x as both value and upper bound works as max(x, 0), so only negative
        // coordinates change.
        Vector2 p = Vector2.right * Mathf.Clamp (position.x, 0, position.x) + Vector2.up * Mathf.Clamp (position.y, 0, position.y);

        // Fixed brush radius of 30 pixels.
        Circle (tex,(int)p.x,(int)p.y,30, brush);
    }

    // Circle
    public void Circle( Texture2D tex, int cx, int cy, int r, Color col ){
        for(int i = 0; i <= r; i++) {
            // Half-height of the circle at column offset i: for r 30 and i 18, √(900 − 324) = 24,
            // so 25 rows each way.
            int d = (int) Mathf.Ceil(Mathf.Sqrt (r * r - i * i));
            for( int j = 0; j <= d; j++ ) {
                int x1 = cx + i;
                int x2 = cx - i;
                int y1 = cy + j;
                int y2 = cy - j;
                //overflow control
				if(y2>_tex_height-1){
					y2=_tex_height-1;
				}else if(y2<0){
					y2=0;
				}

				if(y1>_tex_height-1){
						y1=_tex_height-1;
				}else if(y1<0){
					y1=0;
				}

				if(x1>_tex_width-1){
					x1=_tex_width-1;
				}else if(x1<0){
				   x1=0;
				}
						
				if(x2>_tex_width-1){
						x2=_tex_width-1;
				}else if(x2<0){
						x2=0;
				}
                // One offset pair paints four pixels, one in each quadrant.
                tex.SetPixel(x1, y1, col);
                tex.SetPixel(x2, y1, col);
                tex.SetPixel(x1, y2, col);
                tex.SetPixel(x2, y2, col);
            }
        }
    }
    
    public void scratch(Vector2 position)
    {           
        if (interpolateMovement)
            scratchInterpolated(position);
        else
            scratchPoint(position);
    }

    public void scratch(Vector3 position)
    {
        // Casts to int before the Vector2 overload, so sub-pixel positions are truncated.
        scratch(new Vector2((int)position.x, (int)position.y));
    }
    //--------------------------------------------------
    // << //Scratch Control >>
    //--------------------------------------------------
}
