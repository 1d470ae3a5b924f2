/*
 * SetLevel fills the first level pips and shows the rest as background; with five pips, level 2
 * fills two, and 0 or less fills none.
 */
using UnityEngine;

public class ZombieWareLevel : MonoBehaviour {

	public UISprite[] levelSprite;

	public ZombieWareLevel(){}

	public void SetLevel(int level){
		for(int i=0;i<levelSprite.Length;i++) {
			if(i<level) {
				levelSprite[i].spriteName = "icon_warelevel";
			} else {
				levelSprite[i].spriteName = "icon_warelevel_bg";
			}
		}
	}
}
