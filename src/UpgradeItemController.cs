/*
 * Runs one upgrade row. While the row is enabled, a coroutine compares the player's balance in the
 * row's wallet with cost once per frame and switches the buy button and its sprites to match. A
 * click raises level, charges that wallet through Player, then reprices and relabels. Gold,
 * diamond and zombie brain rows keep the next price in cost, while skill and rune point rows
 * compute their charge at click time. Subclasses extend the row through the virtual Awake,
 * OnEnable, Start, EnableButton and click handlers.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Base upgrade row: holds level and cost, keeps button affordability current every frame, and
/// charges the wallet on click.
/// </summary>
public class UpgradeItemController : MonoBehaviour
{
    /// <summary>
    /// Optional; when null, the double-click handling in OnClickButtonEvent is skipped.
    /// </summary>
    public GameObject multiButtonGroup;

    /// <summary>
    /// Selects which Player balance is checked and charged and which cost icon is shown.
    /// </summary>
    public en_wallet payType;
    /// <summary>
    /// Price scale for gold and zombie brain rows, the per-level rune point price, and the skill
    /// point price for levels from 5 up.
    /// </summary>
    public BigNumbers.BigNumber baseCost;
    /// <summary>
    /// Gold cost is baseCost*1.41^level; at level 2 that is about 1.99*baseCost.
    /// </summary>
    public BigNumbers.BigNumber coefficient_gold = 1.41f;
    public BigNumbers.BigNumber coefficient_diamond = 0.5f;
    /// <summary>
    /// Zombie brain cost is baseCost*1.7^level, so level 2 costs 2.89*baseCost.
    /// </summary>
    public BigNumbers.BigNumber coefficient_zombieBrain = 1.7f;
    /// <summary>
    /// Compared against the wallet every frame. After a gold, diamond or zombie brain buy it holds
    /// the next level's price, and after a skill or rune point buy it holds the amount just
    /// charged.
    /// </summary>
    public BigNumbers.BigNumber cost;

    [ReadOnly]
    public int level;
    [ReadOnly]
    public readonly int defaultLevelUp = 1;
    protected string nickName; // get this object name
    protected Player _player;
    protected ConfigGame _configGame;
    protected SoundManager _soundManager;
    protected int skillPointLevel = 10;
    protected int runePointLevel = 10;

    public UILabel lb_title;
    public UISprite sp_icon;
    public UILabel lb_level;
    public UILabel lb_state;
    public UILabel lb_button_title;
    public UISprite sp_button_sprite;
    public UISprite sp_button_new;
    public UILabel lb_button_cost;
    public UISprite sp_button_cost;
    public UIButton component_button;

    /// <summary>
    /// Realtime of the previous click, which OnClickButtonEvent uses to detect a second click
    /// within 1s.
    /// </summary>
    private float clickTime;

    /// <summary>
    /// Reused on every label update rather than rebuilt each call.
    /// </summary>
    public System.Text.StringBuilder strState;


    protected virtual void Awake()
    {
        nickName = this.gameObject.name;
        _player = Singleton<Player>.GetInstance;
        _configGame = Singleton<ConfigGame>.GetInstance;
        _soundManager = Singleton<SoundManager>.GetInstance;
    }

    protected virtual void OnEnable()
    {
        // A new per-frame affordability check starts on each enable; OnDisable stops it.
        StartCoroutine(CheckMoney());
    }

    /// <summary>
    /// Loops until OnDisable stops it; yield null makes each pass one frame.
    /// </summary>
    IEnumerator CheckMoney()
    {
        while (true)
        {
            switch (payType)
            {
                case en_wallet.gold:
                    EnableButton(_player.gold >= cost);
                    break;
                case en_wallet.dia:
                    EnableButton(_player.diamond >= cost);
                    break;
                case en_wallet.zombieBrain:
                    EnableButton(_player.zombieBrain >= cost);
                    break;
                // The dna wallets make no EnableButton call, so the button state and cost icon of
                // those rows are not refreshed here.
                case en_wallet.dna_dan:
                    break;
                case en_wallet.dna_larry:
                    break;
                case en_wallet.dna_phil:
                    break;
                case en_wallet.dna_chelsey:
                    break;
                case en_wallet.dna_ben:
                    break;
                case en_wallet.skillPoint:
                    EnableButton(_player.skillPoint >= cost);
                    break;
                case en_wallet.runePoint:
                    EnableButton(_player.runePoint >= cost);
                    break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Only the UIButton component is switched, so the row stays visible while it cannot be
    /// clicked. Because the cost icon is set first, it follows payType each frame.
    /// </summary>
    protected virtual void EnableButton(bool isEnable)
    {
        UpdateCostUI();
        if (isEnable)
        {
            component_button.enabled = true;
            sp_button_sprite.spriteName = "btn2";
            if (sp_button_new != null)
                sp_button_new.gameObject.SetActive(true);
        }
        else
        {
            component_button.enabled = false;
            sp_button_sprite.spriteName = "btn1";
            if (sp_button_new != null)
                sp_button_new.gameObject.SetActive(false);
        }
    }

    protected virtual void Start()
    {
        // Level 0 leaves the level label empty.
        if (level > 0)
        {
            lb_level.text = "Lv." + level;
        }
        else
        {
            lb_level.text = string.Empty;
        }
    }

    public virtual void OnClickIconEvent()
    {
        Singleton<DialogManager>.GetInstance.EnableGunnerInfo();
    }

    /// <summary>
    /// levelUp is the number of levels bought in one click.
    /// </summary>
    public virtual void OnClickButtonEvent(int levelUp)
    {
        try
        {
            if (multiButtonGroup != null)
            {
                // A second click within 1s opens the multi-buy group, or refreshes it if it is
                // already open.
                if (Time.realtimeSinceStartup - clickTime <= 1f)
                {
                    if (multiButtonGroup.activeInHierarchy)
                    {
                        multiButtonGroup.GetComponent<MultiButtonController>().UpdateCoroutine();
                    }
                    else
                    {
                        multiButtonGroup.SetActive(true);
                    }
                }
                // Set on every click, so the 1s window is measured from the latest click.
                clickTime = Time.realtimeSinceStartup;
            }
        }
        catch (System.Exception)
        {

        }


        _soundManager.PlaySFX(en_effectSound.gunner_levelup);

        // The level is raised before the charge, so repricing below uses the new level.
        level += levelUp;
        lb_level.text = "Lv." + level.ToString();

        BigNumbers.BigNumber tempPrice = 0;

        switch (payType)
        {
            case en_wallet.gold:
                // Charges the old cost plus the price of each further level of a "+N" buy, as its
                // button priced them, then computes the next price.
                for (int i = 1; i < levelUp; i++)
                    cost += baseCost * coefficient_gold.Pow(level - levelUp + i);
                // With level going from 2 to 5, the charge is baseCost*(1.41^2 + 1.41^3 + 1.41^4),
                // and the new cost is baseCost*1.41^5.
                _player.UseGold(cost.ToIntString());
                cost = (baseCost * coefficient_gold.Pow(level)).ToIntString(); //레벨 가중치
                lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
                break;
            case en_wallet.dia:
                _player.UseDiamond(cost);
                // Diamond cost is level^0.5; level 4 costs 2.
                cost =((BigNumbers.BigNumber)level).Pow(coefficient_diamond);
                lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
                break;
            case en_wallet.zombieBrain:
                _player.UseZombieBrain(cost);
                cost = baseCost * coefficient_zombieBrain.Pow(level);
                lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
                break;
            case en_wallet.skillPoint:
                // Rebuilt from zero so that earlier purchases do not add to this charge.
                tempPrice = 0;
                // Levels below 5 cost their own number and later ones cost baseCost. Going from
                // level 1 to 3 checks levels 3 and 4, so the charge is 3+4=7.
                for (int i = 0; i < levelUp; i++)
                {
                    if (level + i < 5)
                    {
                        // Skill points are charged here after the level is raised, so they are
                        // priced from the new level.
                        tempPrice += (level + i);
                    }
                    else
                        tempPrice += baseCost;
                }
                cost = tempPrice;
                _player.UseSkillPoint(cost);
                break;
            case en_wallet.runePoint:
                // Rune cost is charged as baseCost times the number of levels bought.
                cost = baseCost* levelUp;
                // Buying 3 levels at baseCost 10 charges 30.
                _player.UseRunePoint(cost);
                break;
            case en_wallet.dna_dan:
                break;
            case en_wallet.dna_larry:
                break;
            case en_wallet.dna_phil:
                break;
            case en_wallet.dna_chelsey:
                break;
            case en_wallet.dna_ben:
                break;
        }

    }

    /// <summary>
    /// Maps payType to a cost icon sprite name. A payType with no case leaves the sprite unchanged.
    /// </summary>
    private void UpdateCostUI()
    {
        switch (payType)
        {
            case en_wallet.gold:
                sp_button_cost.spriteName = "icon_coin";
                break;
            case en_wallet.dia:
                sp_button_cost.spriteName = "icon_diamond";
                break;
            case en_wallet.zombieBrain:
                sp_button_cost.spriteName = "icon_brain";
                break;
            case en_wallet.skillPoint:
                sp_button_cost.spriteName = "icon_sp";
                break;
            case en_wallet.runePoint:
                sp_button_cost.spriteName = "icon_rp";
                break;
            case en_wallet.dna_dan:
                sp_button_cost.spriteName = "dna_dan";
                break;
            case en_wallet.dna_larry:
                sp_button_cost.spriteName = "dna_larry";
                break;
            case en_wallet.dna_phil:
                sp_button_cost.spriteName = "dna_phil";
                break;
            case en_wallet.dna_chelsey:
                sp_button_cost.spriteName = "dna_chelsey";
                break;
            case en_wallet.dna_ben:
                sp_button_cost.spriteName = "dna_ben";
                break;

        }
    }

    /// <summary>
    /// Produces "current ▶ next", where the NGUI color tags around next show it in green.
    /// </summary>
    protected virtual void UpdateStatsLabel(string current, string next)
    {
        if (strState == null)
        {
            strState = new StringBuilder();
        }
        // Clearing the length empties the reused builder so that the previous text does not
        // remain.
        strState.Length = 0;

        strState.Append(current);
        strState.Append(" ▶ [00FF00]");
        strState.Append(next);
        strState.Append("[-]");

        lb_state.text = strState.ToString();
    }

    void OnDisable()
    {
        // Stops CheckMoney, so that enabling the object again starts exactly one new loop.
        StopAllCoroutines();
    }
}
