/*
 * Upgrade row for one of five rune skills, paid in rune points at a flat cost of 1 per level.
 * Awake and UpdateUI copy the matching level from the player and show either a locked state or the
 * current and next stat values. A purchase raises the player's rune level, reapplies the effect to
 * mana or to the player's skill list, and redraws. A level of 0 or less counts as locked.
 */
using System.Text;
using UnityEngine;

public class SpecialUpgrade : UpgradeItemController
{
    public en_runeSkill runeSkill;
    public GameObject sp_icon_gray;
    public GameObject sp_background_gray;

    protected override void Awake()
    {
        base.Awake();
        // The cost is baseCost and never grows with level, so each level costs the same.
        baseCost = 1;
        // Any runeSkill outside these five cases leaves level as set by the base Awake.
        switch (runeSkill)
        {
            case en_runeSkill.maxMana:
                level = _player.maxManaLevel;
                break;
            case en_runeSkill.manaRecovery:
                level = _player.manaRecoveryLevel;
                break;
            case en_runeSkill.dragSkillCool:
                level = _player.dragSkillCoolLevel;
                break;
            case en_runeSkill.touchSkillCool:
                level = _player.touchSkillCoolLevel;
                break;
            case en_runeSkill.skillDuration:
                level = _player.skillDurationLevel;
                break;
        }

        payType = en_wallet.runePoint;
        cost = baseCost;
        lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateUI();
    }

    public override void OnClickButtonEvent(int levelUp)
    {
        // Calculation_RuneSkill here reads the level field before UpdateUI refreshes it from the
        // player. UpdateUI then ends with its own Calculation_RuneSkill, so the applied values
        // match the player's new level.
        base.OnClickButtonEvent(levelUp);
        _player.RuneSkillLevelUP(runeSkill, levelUp);
        Calculation_RuneSkill();
        UpdateUI();
        // Indexes listSkill by the rune skill's enum value, so the list needs an entry at that
        // position.
        Singleton<Player>.GetInstance.listSkill[(int)runeSkill].skillTrigger.UpdateCoolTimeUI();
    }

    /// <summary>
    /// The mana and duration cases use the level field. The cooldown cases read the player's levels
    /// directly.
    /// </summary>
    public void Calculation_RuneSkill()
    {
        switch (runeSkill)
        {
            case en_runeSkill.maxMana:
                {
                    Singleton<SkillMana>.GetInstance.UpgradeMaxMana(level);
                }
                break;
            case en_runeSkill.manaRecovery:
                {
                    Singleton<SkillMana>.GetInstance.UpgradeManaRegen(level);
                }
                break;
            case en_runeSkill.dragSkillCool:
                {
                    DragSkillCoolUp();
                }
                break;
            case en_runeSkill.touchSkillCool:
                {
                    TouchSkillCollUp();
                }
                break;
            case en_runeSkill.skillDuration:
                {
                    AllSkillDurationUp();
                }
                break;
        }
    }

    private void UpdateUI()
    {
        switch (runeSkill)
        {
            case en_runeSkill.maxMana:
                level = _player.maxManaLevel;
                break;
            case en_runeSkill.manaRecovery:
                level = _player.manaRecoveryLevel;
                break;
            case en_runeSkill.dragSkillCool:
                level = _player.dragSkillCoolLevel;
                break;
            case en_runeSkill.touchSkillCool:
                level = _player.touchSkillCoolLevel;
                break;
            case en_runeSkill.skillDuration:
                level = _player.skillDurationLevel;
                break;
        }

        payType = en_wallet.runePoint;
        cost = baseCost;
        lb_button_cost.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(cost);

        // A locked row shows no level text, an unlock title and the gray icon and background
        // overlays.
        if (level <= 0)
        {
            lb_level.text = string.Empty;
            // Both the UILocalize key and the text are set, so the label shows the right word now
            // and keeps it when localization is reapplied.
            lb_button_title.GetComponent<UILocalize>().key = "unlock";
            lb_button_title.text = Localization.Get("unlock");
            sp_icon_gray.SetActive(true);
            sp_background_gray.SetActive(true);
        }
        else
        {
            lb_level.text = "Lv."+level;
            lb_button_title.GetComponent<UILocalize>().key = "upgrade";
            lb_button_title.text = Localization.Get("upgrade");
            sp_icon_gray.SetActive(false);
            sp_background_gray.SetActive(false);
        }


        string strCurrent = string.Empty;
        string strNext = string.Empty;

        switch (runeSkill)
        {
            case en_runeSkill.maxMana:
                {
                    strCurrent = Singleton<SkillMana>.GetInstance.CalculateMaxMana(_player.maxManaLevel).ToString();
                    strNext = Singleton<SkillMana>.GetInstance.CalculateMaxMana(_player.maxManaLevel+1).ToString();
                }
                break;
            case en_runeSkill.manaRecovery:
                {
                    strCurrent = Singleton<SkillMana>.GetInstance.CalculateManaRegen(_player.manaRecoveryLevel) + "/s";
                    strNext = Singleton<SkillMana>.GetInstance.CalculateManaRegen(_player.manaRecoveryLevel + 1) + "/s";
                }
                break;
            case en_runeSkill.dragSkillCool:
                {
                    // Shown as a reduction: level 1 gives a factor of 0.9, which displays as 10%.
                    // The int cast truncates any fraction.
                    strCurrent = (int)((1f-GetDragSkillCoolTimeUpValue(_player.dragSkillCoolLevel))*100f) + "%";
                    strNext = (int)((1f - GetDragSkillCoolTimeUpValue(_player.dragSkillCoolLevel+1)) * 100f) + "%";
                }
                break;
            case en_runeSkill.touchSkillCool:
                {
                    // The touch factor is 0.5 + 0.5 * 0.9^level, so level 1 shows 5% and the shown
                    // reduction stays under 50%.
                    strCurrent = (int)((1f - GetTouchSkillCoolTimeUpValue(_player.touchSkillCoolLevel)) * 100f) + "%";
                    strNext = (int)((1f - GetTouchSkillCoolTimeUpValue(_player.touchSkillCoolLevel+1)) * 100f) + "%";
                }
                break;
            case en_runeSkill.skillDuration:
                {
                    // Half a second per level, so level 3 shows +1.5s.
                    strCurrent = "+" + _player.skillDurationLevel * 0.5f + "s";
                    strNext = "+" + (_player.skillDurationLevel + 1) * 0.5f + "s";
                }
                break;
        }

        UpdateStatsLabel(strCurrent, strNext);

        // The effect is reapplied on every redraw, including each OnEnable.
        Calculation_RuneSkill();
    }

    protected override void UpdateStatsLabel(string current, string next)
    {
        // The builder is created on first use and cleared by setting its Length to 0, so it is
        // reused.
        if (strState == null)
        {
            strState = new StringBuilder();
        }
        strState.Length = 0;

        // Locked rows show only the next value. Unlocked rows show current ▶ next, with next
        // inside NGUI's [00FF00]…[-] color tags.
        if (level <= 0)
            strState.Append(next);
        else
        {
            strState.Append(current);
            strState.Append(" ▶ [00FF00]");
            strState.Append(next);
            strState.Append("[-]");
        }

        lb_state.text = strState.ToString();
    }

    private void DragSkillCoolUp()
    {
        for(int i=0; i< _player.listSkill.Count; i++)
        {
            if (_player.listSkill[i].skillTrigger.skillType == en_skillType.dragSkill)
            {
                // The cooldown is derived from coolTimeBase, not from the current coolTime, so
                // repeated calls do not compound.
                _player.listSkill[i].coolTime = _player.listSkill[i].coolTimeBase * GetDragSkillCoolTimeUpValue(_player.dragSkillCoolLevel);
            }
        }
    }

    private void TouchSkillCollUp()
    {
        for (int i = 0; i < _player.listSkill.Count; i++)
        {
            if (_player.listSkill[i].skillTrigger.skillType == en_skillType.touchSkill)
            {
                _player.listSkill[i].coolTime = _player.listSkill[i].coolTimeBase * GetTouchSkillCoolTimeUpValue(_player.touchSkillCoolLevel);
            }
        }
    }
    private void AllSkillDurationUp()
    {
        for (int i = 0; i < _player.listSkill.Count; i++)
        {
            switch (_player.listSkill[i].skillType)
            {
                case en_skill.d_Fire:
                case en_skill.d_Gas:
                case en_skill.t_xSlash:
                case en_skill.t_JackpotTime:
                case en_skill.t_Heads:
                    // The bonus is 3 - 2 * 0.9^level: 1s at level 0, 1.2s at level 1, rising
                    // toward 3s. It is added to durationTimeBase, so it never stacks. Skill types
                    // not listed here are left unchanged.
                    _player.listSkill[i].durationTime = _player.listSkill[i].durationTimeBase + (3f - 2f * Mathf.Pow(0.9f, level));
                    break;
                case en_skill.d_Ice:
                case en_skill.d_Blackhole:
                case en_skill.t_Shield:
                case en_skill.t_PartyTime:
                case en_skill.t_TimeSleep:
                case en_skill.t_blizzard:
                    _player.listSkill[i].CalculationSkill();
                    break;

            }
        }
    }
    private float GetDragSkillCoolTimeUpValue(int level)
    {
        // Rounds to two decimals, so level 3 gives 0.729, which becomes 0.73.
        return System.Convert.ToSingle( System.Math.Round(Mathf.Pow(0.9f, level),2));
    }
    private float GetTouchSkillCoolTimeUpValue(int level)
    {
        return System.Convert.ToSingle(System.Math.Round(0.5f + 0.5f * Mathf.Pow(0.9f, level), 2));
    }
}
