/*
 * Runs a premium scratch-card screen. Whenever the player holds a card, ResetCovering rolls a
 * hidden reward and places a fresh, paintable copy of the covering texture over it. Update then
 * paints circular brush strokes on that copy wherever the pointer ray hits the card. Once about 1%
 * of the sampled alpha has changed, updatePercentage consumes one card and swaps the exit button
 * for the confirm button. Confirming grants the reward, saves, plays a reveal animation and resets
 * for the next card. When the player's premium use count reaches 10, a separate diamond or
 * zombieware bonus is paid and the count is reset.
 */
using UnityEngine;
using System.Collections;
using BigNumbers;

public class PremiumScratchCardControl : MonoBehaviour {
    public UISprite CompensationIcon;
    public Camera currentCamera;
    public UILabel label_numberOfScratchCard;
    public GameObject infoPopup;
    public GameObject scratchImageObj;
    public GameObject confirmButton;
    public GameObject exitButton;
    public GameObject buyButtonGroup;
    public GameObject buyButton_1;
    public UILabel label_buyPrice_1;
    public GameObject buyButton_10;
    public UILabel label_buyPrice_10;
    public GameObject ItemImageObj;
    public UITable ItemTable;
    public UISprite sprite_icon;
    public UISprite sprite_icon_zw;
    public UILabel item_count;
    public Texture2D[] currentTexture;
    public Renderer currentRender;

    public Color brush;
    public UISlider useScratchCardCount;
    public UILabel label_useScratchCardCount;
    [ReadOnly]
    public readonly int maxUseCardCount = 10;
    public GameObject normalScratchCardButton;
    public Transform scratchEffect_tr;
    public ParticleSystem scratchEffect_particle;
    public ScratchCardDialog scratchCardDialog;

    public GameObject zw_effect;
    public GameObject zw_info;
    public UISprite sprite_zwIcon;
    public UILabel label_zwTitle;
    public UILabel label_zwOption;
    public UILabel label_zwType;
    public UILabel label_zwDesc;


    //data
    private readonly float[] PROBABILITY = { 0, 0, 1000, 2000, 2000, 5000 };

    /// <summary>
    /// Fraction of the sampled alpha removed from the covering, from 0 to 1. It is recomputed only
    /// by updatePercentage.
    /// </summary>
    public float ScratchCompleted
    {
        get { return scratchCompleted; }
    }


    /// <summary>
    /// Unity calls OnEnable before the first Start, so tex has already been created by
    /// OnEnable→ResetCovering when its size is cached here. Circle clamps against these cached
    /// sizes.
    /// </summary>
    void Start()
    {
        _confirmButtonCol = confirmButton.GetComponent<BoxCollider>();

        isUsedCard = false;
        isGetItem = false;
        oldPosition = Vector2.zero;
        timer = 0;
        _tex_height = tex.height;
        _tex_width = tex.width;
    } 

    /// <summary>
    /// The reward rolled in ResetCovering is held here until GiveCompensation pays it out.
    /// </summary>
    private en_scratchCardType _compensationType;
    private BigNumber _compensationCount;

    /// <summary>
    /// Each value is a rate per second. Update applies texture changes once timer exceeds 1/value,
    /// so _60_FPS gives about 0.0167 s between uploads.
    /// </summary>
    public enum RefreshRate { _10_FPS = 10, _20_FPS = 20, _30_FPS = 30, _40_FPS = 40, _50_FPS = 50, _60_FPS = 60 };

    /// <summary>
    /// Set only when the rolled reward is zombieware. It is read by GiveCompensation and by
    /// GetZombiewareAnimation.
    /// </summary>
    private ZombieWareInfo zwInfo;

    /// <summary>
    /// Pixel snapshot of the source covering. Its length is the pixel count used as the denominator
    /// in updatePercentage.
    /// </summary>
    private Color32[] data;
    /// <summary>
    /// Runtime copy of the covering that gets painted. This component creates it, and ResetCovering
    /// destroys the previous one whenever it is replaced.
    /// </summary>
    private Texture2D tex;
    public bool interpolateMovement = true;
    public RefreshRate refreshRate = RefreshRate._60_FPS;
    private float timer;
    /// <summary>
    /// Anchor point of the current stroke, used by scratchInterpolated to fill gaps between pointer
    /// samples.
    /// </summary>
    private Vector2 oldPosition;
    [SerializeField]
    private float scratchCompleted;
    [SerializeField, Range(10, 500)]
    private int maxCycleByInterpolation = 100;
    [SerializeField, Range(1, 10)]
    private int alphaCheckPrecision = 5;

    /// <summary>
    /// Index into currentTexture. Index 0 is the scratchable covering; Update paints only while it
    /// is 0. Index 1 is shown when no card is left.
    /// </summary>
    private int currentIdx = 0;
    private Player _player;

    private ConfigGame _configGame;
    /// <summary>
    /// isUsedCard is set once the card has been consumed by scratching. isGetItem is set once its
    /// reward has been paid. OnDisable uses the pair to pay out exactly once.
    /// </summary>
    private bool isUsedCard = false;
    private bool isGetItem = false;
    private BoxCollider _confirmButtonCol;
    private int _tex_width;
    private int _tex_height;

    private RaycastHit hit;

    

    void Update()
    {
        // Scratching is blocked while the info popup is open, and when the no-card texture is
        // shown.
        if (currentIdx == 0 && !infoPopup.activeInHierarchy)
        {
            // Unscaled time keeps scratching responsive even if Time.timeScale is zero.
            timer += Time.unscaledDeltaTime;
            if (Input.GetMouseButton(0))
            {
                // The ray must hit the card's own collider. textureCoord is the UV at the hit
                // point, so UV (0.5, 0.25) on a 512×256 texture becomes pixel (256, 64).
                if (Physics.Raycast(currentCamera.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    try
                    {
                        if (hit.collider.gameObject == scratchImageObj)
                        {
                            // Without interpolation, a point is painted every frame. The texture
                            // is still uploaded only on the refresh tick below.
                            if (!interpolateMovement)
                            {
                                scratch(new Vector2(hit.textureCoord.x * tex.width, hit.textureCoord.y * tex.height));
                            }
                            // With interpolation, painting happens only on ticks.
                            // scratchInterpolated then fills the gap since the last tick. The GPU
                            // upload and the percentage scan are throttled in both modes.
                            if (timer > 1f / (int)refreshRate)
                            {
                                if (interpolateMovement)
                                {
                                    scratch(new Vector2(hit.textureCoord.x * tex.width,
                                                        hit.textureCoord.y * tex.height));
                                }
                                updatePercentage();
                                tex.Apply();
                                timer = 0f;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }



    void OnEnable()
    {
    	// Singletons are cached lazily because OnEnable can run before any other method of this
    	// component.
    	if (_player == null) 
    	{
    		_player = Singleton<Player>.GetInstance;
    	}

        if (_configGame == null)
        {
            _configGame = Singleton<ConfigGame>.GetInstance;
        }


    	UpdateDiamondUI();
    	UpdateNumberOfScratchCard();
        UpdateUseScratchCardCount();
        UpdateBuyPrice();
        // ResetCovering rolls the reward and rebuilds the covering every time the screen opens.
        ResetCovering();
        scratchImageObj.SetActive(true);
        ItemImageObj.SetActive(true);
        scratchEffect_particle.gameObject.SetActive(false);
    }


    void UpdateBuyPrice()
    {
        label_buyPrice_1.text = _configGame.initPremiumScratchCardPrice.ToString();
        // The ten-card label shows ten times the single price, although
        // OnClickScratchCardBuyButton_10 grants 11 cards for it.
        label_buyPrice_10.text = (_configGame.initPremiumScratchCardPrice * 10).ToString();
    }

    private void UpdateNumberOfScratchCard()
    {
        var premiumScratchCard = _player.premiumScratchCard;
        if (premiumScratchCard > 0)
        {
            // NGUI colour tags show the count in green when cards remain and in red at zero. [-]
            // closes the colour.
            label_numberOfScratchCard.text = "[00ff00]" + premiumScratchCard.ToIntString() + "[-]";
        }
        else
        {
            label_numberOfScratchCard.text = "[ff0000]" + premiumScratchCard.ToIntString() + "[-]";
        }
    }

    /// <summary>
    /// The buy group is shown only when no premium card is left. The colours only tint the buttons:
    /// cyan when affordable, grey when not. The buy handlers check the diamond balance again
    /// themselves. The confirm button is hidden in every branch.
    /// </summary>
    private void UpdateButton()
    {
        var premiumScratchCard = _player.premiumScratchCard;
        if (premiumScratchCard > 0)
        {
            buyButtonGroup.SetActive(false);
        }
        else
        {
            var price = _configGame.initPremiumScratchCardPrice;
            // Affording ten cards implies affording one, so both buttons turn cyan. The next
            // branch covers affording exactly one card.
            if (_player.diamond >= price * 10)
            {
                buyButton_1.GetComponent<UISprite>().color = new Color32(22, 255, 230, 255);
                buyButton_1.GetComponent<UIButton>().defaultColor = new Color32(22, 255, 230, 255);
            
                buyButton_10.GetComponent<UISprite>().color = new Color32(22, 255, 230, 255);
                buyButton_10.GetComponent<UIButton>().defaultColor = new Color32(22, 255, 230, 255);
            }
            else if (_player.diamond >= price)
            {
                buyButton_1.GetComponent<UISprite>().color = new Color32(22, 255, 230, 255);
                buyButton_1.GetComponent<UIButton>().defaultColor = new Color32(22, 255, 230, 255);
                
                buyButton_10.GetComponent<UISprite>().color = new Color32(155, 155, 155, 255);
                buyButton_10.GetComponent<UIButton>().defaultColor = new Color32(155, 155, 155, 255);
            }
            else
            {
                buyButton_1.GetComponent<UISprite>().color = new Color32(155, 155, 155, 255);
                buyButton_1.GetComponent<UIButton>().defaultColor = new Color32(155, 155, 155, 255);
                
                buyButton_10.GetComponent<UISprite>().color = new Color32(155, 155, 155, 255);
                buyButton_10.GetComponent<UIButton>().defaultColor = new Color32(155, 155, 155, 255);
            }
            buyButtonGroup.SetActive(true);
        }
        confirmButton.SetActive(false);
    }

    /// <summary>
    /// Prepares the next round. With cards left it rolls a fresh reward under the covering and
    /// enables scratching (index 0). Otherwise it shows texture 1, on which Update does not paint.
    /// The chosen texture is copied into a new Texture2D, so painting never alters the asset
    /// itself.
    /// </summary>
    public void ResetCovering()
    {
        normalScratchCardButton.SetActive(true);
        UpdateDiamondUI();
        UpdateNumberOfScratchCard();
        if (_player.premiumScratchCard > 0)
        {
            InitCompensation();
            CompensationScratchCard();
            currentIdx = 0;
        }
        else
        {
            currentIdx = 1;
        }
        UpdateButton();

        // data keeps the untouched pixels of the chosen source texture. Only its length is used
        // later, as the pixel count.
        data = currentTexture[currentIdx].GetPixels32();
        Texture2D newTex = new Texture2D(currentTexture[currentIdx].width, currentTexture[currentIdx].height);
        newTex.SetPixels32(data);

        currentRender.material.SetTexture(0, newTex);

        // Destroying the old runtime texture releases it; otherwise each round would leave one
        // behind.
        if (tex != null)
            Destroy(tex);
        tex = newTex;
        tex.Apply();
        //초기화


        isUsedCard = false;
        isGetItem = false;
    }

    /// <summary>
    /// Currently does nothing.
    /// </summary>
    public void ScratchCardPress()
    {
    }

    /// <summary>
    /// Sums alpha over every alphaCheckPrecision-th pixel and compares it with a fully opaque
    /// cover. With 100 pixels and stride 5, the denominator is 255*100/5 = 5100. An untouched cover
    /// sums to 5100 and gives 0; painting with a brush whose alpha is below 255 pushes the value
    /// toward 1.
    /// </summary>
    public void updatePercentage()
    {
        Color32[] pixels = tex.GetPixels32();
        float sum = 0;
        for (int i = 0; i < pixels.Length; i += alphaCheckPrecision)
        {
            sum += pixels[i].a;
        }
        scratchCompleted = 1 - (sum / (255L * data.Length / alphaCheckPrecision));

        // The 1% threshold makes even a small scratch commit the card. isUsedCard ensures the card
        // is deducted only once per round. Hiding the exit button forces the player through
        // confirm, or through OnDisable.
        if (!isUsedCard && ScratchCompleted >= 0.01f)
        {
            normalScratchCardButton.SetActive(false);
        
            isUsedCard = true;
            _player.UsePremiumScratchCard(1);

            exitButton.SetActive(false);
            confirmButton.SetActive(true);
            Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_drag);
        }
    }

    private void UpdateUseScratchCardCount()
    {
        // The icon previews which bonus CompensationUseScratchCard will pay. It uses the same
        // zwCandidate check, so the two always agree.
        if(_player.zwCandidate.Count == 0)
        {
            CompensationIcon.spriteName = "icon_diamond";
        }
        else
        {
            CompensationIcon.spriteName = "icon_zombieWareBox";
        }

        // The big number is converted through its integer string to get a plain numeric value. A
        // use count of 7 gives a bar value of 0.7 and the label "7/10".
        useScratchCardCount.value = float.Parse(_player.premiumScratchCardUseCount.ToIntString()) / maxUseCardCount;
        label_useScratchCardCount.text = _player.premiumScratchCardUseCount.ToIntString() + "/" + maxUseCardCount;

        // StartCoroutine runs the body up to its first yield straight away. The bonus is therefore
        // paid and the count reset to 0 before this call returns, and the nested
        // UpdateUseScratchCardCount sees 0 and does not fire again.
        if(int.Parse(_player.premiumScratchCardUseCount.ToIntString()) == maxUseCardCount)
        {
           StartCoroutine(CompensationUseScratchCard());
        }
    }

    private IEnumerator CompensationUseScratchCard()
    {

        if(_player.zwCandidate.Count == 0)
        {
            // Rolls a fresh level just for this bonus and applies the same diamond formula as
            // MakeCompensationDiamond.
            _compensationCount = (BigNumber)Mathf.Round(6.4f * Mathf.Exp(0.4f * GetCompensationLevel()));
            _player.AddDiamond(_compensationCount);
            Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("diamond_up") + "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount) + Localization.Get("getAnyItem"));
        }
        else
        {
            ZombieWareInfo bonusInfo = _player.CreateCompensationZombieware();
            _player.AddZombieware(bonusInfo);

            Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("scratch_GetPremiumCompensation"));
        }
        

        // Resetting before the recursive refresh is what stops the bonus from repeating.
        _player.premiumScratchCardUseCount = 0;
        UpdateUseScratchCardCount();

        yield return null;
    }

    /// <summary>
    /// Paints every pixel with the brush colour so the whole prize shows during the confirm
    /// animation. currentIdx ends at 0 whatever it was before; ResetCovering sets the real value
    /// afterwards.
    /// </summary>
    void ClearImage()
    {
        currentIdx = 1;
        Color[] pixels = tex.GetPixels();
        Color[] clearedPixels = new Color[pixels.Length];
        for (int i = 0; i < clearedPixels.Length; i++)
        {
            clearedPixels[i] = brush;
        }
        tex.SetPixels(clearedPixels);
        tex.Apply();

        currentIdx = 0;
    }

    void InitCompensation()
    {
        _compensationType = en_scratchCardType.none;
        _compensationCount = 0;
    }

    /// <summary>
    /// Draws a level from 1 to 10 out of 10000 equally likely rolls. Level 10 is 1 roll, 9 is 9, 8
    /// is 50, 7 is 80, 6 is 260, 5 is 400, 4 is 1800, 3 is 2200, 2 is 3200 and 1 is 2000. Levels 2
    /// to 4 therefore cover 72% of all draws.
    /// </summary>
    private int GetCompensationLevel()
    {
        int rnd = UnityEngine.Random.Range(0, 10000);

        if (rnd < 1)
        {
            return 10;
        }
        else if (rnd < 10)
        {
            return 9;
        }
        else if (rnd < 60)
        {
            return 8;
        }
        else if (rnd < 140)
        {
            return 7;
        }
        else if (rnd < 400)
        {
            return 6;
        }
        else if (rnd < 800)
        {
            return 5;
        }
        else if (rnd < 2600)
        {
            return 4;
        }
        else if (rnd < 4800)
        {
            return 3;
        }
        else if (rnd < 8000)
        {
            return 2;
        }
        else
        {
            return 1;
        }

    }

    /// <summary>
    /// Rolls the reward shown under the covering before any scratching. It first removes leftover
    /// tweens and restores the scale and right pivot that ConfirmAnimation changed, so the icon
    /// returns to its resting layout.
    /// </summary>
    public void CompensationScratchCard()
    {
        ItemTable.gameObject.SetActive(true);
        item_count.gameObject.SetActive(true);

        iTween.Init(sprite_icon.gameObject);
        iTween[] tween = sprite_icon.GetComponents<iTween>();
        foreach (iTween remove in tween) Destroy(remove);

        sprite_icon.transform.localScale = Vector3.one * 1f;
        sprite_icon.pivot = UIWidget.Pivot.Right;

        // The level is rolled before the type. Every branch reuses it, each with its own count
        // formula.
        int compensationLevel = GetCompensationLevel();


        int rnd = Random.Range(0, 10000);

        if (rnd < PROBABILITY[0])
        {
            Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_win);
        }
        else if (rnd < PROBABILITY[0] + PROBABILITY[1])
        {
            MakeCompensationZombieware(compensationLevel);
        }
        else if (rnd < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2])
        {
            MakeCompensationZombieware(compensationLevel);
        }
        else if (rnd < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2] + PROBABILITY[3])
        {
            MakeCompensationDiamond(compensationLevel);
        }
        else if (rnd < PROBABILITY[0] + PROBABILITY[1] + PROBABILITY[2] + PROBABILITY[3] + PROBABILITY[4])
        {
            MakeCompensationClearTicket(compensationLevel);
        }
        else
        {
            MakeCompensationGunnerDNA(compensationLevel);
        }
        // The icon and count label may have changed size or visibility, so the table is told to
        // lay them out again.
        ItemTable.repositionNow = true;
    }

    /// <summary>
    /// Pays the rolled reward through the matching Player method. Type none pays nothing but still
    /// marks the item as received. Setting isGetItem stops OnDisable from paying the same round a
    /// second time.
    /// </summary>
    void GiveCompensation()
    {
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
                _player.AddZombieware(zwInfo);
                break;
            default:
                break;
        }
        isGetItem = true;
    }


    void MakeCompensationGold(int compensationLevel)
    {
        _compensationType = en_scratchCardType.gold;
        sprite_icon.spriteName = "icon_coin";

        // Gold is the stage's base gold times 2^level. At level 3 that is 8 times the base gold
        // for the current day.
        var newGoldChunck = (BigNumber)2;
        var currentBaseGold = Singleton<StageController>.GetInstance._stageInfo.GetBaseGold(Singleton<StageController>.GetInstance.currentDay);
        _compensationCount = currentBaseGold * newGoldChunck.Pow(compensationLevel);
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationClearTicket(int compensationLevel)
    {
        _compensationType = en_scratchCardType.clearTicket;
        sprite_icon.spriteName = "icon_sweep";
        // Level 1 gives 10 tickets and level 10 gives 55.
        _compensationCount = (compensationLevel + 1) * 5;
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationDiamond(int compensationLevel)
    {

        _compensationType = en_scratchCardType.diamond;
        sprite_icon.spriteName = "icon_diamond";
        // round(6.4·e^(0.4·level)). Level 1 gives 6.4·1.49 ≈ 9.55, so 10 diamonds. Level 3 gives
        // 21 and level 10 gives 349.
        _compensationCount = (BigNumber)Mathf.Round(6.4f * Mathf.Exp(0.4f * compensationLevel));
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationManapotion(int compensationLevel)
    {
        _compensationType = en_scratchCardType.manapotion;
        sprite_icon.spriteName = "mana_potion";
        // The potion count equals the level.
        _compensationCount = compensationLevel;
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationScratchCard(int compensationLevel)
    {
        _compensationType = en_scratchCardType.scratchCard;
        sprite_icon.spriteName = "icon_scratchCard2";
        var scratchChunk = (BigNumber)1.26;
        // round(1.26^level). Level 3 gives 2.0, so 2 cards, and level 10 gives 10.
        _compensationCount = scratchChunk.Pow(compensationLevel).Round(0);
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationZombieBrain(int compensationLevel)
    {
        _compensationType = en_scratchCardType.zombieBrain;
        sprite_icon.spriteName = "icon_brain";
        var brainChunk = (BigNumber)1.26;
        // Same curve as the scratch-card reward: level 10 gives 10 brains.
        _compensationCount = brainChunk.Pow(compensationLevel).Round(0);
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationGunnerDNA(int compensationLevel)
    {
        // Random.Range with int bounds excludes 5, so cases 0 to 4 are equally likely, each one
        // gunner. The enum name doubles as the sprite name.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                _compensationType = en_scratchCardType.dna_dan;
                sprite_icon.spriteName = en_scratchCardType.dna_dan.ToString();
                break;
            case 1:
                _compensationType = en_scratchCardType.dna_larry;
                sprite_icon.spriteName = en_scratchCardType.dna_larry.ToString();
                break;
            case 2:
                _compensationType = en_scratchCardType.dna_phil;
                sprite_icon.spriteName = en_scratchCardType.dna_phil.ToString();
                break;
            case 3:
                _compensationType = en_scratchCardType.dna_chelsey;
                sprite_icon.spriteName = en_scratchCardType.dna_chelsey.ToString();
                break;
            case 4:
                _compensationType = en_scratchCardType.dna_ben;
                sprite_icon.spriteName = en_scratchCardType.dna_ben.ToString();
                break;
            default:
                _compensationType = en_scratchCardType.dna_dan;
                sprite_icon.spriteName = en_scratchCardType.dna_dan.ToString();
                break;
        }
        // Every gunner gets level×15 + 50 DNA: 65 at level 1 and 200 at level 10.
        _compensationCount = (compensationLevel * 15) + 50;
        item_count.text = "x" + Singleton<GameUtil>.GetInstance.GetNumberFormat(_compensationCount);
    }

    void MakeCompensationGoldZombiePiece(int compensationLevel)
    {
        _compensationType = en_scratchCardType.goldZombiePiece;
        // Gathers each flag of the player's gold zombie collection that is still missing, skipping
        // the combined All value.
        var charList = new System.Collections.Generic.List<en_goldZombie>() { };
        foreach (en_goldZombie value in System.Enum.GetValues(typeof(en_goldZombie)))
        {
            if (value == en_goldZombie.All)
                continue;
            if ((_player.goldZombieCollection & value) != value)
            {
                charList.Add(value);
            }
        }

        var idx = UnityEngine.Random.Range(0, charList.Count);
        var target = charList[idx];
        // 엔진단에서 이넘 벨류가 정확히 순서대로 쌓여있는지 체크하지 못해서 복잡한 캐스팅으로 정확한 이넘 값에서 인덱스를 가져온다.
        var targetValue = System.Array.IndexOf(System.Enum.GetValues(typeof(en_goldZombie)), target);
        sprite_icon.spriteName = "icon_statue2_" + targetValue + "_i";
        // The count carries the enum index of the chosen piece rather than a quantity, and the
        // label always shows "x1".
        _compensationCount = targetValue;
        item_count.text = "x1";
    }


    /// <summary>
    /// Falls back to a diamond reward at the same level when the player has no zombieware
    /// candidates. The win sound plays in both cases.
    /// </summary>
    void MakeCompensationZombieware(int compensationLevel)
    {
        if (_player.zwCandidate.Count == 0)
        {
            MakeCompensationDiamond(compensationLevel);
        }
        else
        {
            _compensationType = en_scratchCardType.zombieware;
            zwInfo = _player.CreateCompensationZombieware();

            sprite_icon.spriteName = "icon_zombieWareBox";
            _compensationCount = 1;
            // A zombieware reward shows no count label.
            item_count.text = "";
            item_count.gameObject.SetActive(false);
        }

        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_win);
    }


    public void OnClickInfo()
    {
        // Places the popup one depth above this panel so it draws on top. While it is active,
        // Update ignores input on the card.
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

    public void OnClickConfirmButton()
    {
        // Pays out and saves before the UI refresh, so the labels show the new balances.
        GiveCompensation();
        Singleton<GameManager>.GetInstance.SaveCurrentData();
        UpdateDiamondUI();
        UpdateUseScratchCardCount();
        UpdateNumberOfScratchCard();
        confirmButton.SetActive(false);
        StartCoroutine(ConfirmItemGet());
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.Effect_ButtonTab);
        currentRender.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits for the whole reveal to finish before covering the next card and showing the exit
    /// button again.
    /// </summary>
    public IEnumerator ConfirmItemGet()
    {
        yield return StartCoroutine(ConfirmAnimation());
        ResetCovering();
        UpdateButton();
        exitButton.SetActive(true);
    }

    /// <summary>
    /// The covering is cleared first so the prize is fully visible. The timings use real time, and
    /// the tweens ignore timescale. The prize then either plays the zombieware sequence, or moves
    /// to its parent's position while growing to 1.5× over 0.5 s. The wait of 0.6 s lets that tween
    /// finish before the table is hidden.
    /// </summary>
    public IEnumerator ConfirmAnimation()
    {
        ClearImage();
        // WaitForRealSeconds receives an absolute deadline built from realtimeSinceStartup, not a
        // duration.
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.1f));

        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.getItem);
        item_count.gameObject.SetActive(false);
        sprite_icon.pivot = UIWidget.Pivot.Center;
        if (_compensationType == en_scratchCardType.zombieware)
        {
            yield return StartCoroutine(GetZombiewareAnimation());
        }
        else
        {
            iTween.MoveTo(sprite_icon.gameObject, iTween.Hash(
                    "position", sprite_icon.transform.parent.position,
                    "time", 0.5f,
                    "ignoretimescale", true
                    ));
            iTween.ScaleTo(sprite_icon.gameObject, iTween.Hash(
                    "x", 1.5f,
                    "y", 1.5f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.easeInOutBack,
                    "ignoretimescale", true
                    ));

            yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.6f));
        }

        ItemTable.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Restarts the particle effect by toggling it off and on. It swaps the generic box icon for
    /// the item's own sprite at 30% of the effect duration, clears the particles 0.3 s plus another
    /// 30% later, and swaps back after 0.5 s more. For a 2 s effect that totals 0.6 + 0.9 + 0.5 =
    /// 2.0 s.
    /// </summary>
    public IEnumerator GetZombiewareAnimation()
    {
        zw_effect.SetActive(false);
        zw_effect.SetActive(true);
        zw_effect.GetComponent<ParticleSystem>().Play();
        float effectTime = zw_effect.GetComponent<ParticleSystem>().duration;

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + (effectTime * 0.3f)));

        sprite_icon.gameObject.SetActive(false);

        sprite_icon_zw.gameObject.SetActive(true);
        int index = 0;
        // The item name is parsed as a member of its category enum, and its position in that enum
        // becomes the sprite suffix. The third member of en_zwFoods, for example, gives
        // "zw_Foods_2".
        switch (zwInfo.type)
        {
            case en_zombieWareType.CLOTHS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwCloths)),
                    (en_zwCloths)System.Enum.Parse(typeof(en_zwCloths), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Clothes_" + index;
                break;
            case en_zombieWareType.ACCESSORYS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwAccessorys)),
                    (en_zwAccessorys)System.Enum.Parse(typeof(en_zwAccessorys), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Accessorys_" + index;
                break;
            case en_zombieWareType.ELECTRONICS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwElectronics)),
                    (en_zwElectronics)System.Enum.Parse(typeof(en_zwElectronics), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Electronics_" + index;
                break;
            case en_zombieWareType.HOUSEHOLD:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwHousehold)),
                    (en_zwHousehold)System.Enum.Parse(typeof(en_zwHousehold), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Household_" + index;
                break;
            case en_zombieWareType.MEDICINES:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwMedicines)),
                    (en_zwMedicines)System.Enum.Parse(typeof(en_zwMedicines), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Medicines_" + index;
                break;
            case en_zombieWareType.FOODS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwFoods)),
                    (en_zwFoods)System.Enum.Parse(typeof(en_zwFoods), zwInfo.name));
                sprite_icon_zw.spriteName = "zw_Foods_" + index;
                break;
        }

        iTween.ScaleTo(sprite_icon_zw.gameObject, iTween.Hash(
                "x", 1.5f,
                "y", 1.5f,
                "time", 1f,
                "ignoretimescale", true
                ));

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + (0.3f + (effectTime * 0.3f))));

        zw_effect.GetComponent<ParticleSystem>().Clear();

        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.5f));

        sprite_icon_zw.gameObject.SetActive(false);
        sprite_icon.gameObject.SetActive(true);
    }

    /// <summary>
    /// Buying refreshes the covering straight away, so a player who had no cards gets a rolled,
    /// scratchable card.
    /// </summary>
    public void OnClickScratchCardBuyButton()
    {
        int price = _configGame.initPremiumScratchCardPrice;
        if (_player.diamond >= price)
        {
            _player.UseDiamond(price);
            _player.AddPremiumScratchCard(1);
            UpdateDiamondUI();
            UpdateNumberOfScratchCard();
            ResetCovering();
        }
        else
        {
            EnableAskCashShop();
        }
    }

    public void OnClickScratchCardBuyButton_10()
    {
        int price = _configGame.initPremiumScratchCardPrice * 10;
        if (_player.diamond >= price)
        {
            _player.UseDiamond(price);
            // Ten cards' worth of diamonds buys 11 cards.
            _player.AddPremiumScratchCard(11);
            UpdateDiamondUI();
            UpdateNumberOfScratchCard();
            ResetCovering();
        }
        else
        {
            EnableAskCashShop();
        }
    }
    
    /// <summary>
    /// The handler is attached each time the shop opens. OnDisableShopDialog detaches it again, so
    /// handlers do not pile up across openings.
    /// </summary>
    private void EnableAskCashShop()
    {
        CashShop shop = Singleton<DialogManager>.GetInstance.EnableDialogShop();
        shop.ActiveDisable += OnDisableShopDialog;
    }
    
    public void OnDisableShopDialog(CashShop shop)
    {
        Singleton<DialogManager>.GetInstance.DisableDialogShop();
        shop.ActiveDisable -= OnDisableShopDialog;

        // The balance may have changed through a purchase in the shop, so the diamond display is
        // refreshed.
        UpdateDiamondUI();
    }

    public void UpdateDiamondUI()
    {
        scratchCardDialog.UpdateDiamondUI();
    }

    /// <summary>
    /// Closing the screen undoes the icon tweens and layout. If the card was already consumed but
    /// never confirmed, it still pays the reward and saves, so leaving mid-round does not lose the
    /// prize.
    /// </summary>
    void OnDisable()
    {
        try
        {
            OnClickCloseInfo();

            iTween.Init(sprite_icon.gameObject);
            iTween[] tween = sprite_icon.GetComponents<iTween>();
            foreach (iTween remove in tween) Destroy(remove);

            sprite_icon.transform.localScale = Vector3.one * 1f;
            sprite_icon.pivot = UIWidget.Pivot.Right;
            if (isUsedCard && !isGetItem)
            {
                GiveCompensation();
                Singleton<GameManager>.GetInstance.SaveCurrentData();
            }

            // With no premium cards left, the top-bar indicator for new scratch cards is turned
            // off.
            if(_player.premiumScratchCard <= 0)
            {
                Singleton<TopUIController>.GetInstance.NewScratchCard(false);
            }

            if (scratchImageObj != null)
            {
                scratchImageObj.SetActive(false);
            }

            if (exitButton != null)
            {
                exitButton.SetActive(true);
            }
        }
        catch(System.Exception)
        {
        }
    }


    #region  NEW!
    /// <summary>
    /// Paints from the stroke anchor toward the new point in 1-pixel steps, then paints the point
    /// itself. From anchor (100,100) to (110,100), the loop paints x = 100 to 107 and stops when 2
    /// px remain; the final call paints x = 110.
    /// </summary>
    private void scratchInterpolated(Vector2 position)
    {
        // On the press frame the anchor jumps to the touch point, so a new stroke does not connect
        // to where the last one ended.
        if (Input.GetMouseButtonDown(0))
        {
            oldPosition = position;
        }

        int cycle = 0;
        Vector2 currentPosition = oldPosition;
        Vector2 direction = (position - currentPosition).normalized;

        // Jumps longer than maxCycleByInterpolation pixels are not filled in. Only the anchor
        // moves and the target is painted, which avoids drawing a line across the card.
        if (Vector2.Distance(currentPosition, position) > maxCycleByInterpolation)
        {
            oldPosition = position;
        }
        else
        {

            // The anchor moves to the target inside the loop, so the next call interpolates from
            // here even if the loop exits early at the cycle cap.
            while (Vector2.Distance(currentPosition, position) > 2f)
            {
                oldPosition = position;
                scratchPoint(currentPosition);
                currentPosition += direction;
                cycle++;
                if (cycle > maxCycleByInterpolation)
                    break;
            }
        }
        scratchPoint(position);
    }

    /// <summary>
    /// Mathf.Clamp(v, 0, v) raises negative coordinates to 0 and leaves others unchanged. The brush
    /// is a filled circle of radius 30 px.
    /// </summary>
    public void scratchPoint(Vector2 position)
    {
        Vector2 clamp = new Vector2(Mathf.Clamp(position.x, 0, position.x), Mathf.Clamp(position.y, 0, position.y));
        Circle(tex, (int) clamp.x, (int) clamp.y, 30, brush);
    }


    /// <summary>
    /// Fills a disc column by column. For each x offset, the half-height is ceil(√(r²−x²)); with r
    /// = 30 and x = 18 that is √576 = 24. Four mirrored pixels are written per (x, y) pair.
    /// Coordinates outside the texture are clamped onto its edge row or column. SetPixel changes
    /// become visible only after tex.Apply in Update.
    /// </summary>
    public void Circle(Texture2D tex, int cx, int cy, int r, Color col)
    {
        
        for (int x = 0; x <= r; x++)
        {
            int d = (int)Mathf.Ceil(Mathf.Sqrt(r * r - x * x));

            for (int y = 0; y <= d; y++)
            {
                int cPx2 = cx + x;
                int cNx2 = cx - x;
                int cPy2 = cy + y;
                int cNy2 = cy - y;

               
                // Error Check
                if (cNy2 > _tex_height - 1)
                { cNy2 = _tex_height - 1; }
                else if (cNy2 < 0)
                { cNy2 = 0; }
                
                if (cPy2 > _tex_height - 1)
                { cPy2 = _tex_height - 1; }
                else if (cPy2 < 0)
                { cPy2 = 0; }
                
                if (cPx2 > _tex_width - 1)
                { cPx2 = _tex_width - 1; }
                else if (cPx2 < 0)
                { cPx2 = 0; }
                
                if (cNx2 > _tex_width - 1)
                { cNx2 = _tex_width - 1; }
                else if (cNx2 < 0)
                { cNx2 = 0; }
                

                tex.SetPixel(cPx2, cPy2, col);
                tex.SetPixel(cNx2, cPy2, col);
                tex.SetPixel(cPx2, cNy2, col);
                tex.SetPixel(cNx2, cNy2, col);
            }
        }
    }
    #endregion
    #region Combined methods
    /// <summary>
    /// Routes to interpolated or single-point painting using the same flag Update checks.
    /// </summary>
    public void scratch(Vector2 position)
    {
        if (interpolateMovement)
        {
            scratchInterpolated(position); 
        }
        else
        {
            scratchPoint(position); 
        }
    }

    public void scratch(Vector3 position)
    {
        // Coordinates are truncated to whole pixels before painting.
        scratch(new Vector2((int)position.x, (int)position.y));
    }
    #endregion

}
