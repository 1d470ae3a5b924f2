/*
 * Plays ending cut-scene UI by switching an element on and replaying its TweenAlpha from the
 * start. LableAnim handles the three text labels and FadeInOutCutScene the sprites. HideAllUI
 * switches every element off again.
 */
using UnityEngine;

public class EndingUI : MonoBehaviour
{
    public UISprite spriteEnding0;

    public UILabel labelEnding1;

    public UISprite spriteEnding2_0;
    public UISprite spriteEnding2_1;

    public UILabel labelEnding3;

    public UISprite spriteEnding4;

    public UILabel labelEnding5;

    
    public EndingUI ()
    {
    }


    //UI activate
    public void LableAnim(EndingController.en_ending cutScene)
    {
        TweenAlpha tweenObj = null;

        // Only findNote, Survivor and Continue pick a label; any other value leaves tweenObj null
        // and the next line throws.
        if (cutScene == EndingController.en_ending.findNote) tweenObj = labelEnding1.GetComponent<TweenAlpha>();
        else if (cutScene == EndingController.en_ending.Survivor) tweenObj = labelEnding3.GetComponent<TweenAlpha>();
        else if (cutScene == EndingController.en_ending.Continue) tweenObj = labelEnding5.GetComponent<TweenAlpha>();

        tweenObj.gameObject.SetActive(true);
        // Resetting before PlayForward makes a repeat play start from the tween's first value, not
        // from where it last stopped.
        tweenObj.ResetToBeginning();
        tweenObj.PlayForward();
    }
    //UI activate
    public void FadeInOutCutScene(EndingController.en_ending cutScene)
    {
        // Only zombieDie, noteDesc and gunners pick a sprite; any other value leaves this null and
        // the activation below throws.
        TweenAlpha tweenObj = null;

        if(cutScene == EndingController.en_ending.zombieDie)    tweenObj = spriteEnding0.GetComponent<TweenAlpha>();
        else if(cutScene == EndingController.en_ending.noteDesc)          
        { 
            tweenObj = spriteEnding2_0.GetComponent<TweenAlpha>();

            // noteDesc also starts the second sprite, so both fade in together.
            spriteEnding2_1.gameObject.SetActive(true);
            spriteEnding2_1.GetComponent<TweenAlpha>().ResetToBeginning();
            spriteEnding2_1.GetComponent<TweenAlpha>().PlayForward();
        }
        else if(cutScene == EndingController.en_ending.gunners)        tweenObj = spriteEnding4.GetComponent<TweenAlpha>();
        
        tweenObj.gameObject.SetActive(true);
        tweenObj.ResetToBeginning();
        tweenObj.PlayForward();


    }

    public void HideUI(GameObject go)
    {
        // Hides any object passed in, not only this UI's own elements.
        go.SetActive(false);
    }


    public void HideAllUI()
    {
        // Covers all seven elements, including the second noteDesc sprite.
        spriteEnding0.gameObject.SetActive(false);
        labelEnding1.gameObject.SetActive(false);
        spriteEnding2_0.gameObject.SetActive(false);
        spriteEnding2_1.gameObject.SetActive(false);
        labelEnding3.gameObject.SetActive(false);
        spriteEnding4.gameObject.SetActive(false);
        labelEnding5.gameObject.SetActive(false);
    }
}
