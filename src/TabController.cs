/*
 * Controls the new-item badge on one tab. InitTabController caches the player and ad manager,
 * finds the tab's upgrade items and starts a check that runs once a second. For ordinary tabs the
 * badge shows when the player can afford any item in the tab's currency. For the tab named ShopTab
 * it shows when any of three ad cooldowns has ended. InitTabController must run before either
 * loop, since both use the cached references.
 */
using System.Collections;
using UnityEngine;

public class TabController : MonoBehaviour
{
    public GameObject currentTab;
    UpgradeItemController[] itemList;
    GunnerUpgrade[] gunnerUpList;
    public UISprite newIcon;
    public en_wallet payType;

    Player _player;
    AdManager _adManager;
    WaitForSeconds whileDelay;

    BigNumbers.BigNumber tempPriceDNA;
    long nowTime;

    public void InitTabController()
    {
        _player = Singleton<Player>.GetInstance;
        _adManager = Singleton<AdManager>.GetInstance;

        // One WaitForSeconds is created here and reused on every pass of the loop.
        whileDelay = new WaitForSeconds(1f);

        // The tab is switched on only for the search, because GetComponentsInChildren without
        // includeInactive skips inactive objects. It is switched off again afterwards.
        currentTab.SetActive(true);
        itemList = currentTab.GetComponentsInChildren<UpgradeItemController>();
        gunnerUpList = currentTab.GetComponentsInChildren<GunnerUpgrade>();
        newIcon.enabled = false;
        currentTab.SetActive(false);

        try
        {
            if (currentTab.name != "ShopTab")
                StartCoroutine(CheckNew());
            else
                StartCoroutine(CheckNewShop());
        }
        catch (System.Exception)
        {

        }
    }

    IEnumerator CheckNew()
    {
        while (true)
        {
            tempPriceDNA = 0;
            bool isNew = false;

            for (int i = 0; i < itemList.Length; i++)
            {
                // Affordability uses the tab's payType, not each item's. One affordable item is
                // enough to show the badge, and DNA tabs never show it.
                switch (payType)
                {
                    case en_wallet.gold:
                        if (_player.gold >= itemList[i].cost)
                        {
                            isNew = true;
                        }
                        break;
                    case en_wallet.dia:
                        if (_player.diamond >= itemList[i].cost)
                        {
                            isNew = true;
                        }
                        break;
                    case en_wallet.zombieBrain:
                        if (_player.zombieBrain >= itemList[i].cost)
                        {
                            isNew = true;
                        }
                        break;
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
                        if (_player.skillPoint >= itemList[i].cost)
                        {
                            isNew = true;
                        }
                        break;
                    case en_wallet.runePoint:
                        if (_player.runePoint >= itemList[i].cost)
                        {
                            isNew = true;
                        }
                        break;
                }
            }

            if (isNew)
                newIcon.enabled = true;
            else
                newIcon.enabled = false;

            yield return whileDelay;
        }
    }

    IEnumerator CheckNewShop()
    {
        while (true)
        {
            // The end values are compared directly with DateTime.Now.Ticks, which counts
            // 100-nanosecond units of local time, so they have to be stored in that unit.
            nowTime = System.DateTime.Now.Ticks;
            if (nowTime > _adManager.Ad_diamondCool_end_sec || nowTime > _adManager.Ad_scratchCardCool_end_sec || nowTime > _adManager.Ad_goldCool_end_sec)
            {
                newIcon.enabled = true;
            }
            else
            {
                newIcon.enabled = false;
            }
            yield return whileDelay;
        }
    }
}
