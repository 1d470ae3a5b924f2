/*
 * Holds the prologue's labels and cut-scene sprites and plays their tweens when PrologueController
 * reaches each scene. LableAnim fades in a scene's text, FadeInOutCutScene a scene's picture,
 * MoveInMiniCutScene and ShakeZombies the extra sprites of two scenes, and HideAllUI turns
 * everything off for a skip.
 */
using UnityEngine;

public class PrologueUI : MonoBehaviour
{
	public UILabel labelDesc0;
	public UILabel labelDesc1;
	public UISprite spriteCutScene2;
	public UILabel labelDesc3;

	public UISprite spriteCutScene3BG;
	public UISprite spriteCutScene3_0;
	public UISprite spriteCutScene3_1;
	public UILabel labelDesc2;
	public UISprite spriteRed;

	public UISprite spriteCutScene4BG;
	public UISprite spriteCutScene4_0;
	public UISprite spriteCutScene4_1;
	public UISprite spriteCutScene4_2;

	public UISprite spriteCutScene5;

	public void LableAnim(PrologueController.en_prologue cutScene)
	{
		TweenAlpha alphaTween = null;
		TweenPosition posTween = null;

		// Only backgroundDesc0, backgroundDesc1, but3 and sample4 map to a label, and
		// PrologueController calls this only with those.
		if(cutScene == PrologueController.en_prologue.backgroundDesc0)
		{
			alphaTween = labelDesc0.GetComponent<TweenAlpha>();
		}
		else if(cutScene == PrologueController.en_prologue.backgroundDesc1)
		{
			alphaTween = labelDesc1.GetComponent<TweenAlpha>();
		}
		else if(cutScene == PrologueController.en_prologue.but3)
		{
			alphaTween = labelDesc3.GetComponent<TweenAlpha>();
		}
		else if(cutScene == PrologueController.en_prologue.sample4)
		{
			// The sample4 text uses labelDesc2 and also moves in, the only label with a position
			// tween.
			alphaTween = labelDesc2.GetComponent<TweenAlpha>();
			posTween = labelDesc2.GetComponent<TweenPosition>();
		}

		alphaTween.gameObject.SetActive(true);
		alphaTween.PlayForward();
		// Null for every scene but sample4.
		if(posTween != null)
		{
			posTween.PlayForward();
		}
		
	}

	public void FadeInOutCutScene(PrologueController.en_prologue cutScene)
	{
		TweenAlpha alphaTween = null;
		
		// applouse2, sample4, zombieFlood5 and drNamAlone6 each map to one sprite, matching the
		// scenes PrologueController passes here.
		if(cutScene == PrologueController.en_prologue.applouse2)
		{
			alphaTween = spriteCutScene2.GetComponent<TweenAlpha>();
		}
		else if(cutScene == PrologueController.en_prologue.sample4)
		{
			alphaTween = spriteCutScene3BG.GetComponent<TweenAlpha>();
			// sample4 also fades in a red overlay along with its background.
			spriteRed.gameObject.SetActive(true);
			spriteRed.GetComponent<TweenAlpha>().PlayForward();
		}
		else if(cutScene == PrologueController.en_prologue.zombieFlood5)
		{
			alphaTween = spriteCutScene4BG.GetComponent<TweenAlpha>();
		}
		else if(cutScene == PrologueController.en_prologue.drNamAlone6)
		{
			alphaTween = spriteCutScene5.GetComponent<TweenAlpha>();
		}

		alphaTween.gameObject.SetActive(true);
		alphaTween.PlayForward();
	}

	public void MoveInMiniCutScene()
	{
		// The two sample4 sprites slide and fade in; PrologueController calls this two seconds
		// into that scene.
		spriteCutScene3_0.gameObject.SetActive(true);
		spriteCutScene3_1.gameObject.SetActive(true);

		spriteCutScene3_0.GetComponent<TweenPosition>().PlayForward();
		spriteCutScene3_1.GetComponent<TweenPosition>().PlayForward();
		spriteCutScene3_0.GetComponent<TweenAlpha>().PlayForward();
		spriteCutScene3_1.GetComponent<TweenAlpha>().PlayForward();
	}

	public void ShakeZombies()
	{
		spriteCutScene4_0.gameObject.SetActive(true);
		spriteCutScene4_1.gameObject.SetActive(true);
		spriteCutScene4_2.gameObject.SetActive(true);

		spriteCutScene4_0.GetComponent<TweenAlpha>().PlayForward();
		spriteCutScene4_1.GetComponent<TweenAlpha>().PlayForward();
		spriteCutScene4_2.GetComponent<TweenAlpha>().PlayForward();

		// Delays 1, 2 and 3 with times 7, 6 and 5 stagger the starts but end all three shakes at 8
		// seconds, the length PrologueController waits on zombieFlood5. Each shake moves the
		// sprite's parent, by up to 10 across and 50 up and down in local space.
		iTween.ShakePosition(spriteCutScene4_0.transform.parent.gameObject,iTween.Hash("x",10,"y",50,"time",7,"delay",1,"islocal",true));
		iTween.ShakePosition(spriteCutScene4_1.transform.parent.gameObject,iTween.Hash("x",10,"y",50,"time",6,"delay",2,"islocal",true));
		iTween.ShakePosition(spriteCutScene4_2.transform.parent.gameObject,iTween.Hash("x",10,"y",50,"time",5,"delay",3,"islocal",true));
	}

	public void HideUI(GameObject ui)
	{
		ui.SetActive(false);
	}

	public void HideAllUI()
	{
		// Turns off every label and sprite of every scene, so a skip leaves none of the
		// interrupted scene on screen.
		labelDesc0.gameObject.SetActive(false);
		labelDesc1.gameObject.SetActive(false);
		labelDesc3.gameObject.SetActive(false);
		spriteCutScene2.gameObject.SetActive(false);
		spriteCutScene3BG.gameObject.SetActive(false);
		spriteCutScene3_0.gameObject.SetActive(false);
		spriteCutScene3_1.gameObject.SetActive(false);
		labelDesc2.gameObject.SetActive(false);
		spriteRed.gameObject.SetActive(false);
		spriteCutScene4BG.gameObject.SetActive(false);
		spriteCutScene4_0.gameObject.SetActive(false);
		spriteCutScene4_1.gameObject.SetActive(false);
		spriteCutScene4_2.gameObject.SetActive(false);
		spriteCutScene5.gameObject.SetActive(false);
	}
}
