/*
 * When the loading tween completes, the mana bubble is shown again.
 */
using UnityEngine;

public class GameLoading : Singleton<GameLoading> {

	public UITexture				texture_LoadingBG;
	public TweenAlpha				tween_LoadingBG;

	public UISprite					sprite_zombieLoading;

	public void CompleteTween() {
		Singleton<SkillMana>.GetInstance.manaUIControl.SetVisibleBubble( true );
	}
}
