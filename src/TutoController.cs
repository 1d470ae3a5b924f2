/*
 * Shows tutorial boxes one at a time and pauses the game by setting Time.timeScale to 0 while a
 * box is open. A box opens only if TutoUtil has not marked it cleared. Clicking the box or the
 * background marks it cleared and opens the next box in its chain, either radio through
 * touchSkillGroup or gunnerUpgrade through scratchCard. When a chain ends, the dim background is
 * hidden and time returns to ConfigGame.gameSpeed_normal. tutoArr is indexed by the enum's integer
 * value, so its order must match en_tutoBoxType.
 */
using UnityEngine;

public class TutoController : Singleton<TutoController>
{
    /// <summary>
    /// The box currently open; OnClickBG reads it to close that box.
    /// </summary>
    private en_tutoBoxType runnigTuto;
    private bool isTutoRunning = false;
    public GameObject[] tutoArr;
    public GameObject tutoBgUI;
    public GameObject tutoBgBottom;
    public TutoUtil tutoUtil;

    public void ShowTutoBox(en_tutoBoxType tutoIndex)
    {
        if(!tutoUtil.IsClearTuto(tutoIndex))
        {
            BottomUIController.GetInstance.ResetTab();
            tutoArr[(int)tutoIndex].SetActive(true);
            isTutoRunning = true;
            runnigTuto = tutoIndex;
            // Time stays at 0 until a chain end in OnClckTutoBox restores it.
            Time.timeScale = 0;

            // Restarts the first child's TweenScale from the beginning, so a box that is shown
            // again animates in again.
            tutoArr[(int)tutoIndex].transform.GetChild(0).GetComponent<TweenScale>().ResetToBeginning();
            tutoArr[(int)tutoIndex].transform.GetChild(0).GetComponent<TweenScale>().PlayForward();

            // Only the first box of each chain turns the background on; later boxes in the chain
            // keep it.
            if(tutoIndex == en_tutoBoxType.radio || tutoIndex == en_tutoBoxType.gunnerUpgrade)
                SetvisibleTutoBG(true);
        }
    }

    public void OnClckTutoBox(GameObject tutoBoxObj, en_tutoBoxType tutoIndex)
    {
        // Cleared first, so the chained ShowTutoBox sets it true again only if a next box actually
        // opens.
        isTutoRunning = false;
        tutoBoxObj.SetActive(false);
        tutoUtil.ClearTuto(tutoIndex);
        switch(tutoIndex)
        {
            case en_tutoBoxType.radio:
            {
                // If the next step is already cleared, ShowTutoBox does nothing and isTutoRunning
                // stays false; the chain then ends below.
                ShowTutoBox(en_tutoBoxType.slashGage);
            }
            break;
            case en_tutoBoxType.slashGage:
            {
                ShowTutoBox(en_tutoBoxType.quickButton);
            }
            break;
            case en_tutoBoxType.quickButton:
            {
                ShowTutoBox(en_tutoBoxType.dragSkillGroup);
            }
            break;
            case en_tutoBoxType.dragSkillGroup:
            {
                ShowTutoBox(en_tutoBoxType.touchSkillGroup);
            }
            break;
            case en_tutoBoxType.touchSkillGroup:
            {
                SetvisibleTutoBG(false);
                Time.timeScale = ConfigGame.gameSpeed_normal;
            }
            break;
            case en_tutoBoxType.gunnerUpgrade:
            {
                ShowTutoBox(en_tutoBoxType.zomieLibrary);
            }
            break;
            case en_tutoBoxType.zomieLibrary:
            {
                ShowTutoBox(en_tutoBoxType.zombieWare);
            }
            break;
            case en_tutoBoxType.zombieWare:
            {
                ShowTutoBox(en_tutoBoxType.bonusStage);
            }
            break;
            case en_tutoBoxType.bonusStage:
            {
                ShowTutoBox(en_tutoBoxType.scratchCard);
            }
            break;
            case en_tutoBoxType.scratchCard:
            {
                SetvisibleTutoBG(false);
                Time.timeScale = ConfigGame.gameSpeed_normal;
            }
            break;
            default:
            {
                SetvisibleTutoBG(false);
                Time.timeScale = ConfigGame.gameSpeed_normal;
            }
            break;
        }
        // No next box opened: the chain ends and time resumes.
        if(!isTutoRunning)
        {
            SetvisibleTutoBG(false);
            Time.timeScale = ConfigGame.gameSpeed_normal;
        }
    }

    public void OnClickBG()
    {
        // Ignores background clicks when no box is open.
        if(isTutoRunning)
        {
            OnClckTutoBox(tutoArr[(int)runnigTuto], runnigTuto);
        }
    }

    public void SetvisibleTutoBG(bool visible)
    {
        tutoBgUI.SetActive(visible);
        tutoBgBottom.SetActive(visible);

        if(visible)
        {
            tutoBgUI.GetComponent<TweenAlpha>().ResetToBeginning();
            tutoBgUI.GetComponent<TweenAlpha>().PlayForward();
        }
    }
    /// <summary>
    /// Hides the boxes and clears the running flag but leaves Time.timeScale and the background as
    /// they are.
    /// </summary>
    public void HideAllTutoBox()
    {
        for(int i=0; i<tutoArr.Length; i++)
        {
            tutoArr[i].SetActive(false);
        }
        isTutoRunning = false;
    }
}
