/*
 * A buy button for a fixed number of levels (UpgradeCount) of the linked upgrade item. On enable
 * it sets its label and starts a loop that runs every frame. The loop recomputes the total price
 * in the item's currency and enables the collider and the first sprite only when the player can
 * pay. It also shows the price and the currency icon. The DNA currencies leave the cost and the
 * button state unchanged.
 */
using BigNumbers;
using System.Collections;
using UnityEngine;

public class SubUpgradeButtonController : MonoBehaviour {
    public UpgradeItemController upgradeItem;
    public int UpgradeCount;

    public UILabel lb_button_title;
    public UISprite sp_button_sprite;
    public UILabel lb_button_cost;
    public UISprite sp_button_cost;

    BigNumber cost;
    BigNumber tempCost = 0;
    Player _player;
    GameUtil _gameUtil;
    BoxCollider thisCollider;

    private void OnEnable()
    {
        _player = Singleton<Player>.GetInstance;
        _gameUtil = Singleton<GameUtil>.GetInstance;
        thisCollider = GetComponent<BoxCollider>();

        UpdateUI();
        StartCoroutine(CheckCost());
    }

    private void UpdateUI()
    {
        // The title shows the level count, for example "+10".
        lb_button_title.text = "+" + UpgradeCount;
    }

    IEnumerator CheckCost()
    {
        while (true)
        {
            switch (upgradeItem.payType)
            {
                case en_wallet.gold:
                    tempCost = 0;
                    for (int i = 0; i < UpgradeCount; i++)
                    {
                        // Sums the price of each level bought, baseCost * coefficient^(level+i).
                        // With baseCost 100, coefficient 2, level 3 and a count of 2, this is 800
                        // + 1600 = 2400.
                        tempCost += upgradeItem.baseCost * upgradeItem.coefficient_gold.Pow(upgradeItem.level + i);
                    }
                    cost = tempCost;
                    EnableButton(_player.gold >= cost);
                    break;
                case en_wallet.dia:
                    // Diamond and brain prices use the item's single cost whatever UpgradeCount
                    // is.
                    cost = upgradeItem.cost;
                    EnableButton(_player.diamond >= cost);
                    break;
                case en_wallet.zombieBrain:
                    cost = upgradeItem.cost;
                    EnableButton(_player.zombieBrain >= cost);
                    break;
                // No DNA case recomputes cost, yet the label below still shows whatever cost last
                // held.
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
                    tempCost = 0;
                    for (int i = 0; i < UpgradeCount; i++)
                    {
                        // Levels below 5 cost level + 1 points each, and later levels cost
                        // baseCost. From level 3 with a count of 3 and baseCost 10, this is 4 + 5
                        // + 10 = 19.
                        if(upgradeItem.level + i < 5)
                        {
                            tempCost += (upgradeItem.level + 1 + i);
                        }
                        else
                        {
                            tempCost += upgradeItem.baseCost;
                        }
                    }
                    cost = tempCost;
                    EnableButton(_player.skillPoint >= cost);
                    break;
                case en_wallet.runePoint:
                    // A flat price per level, so a SpecialUpgrade item with baseCost 1 costs 10
                    // for a count of 10.
                    cost = upgradeItem.baseCost * UpgradeCount;
                    EnableButton(_player.runePoint >= cost);
                    break;
            }
            lb_button_cost.text = _gameUtil.GetNumberFormat(cost);

            // Yields one frame, so the price and affordability are checked every frame while the
            // loop runs.
            yield return null;
        }
    }

    private void EnableButton(bool isEnable)
    {
        // The currency icon is refreshed on every check. Turning the collider off stops clicks
        // when the player cannot pay.
        UpdateCostUI();
        if (isEnable)
        {
            thisCollider.enabled = true;
            sp_button_sprite.spriteName = "btn9";
        }
        else
        {
            thisCollider.enabled = false;
            sp_button_sprite.spriteName = "btn10";
        }
    }

    private void UpdateCostUI()
    {
        switch (upgradeItem.payType)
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
}
