/*
 * Plays the reveal sequence of a bought package. OnClickConfirmButton resets the step counter,
 * hides the package background and shows the first item. Each later click shows the next item with
 * a scale tween and a sound, and the click after the last item closes the popup. Packages 3 and 4
 * create a compensation zombieware, add it to the player on each zombieware step, and show its
 * icon from the zombieware atlas. SetPurchaseItem must run first to pick the package, its name and
 * its background.
 */
using UnityEngine;

public class PackageItemController : MonoBehaviour
{
    public UILabel itemName;
    public UISprite itemBG;
    public UISprite itemSprite;
    public UILabel itemCount;
    public UISprite blackBG;
    public UIAtlas uiAtlas;
    public UIAtlas zwAtlas;

    public TweenScale itemScale;

    private en_purchaseItems purchaseItem;
    private Player _player;

    /// <summary>
    /// Reveal step index: 0 is the first item. Only OnClickConfirmButton resets it, and OnClickItem
    /// increments it after every click.
    /// </summary>
    private int ClickCount = 0;

    public void SetPurchaseItem(en_purchaseItems purchaseItem)
    {
        this.purchaseItem = purchaseItem;
        UpdateUI();
    }

    private void UpdateUI()
    {
        switch (purchaseItem)
        {
            case en_purchaseItems.package_1:
                itemName.text = Localization.Get("packageItem1_name");
                itemBG.spriteName = "icon_shop_package_bg1";
                break;
            case en_purchaseItems.package_2:
                itemName.text = Localization.Get("packageItem2_name");
                itemBG.spriteName = "icon_shop_package_bg2";
                break;
            case en_purchaseItems.package_3:
                itemName.text = Localization.Get("packageItem3_name");
                itemBG.spriteName = "icon_shop_package_bg3";
                break;
            case en_purchaseItems.package_4:
                itemName.text = Localization.Get("packageItem4_name");
                itemBG.spriteName = "icon_shop_package_bg4";
                break;
            default:
                break;
        }
    }

    public void OnEnable()
    {
        // OnClickItem needs the player for the zombieware steps of packages 3 and 4.
        _player = Singleton<Player>.GetInstance;
    }


    public void OnClickConfirmButton()
    {
        ClickCount = 0;
        itemBG.gameObject.SetActive(false);
        blackBG.gameObject.SetActive(true);
        OnClickItem();
    }

    public void OnClickItem()
    {
        // Reset on every click because the zombieware steps switch the sprite to zwAtlas.
        itemSprite.atlas = uiAtlas;
        switch (purchaseItem)
        {
            // package_1 shows two items and closes on the third click.
            case en_purchaseItems.package_1:
                if (ClickCount == 0)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_sweep";
                    itemCount.text = "x 300";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 1)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "mana_potion";
                    itemCount.text = "x 50";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 2)
                {
                    CloseDialog();
                }
                break;
            // package_2 shows three items and closes on the fourth click.
            case en_purchaseItems.package_2:
                if (ClickCount == 0)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_brain";
                    itemCount.text = "x 1000";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 1)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "dna_all";
                    itemCount.text = "x 200";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 2)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_diamond";
                    itemCount.text = "x 100";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 3)
                {
                    CloseDialog();
                }
                break;
            case en_purchaseItems.package_3:
                if (ClickCount == 0)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_diamond";
                    itemCount.text = "x 200";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 1)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_scratchCard2";
                    itemCount.text = "x 10";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 2 || ClickCount == 3)
                {
                    ZombieWareInfo zwInfo = _player.CreateCompensationZombieware();
                    _player.AddZombieware(zwInfo);
                    itemScale.ResetToBeginning();
                    itemSprite.atlas = zwAtlas;
                    itemSprite.spriteName = IconChange(zwInfo);
                    itemCount.text = "x 1";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 4)
                {
                    CloseDialog();
                }
                break;
            case en_purchaseItems.package_4:
                if (ClickCount == 0)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_diamond";
                    itemCount.text = "x 500";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 1)
                {
                    itemScale.ResetToBeginning();
                    itemSprite.spriteName = "icon_scratchCard3";
                    itemCount.text = "x 5";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 2 || ClickCount == 3 || ClickCount == 4 || ClickCount == 5 || ClickCount == 6)
                {
                    ZombieWareInfo zwInfo = _player.CreateCompensationZombieware();
                    _player.AddZombieware(zwInfo);
                    itemScale.ResetToBeginning();
                    itemSprite.atlas = zwAtlas;
                    itemSprite.spriteName = IconChange(zwInfo);
                    itemCount.text = "x 1";
                    itemScale.PlayForward();
                }
                else if (ClickCount == 7)
                {
                    CloseDialog();
                }
                break;
            default:
                // An unknown package closes the popup on the first click.
                Singleton<DialogManager>.GetInstance.DisablePackagePopup();
                break;
        }
        // The sound and the increment also happen on the closing click. Any later click matches no
        // branch and only plays the sound.
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.se_scratch_win);
        ClickCount++;
    }

    void CloseDialog()
    {
        itemBG.gameObject.SetActive(true);
        // Zero scale hides the item sprite until the next tween scales it up again.
        itemSprite.transform.localScale = new Vector3(0f, 0f, 1f);
        blackBG.gameObject.SetActive(false);
        itemScale.enabled = false;
        Singleton<DialogManager>.GetInstance.DisablePackagePopup();
    }

    string IconChange(ZombieWareInfo zwInfo)
    {
        int index = 0;
        switch (zwInfo.type)
        {
            case en_zombieWareType.CLOTHS:
                // The index is the name's position in Enum.GetValues, which is sorted by value,
                // not the declared number. Enum.Parse throws if the name is not a member.
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwCloths)), System.Enum.Parse(typeof(en_zwCloths), zwInfo.name));
                return "zw_Clothes_" + index;
            case en_zombieWareType.ACCESSORYS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwAccessorys)), System.Enum.Parse(typeof(en_zwAccessorys), zwInfo.name));
                return "zw_Accessorys_" + index;
            case en_zombieWareType.ELECTRONICS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwElectronics)), System.Enum.Parse(typeof(en_zwElectronics), zwInfo.name));
                return "zw_Electronics_" + index;
            case en_zombieWareType.HOUSEHOLD:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwHousehold)), System.Enum.Parse(typeof(en_zwHousehold), zwInfo.name));
                return "zw_Household_" + index;
            case en_zombieWareType.MEDICINES:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwMedicines)), System.Enum.Parse(typeof(en_zwMedicines), zwInfo.name));
                return "zw_Medicines_" + index;
            case en_zombieWareType.FOODS:
                index = System.Array.IndexOf(System.Enum.GetValues(typeof(en_zwFoods)), System.Enum.Parse(typeof(en_zwFoods), zwInfo.name));
                return "zw_Foods_" + index;
            default:
                break;
        }
        // An unknown type gives an empty sprite name.
        return string.Empty;
    }

}
