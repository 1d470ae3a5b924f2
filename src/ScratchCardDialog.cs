/*
 * Switches the scratch-card window between its normal and premium panels and keeps the card counts
 * on screen current. Each enable resets the view to the normal panel, fills the diamond label and
 * starts a loop that rewrites both card-count labels every half second of real time. The two tab
 * handlers only swap panel visibility, button tint and whether the diamond label shows, so they
 * can be called in any order.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class ScratchCardDialog : MonoBehaviour
{

    public GameObject normalScratchCardDialog;
    public GameObject premiumScratchCardDialog;
    public UISprite  normalScratchCardButton;
    public UISprite  premiumScratchCardButton;
    public UILabel normalScratchCardCount;
    public UILabel premiumScratchCardCount;

    /// <summary>
    /// Tab tint pair: index 0 marks the selected tab and index 1 the other one, so the array needs
    /// at least two entries or the handlers below throw.
    /// </summary>
    public Color[] buttonSpriteColor;


    public GameObject invenUI;
    public GameObject UIPopup_top;
    public UILabel   diamond_label;

    private Player _player;
    private GameUtil _gameUtil;

    //----> init
    void OnEnable()
    {
        _player = Singleton<Player>.GetInstance;
        _gameUtil = Singleton<GameUtil>.GetInstance;
            
        premiumScratchCardDialog.SetActive(false);
        premiumScratchCardButton.color = buttonSpriteColor[1];

        // Opening always lands on the normal tab, whichever tab was showing when the window was
        // last closed.
        normalScratchCardDialog.SetActive(true);
        normalScratchCardButton.color = buttonSpriteColor[0];

        diamond_label.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.diamond);
        // The diamond count is only shown on the premium tab, so it starts hidden here and the tab
        // handlers toggle it.
        diamond_label.gameObject.SetActive(false);

        StartCoroutine(CountCheck());
    }

    /// <summary>
    /// Rewrites only the text; whether the label is visible stays with the tab handlers.
    /// </summary>
    public void UpdateDiamondUI () 
    {		
        diamond_label.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(_player.diamond);
    }

    /// <summary>
    /// Loops without end, reusing the two builders by clearing their length each pass, so a count
    /// of 12 shows as "x12"; each pass then waits until realtimeSinceStartup passes the target
    /// computed on the last line.
    /// </summary>
    IEnumerator CountCheck () {

        var normal = new System.Text.StringBuilder ();
        var premium = new System.Text.StringBuilder ();

        for (;;) {

            //-->Update Normal Scratch Card Count.
            normal.Length = 0;
            normal.Append ("x");
            normal.Append (_gameUtil.GetNumberFormat (_player.normalScratchCard));
            normalScratchCardCount.text = normal.ToString ();

            //-->Update Premium Scratch Card Count.
            premium.Length = 0;
            premium.Append ("x");
            premium.Append (_gameUtil.GetNumberFormat (_player.premiumScratchCard));
            premiumScratchCardCount.text = premium.ToString ();
            yield return StartCoroutine (GameUtil.WaitForRealSeconds (Time.realtimeSinceStartup + 0.5f));
        }
    }

    // ============================================================
    #region -- Normal Button
    // ============================================================
    public void OnClickNormalButton()
    {
        premiumScratchCardDialog.SetActive(false);
        premiumScratchCardButton.color = buttonSpriteColor[1];

        normalScratchCardDialog.SetActive(true);
        normalScratchCardButton.color = buttonSpriteColor[0];

        diamond_label.gameObject.SetActive(false);
    }
    // ============================================================
    #endregion
    // ============================================================

    // ============================================================
    #region -- Premium Button
    // ============================================================
    public void OnClickPremiumButton()
    {   
        // Mirror image of the normal handler: the premium panel and tint index 0 go to the premium
        // side, and the diamond label is shown.
        premiumScratchCardDialog.SetActive(true);
        premiumScratchCardButton.color = buttonSpriteColor[0];

        normalScratchCardDialog.SetActive(false);
        normalScratchCardButton.color = buttonSpriteColor[1];

        diamond_label.gameObject.SetActive(true);
    }
    // ============================================================
    #endregion
    // ============================================================
    // - << //Normal/Premium Button Click Function >>
    void OnDisable()
    {
    }
}
