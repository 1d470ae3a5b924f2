/*
 * Draws one upgrade row for a single gunner stat: a row of grade pips, an icon, an upgrade button
 * and a price. UpdateInfo reads the gunner's level for the stat chosen by statsType and picks one
 * of two displays. At exactly masterLevel every pip is filled, the stat's icon is set, the button
 * turns red, the price is hidden and masterLabel is shown. Otherwise pips up to the level are
 * filled, the button is green or grey depending on whether the player's zombieBrain covers
 * statsUpgradePrice, and the price is shown. UserInfo.UpdateCharacterInfo calls UpdateInfo for
 * every row.
 */
using UnityEngine;

public class StatsItem : MonoBehaviour 
{
    /// <summary>
    /// Selects which gunner level field and icon name UpdateInfo uses; gunGrowth, or any value
    /// without a case, only refreshes the price label.
    /// </summary>
    public en_gunnerStats statsType;

    public UISprite icon;
    /// <summary>
    /// One pip per level; pip i counts as filled once the level reaches i + 1.
    /// </summary>
    public UISprite[] grade;
    /// <summary>
    /// levelColor[0] is the empty-pip colour and levelColor[i + 1] is the filled colour of pip i,
    /// so this array needs at least grade.Length + 1 entries or the loops throw
    /// IndexOutOfRangeException.
    /// </summary>
    public Color[] levelColor;

    public UISprite sprite_price;
    public UILabel label_price;
    public UISprite button;
    public GameObject masterLabel;

    /// <summary>
    /// Checked with ==, so only a level of exactly 5 gets the mastered display; any other value,
    /// larger ones included, takes the upgradeable branch.
    /// </summary>
    readonly int masterLevel = 5;

    /// <summary>
    /// Assigned from outside; this class only formats it for label_price and compares it against
    /// zombieBrain.
    /// </summary>
    public BigNumbers.BigNumber statsUpgradePrice;
    Player _player;

    void OnEnable()
    {
        // Refreshes the label each time the row becomes active, so a price changed while the row
        // was hidden shows when it reopens.
        _player = Player.GetInstance;
        label_price.text = GameUtil.GetInstance.GetNumberFormat(statsUpgradePrice);
    }

	public void UpdateInfo(Gunner gunner)
    {
        // Fetched again here because UpdateInfo can be called before OnEnable has run on this
        // object, which would leave _player null.
        _player = Player.GetInstance;
        label_price.text = GameUtil.GetInstance.GetNumberFormat(statsUpgradePrice);
        // Every stat case below repeats one pattern and differs only in the level field it reads
        // and the icon name it sets.
        switch (statsType)
        {
            case en_gunnerStats.damage:
                {
                    //masterLevel check
                    if (gunner.level_damage == masterLevel)
                    {
                        // Mastered: every pip takes its own filled colour, levelColor[1] through
                        // levelColor[grade.Length].
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        // The icon is assigned only in the mastered branch; while the stat is
                        // upgradeable the icon keeps whatever sprite it already had.
                        icon.spriteName = "icon_stats_damage";
                        // Red marks a maxed button; the price sprite and label are hidden and
                        // masterLabel replaces them.
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }
                    else
                    {
                        // Example with five pips at level 3: pips 0 to 2 take levelColor[1] to
                        // levelColor[3], and pips 3 and 4 take levelColor[0]; at level 0 every pip
                        // is empty.
                        for (int i = 0; i < grade.Length; i++)
                        {
                            if (i + 1 <= gunner.level_damage)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        // Green when the player's zombieBrain is at least the price, grey
                        // otherwise; only the colour changes, and the button's click handling is
                        // not touched here.
                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        // Shows the price and hides masterLabel explicitly, so the row is set
                        // correctly whichever layout it showed before.
                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }
                }
                break;
            // No pip, icon, button or visibility change for this stat; only the price label set
            // above is updated.
            case en_gunnerStats.gunGrowth:
                {
                }
                break;
            case en_gunnerStats.healthPoint:
                {
                    // Same layout as damage, reading level_healthPoint.
                    if (gunner.level_healthPoint == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        icon.spriteName = "icon_stats_healthPoint";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }
                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            // A level of 5 never reaches this branch; at level 4 with five pips,
                            // only the last pip stays levelColor[0].
                            if (i + 1 <= gunner.level_healthPoint)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }
                }
                break;
            case en_gunnerStats.reloadTime:
                {
                    // Same layout, reading level_reloadTime.
                    if (gunner.level_reloadTime == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        icon.spriteName = "icon_stats_reloadTime";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }

                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            if (i + 1 <= gunner.level_reloadTime)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        // Affordability uses this row's own statsUpgradePrice.
                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }                    
                }
                break;
            case en_gunnerStats.maxAmmo:
                {
                    // maxAmmo reads level_rounds; the level field name differs from the stat name.
                    if (gunner.level_rounds == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        // Each icon name is a literal string and must match a sprite in this
                        // UISprite's atlas.
                        icon.spriteName = "icon_stats_maxAmmo";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }

                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            if (i + 1 <= gunner.level_rounds)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }                    
                }
                break;
            case en_gunnerStats.shotInterval:
                {
                    // Same layout, reading level_shotInterval.
                    if (gunner.level_shotInterval == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        icon.spriteName = "icon_stats_shotInterval";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }

                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            // A level above grade.Length fills every pip, because i + 1 <= level
                            // then holds for all of them.
                            if (i + 1 <= gunner.level_shotInterval)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }                    
                }
                break;
            case en_gunnerStats.accuracy:
                {
                    // Same layout, reading level_accuracy.
                    if (gunner.level_accuracy == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        icon.spriteName = "icon_stats_accuracy";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }

                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            if (i + 1 <= gunner.level_accuracy)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        // zombieBrain is read at call time, so the colour stays stale after the
                        // balance changes until UpdateInfo runs again.
                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }                    
                }
                break;

            case en_gunnerStats.criticalDMG:
                {
                    // Same layout, reading level_criticalDMG.
                    if (gunner.level_criticalDMG == masterLevel)
                    {
                        for (int i = 0; i < grade.Length; i++)
                            grade[i].color = levelColor[i + 1];

                        icon.spriteName = "icon_stats_criticalDMG";
                        button.color = new Color32(255, 29, 32, 255);
                        sprite_price.gameObject.SetActive(false);
                        label_price.gameObject.SetActive(false);
                        masterLabel.SetActive(true);
                    }

                    else
                    {
                        for (int i = 0; i < grade.Length; i++)
                        {
                            if (i + 1 <= gunner.level_criticalDMG)
                                grade[i].color = levelColor[i + 1];
                            else
                                grade[i].color = levelColor[0];
                        }

                        if (_player.zombieBrain >= statsUpgradePrice)
                            button.color = new Color32(159, 255, 90, 255);
                        else
                            button.color = new Color32(199, 199, 199, 255);

                        // After UpdateInfo on any listed stat, the price widgets and masterLabel
                        // are never shown together.
                        sprite_price.gameObject.SetActive(true);
                        label_price.gameObject.SetActive(true);
                        masterLabel.SetActive(false);
                    }                    
                }
                break;
        }

    }
}
