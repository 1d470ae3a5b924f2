/*
 * Shows either a purchase prompt or the diamond shop when enabled, depending on isFirstAsk, and
 * hides both when disabled. Each diamond button passes one fixed product id to the IAPmanager
 * singleton. Closing is handed to whoever subscribed to ActiveDisable, which receives this shop.
 */
using UnityEngine;

public class CashShop : MonoBehaviour 
{

    public bool isFirstAsk;

    public GameObject shopWindow;
    public GameObject AskWindow;

    /// <summary>
    /// Raised by the NO and Confirm buttons so the owner can take the shop down.
    /// </summary>
    public event DisableEventHandler ActiveDisable;
    public delegate void DisableEventHandler(CashShop shop);

    private void OnEnable()
    {
        if(isFirstAsk)
        {
            shopWindow.SetActive(false);
            AskWindow.SetActive(true);
        }
        else
        {
            AskWindow.SetActive(false);
            shopWindow.SetActive(true);
        }
    }

    /// <summary>
    /// YES swaps from the prompt to the shop window.
    /// </summary>
    public void OnClickAskWindow_YES()
    {
        shopWindow.SetActive(true);             
        AskWindow.SetActive(false);
    }

    public void OnClickAskWindow_NO()
    {
        ActiveDisable(this);
    }

    public void OnClickDiamond1()
    {        
        Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_50);
    }

    public void OnClickDiamond2()
    {        
        Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_300);
    }

    public void OnClickDiamond3()
    {
        Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_650);
    }

    public void OnClickDiamond4()
    {        
        Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_1950);
    }

    public void OnClickDiamond5()
    {        
        Singleton<IAPmanager>.GetInstance.BuyItem(en_purchaseItems.dia_7500);
    }

    public void OnClickConfirm()
    {
        ActiveDisable(this);
    }

    /// <summary>
    /// Leaves both windows inactive so the next OnEnable starts from a known state.
    /// </summary>
    private void OnDisable()
    {
        shopWindow.SetActive(false);
        AskWindow.SetActive(false);
    }
}
