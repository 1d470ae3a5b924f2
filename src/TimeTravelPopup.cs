/*
 * Each time it is enabled, refreshes both count labels from Player, formatting the brain count
 * through GetNumberFormat and prefixing each with x. Yes and No clicks go to DialogManager.
 */
using UnityEngine;

public class TimeTravelPopup : MonoBehaviour
{

    public UILabel zBrainCount;
    public UILabel zClearTicketCount;

    void OnEnable()
    {
        zBrainCount.text = "x " +
            Singleton<GameUtil>.GetInstance.GetNumberFormat(Singleton<Player>.GetInstance.TimeTravelZombieBrain());
        zClearTicketCount.text = "x " +
            Singleton<Player>.GetInstance.TimeTravelClearTicket().ToString();
    }

    public void OnClickYES()
    {
        Singleton<DialogManager>.GetInstance.TimeTravelDialog_Button_YES();
    }

    public void OnClickNO()
    {
        Singleton<DialogManager>.GetInstance.TimeTravelDialog_Button_NO();
    }


}
