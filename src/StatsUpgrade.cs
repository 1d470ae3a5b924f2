/*
 * Refreshes a gunner's shared stats-upgrade row. It shows the gunner's level_Stats and its
 * formatted GetStatsUpgradePrice, and colours the button green when the player's zombieBrain
 * covers that price and grey otherwise. The price widgets are always shown, because this row has
 * no mastered state.
 */
using UnityEngine;

public class StatsUpgrade : MonoBehaviour
{
    public UISprite button;
    public UISprite sprite_price;
    public UILabel label_price;

    public UILabel label_level;
    Player _player;
    Gunner _gunnerComponent;

    public void UpdateInfo(Gunner gunner)
    {
        _player = Player.GetInstance;
        _gunnerComponent = gunner;
        label_price.text = GameUtil.GetInstance.GetNumberFormat(_gunnerComponent.GetStatsUpgradePrice());
        label_level.text = gunner.level_Stats.ToString();

        if (_player.zombieBrain >= _gunnerComponent.GetStatsUpgradePrice())
            button.color = new Color32(159, 255, 90, 255);
        else
            button.color = new Color32(199, 199, 199, 255);

        sprite_price.gameObject.SetActive(true);
        label_price.gameObject.SetActive(true);
	}
}
