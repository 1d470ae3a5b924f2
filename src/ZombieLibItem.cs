/*
 * Shows one collection page for the zombie family picked by zl_type. When enabled, it reads that
 * family's flag masks from Player, sets each slot's zombie, button sprite and diaArr object on or
 * off, and writes a collected-of-total label. Slots are matched to flags by position in
 * Enum.GetValues order with None and All skipped, so the three inspector arrays must follow that
 * order. OnEnable must run before UpdateSampleCount, since it supplies the player reference and
 * builder both methods use.
 */
using System;
using System.Text;
using UnityEngine;

public class ZombieLibItem : MonoBehaviour
{
    /// <summary>
    /// Chooses which family's masks and enum are read. A value with no case below changes no slot,
    /// and the label reads 0/0.
    /// </summary>
    public en_zombieType zl_type;
    /// <summary>
    /// Index i belongs to the i-th flag of the family enum, counted without None and All; shorter
    /// arrays throw IndexOutOfRangeException at the first slot past their end.
    /// </summary>
    public GameObject[] zombie;
    public GameObject[] diaArr;
    public UISprite[] btnSpriteArr;
    public UILabel sampleCount;

    private StringBuilder temp_spriteName;
    private Player _player;
    /// <summary>
    /// Reused for the label text. It is recreated on each enable, and its Length is reset before
    /// each build.
    /// </summary>
    private StringBuilder _countString;

    /// <summary>
    /// The player and builder are fetched here, before the two refreshes, because both methods
    /// dereference them. The page is therefore rebuilt from current data each time it is shown.
    /// </summary>
    void OnEnable()
    {
        _player = Singleton<Player>.GetInstance;
        _countString = new StringBuilder();

        OnOffColorSprite();
        UpdateSampleCount();
    }

    /// <summary>
    /// Walks every value of the selected family enum and skips None and All. For each remaining
    /// flag, it sets the slot at a running counter, so the slot index follows enum value order, not
    /// names.
    /// </summary>
    void OnOffColorSprite()
    {
        // Counts only the flags actually handled. It is the array index, so it starts at 0 and
        // grows by one per handled flag.
        int zombie_count = 0;

        switch (zl_type)
        {
            case en_zombieType.BoyZombie:
                {
                    // Enum.GetValues returns values sorted by magnitude. For example, with None=0,
                    // A=1, B=2, C=4 and All=7, A, B and C use slots 0, 1 and 2.
                    foreach (en_boyZombie type in Enum.GetValues(typeof(en_boyZombie)))
                    {
                        if (type != en_boyZombie.None && type != en_boyZombie.All)
                        {
                            // (mask & type) == type holds only when every bit of type is set in
                            // the mask. For example, mask 5 (binary 101) with type 4 gives 4, so
                            // the slot counts as collected; with type 2 it gives 0.
                            if ((_player.zlBoyZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                // A collected slot shows its zombie and turns the button sprite
                                // off; an uncollected one does the opposite below.
                                btnSpriteArr[zombie_count].enabled = false;

                                // The second mask is checked only for collected slots. The diaArr
                                // object is hidden when this flag is also set there and shown
                                // otherwise.
                                if ((_player.zlBoyZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                // Uncollected slots hide the zombie and re-enable the button
                                // sprite; their diaArr entry is not touched here.
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            // Advanced only inside the None/All filter, so those two values never
                            // use a slot.
                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.GirlZombie:
                {
                    // Girl family: same slot rule, reading zlGirlZombie for collected slots and
                    // zlGirlZombieDia for the diaArr state.
                    foreach (en_girlZombie type in Enum.GetValues(typeof(en_girlZombie)))
                    {
                        if (type != en_girlZombie.None && type != en_girlZombie.All)
                        {
                            if ((_player.zlGirlZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlGirlZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.DogZombie:
                {
                    // Dog family: same slot rule with zlDogZombie and zlDogZombieDia; slot i is
                    // the i-th dog flag by value.
                    foreach (en_dogZombie type in Enum.GetValues(typeof(en_dogZombie)))
                    {
                        if (type != en_dogZombie.None && type != en_dogZombie.All)
                        {
                            if ((_player.zlDogZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlDogZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.DoctorZombie:
                {
                    // Doctor family: same rule with zlDoctorZombie and zlDoctorZombieDia.
                    foreach (en_doctorZombie type in Enum.GetValues(typeof(en_doctorZombie)))
                    {
                        if (type != en_doctorZombie.None && type != en_doctorZombie.All)
                        {
                            if ((_player.zlDoctorZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlDoctorZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.CrazyZombie:
                {
                    // Crazy family: same rule with zlCrazyZombie and zlCrazyZombieDia.
                    foreach (en_crazyZombie type in Enum.GetValues(typeof(en_crazyZombie)))
                    {
                        if (type != en_crazyZombie.None && type != en_crazyZombie.All)
                        {
                            if ((_player.zlCrazyZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlCrazyZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.HungryZombie:
                {
                    // Hungry family: same rule with zlHungryZombie and zlHungryZombieDia.
                    foreach (en_hungryZombie type in Enum.GetValues(typeof(en_hungryZombie)))
                    {
                        if (type != en_hungryZombie.None && type != en_hungryZombie.All)
                        {
                            if ((_player.zlHungryZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlHungryZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.BoxerZombie:
                {
                    // Boxer family: same rule with zlBoxerZombie and zlBoxerZombieDia.
                    foreach (en_boxerZombie type in Enum.GetValues(typeof(en_boxerZombie)))
                    {
                        if (type != en_boxerZombie.None && type != en_boxerZombie.All)
                        {
                            if ((_player.zlBoxerZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlBoxerZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.GiantZombie:
                {
                    // Giant family: same rule with zlGiantZombie and zlGiantZombieDia.
                    foreach (en_giantZombie type in Enum.GetValues(typeof(en_giantZombie)))
                    {
                        if (type != en_giantZombie.None && type != en_giantZombie.All)
                        {
                            if ((_player.zlGiantZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlGiantZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
            case en_zombieType.HunchbackZombie:
                {
                    // Hunchback family: same rule with zlHunchbackZombie and zlHunchbackZombieDia.
                    // The arrays on a hunchback page must be as long as this enum's flag count.
                    foreach (en_hunchbackZombie type in Enum.GetValues(typeof(en_hunchbackZombie)))
                    {
                        if (type != en_hunchbackZombie.None && type != en_hunchbackZombie.All)
                        {
                            if ((_player.zlHunchbackZombie & type) == type)
                            {
                                zombie[zombie_count].SetActive(true);
                                btnSpriteArr[zombie_count].enabled = false;

                                if ((_player.zlHunchbackZombieDia & type) == type)
                                {
                                    diaArr[zombie_count].SetActive(false);
                                }
                                else
                                {
                                    diaArr[zombie_count].SetActive(true);
                                }
                            }
                            else
                            {
                                zombie[zombie_count].SetActive(false);
                                btnSpriteArr[zombie_count].enabled = true;
                            }

                            zombie_count++;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Builds the label text, the localized zombieSample string followed by collected/total, for
    /// example text 3/6. Public, so it can be called again while enabled, but only after OnEnable
    /// has set the player and builder.
    /// </summary>
    public void UpdateSampleCount()
    {
        int getCount = 0;
        int sumCount = 0;

        switch (zl_type)
        {
            case en_zombieType.BoyZombie:
                {
                    // Unlike OnOffColorSprite, this loop does not skip None or All; every enum
                    // value is passed to IsFlagSet.
                    foreach (en_boyZombie type in Enum.GetValues(typeof(en_boyZombie)))
                    {
                        if ((_player.zlBoyZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    // One is taken off any nonzero count and never below zero. For example, four
                    // values passing IsFlagSet give 3, and none gives 0.
                    if (getCount != 0)
                        getCount -= 1;

                    // The total counts enum names minus the two that are not zombies, None and
                    // All. For example, eight names give 6. Adding another non-zombie name would
                    // throw the total off.
                    sumCount = Enum.GetNames(typeof(en_boyZombie)).Length - 2;
                }
                break;
            case en_zombieType.GirlZombie:
                {
                    // Girl family: same counting over zlGirlZombie, with the same minus-one and
                    // minus-two adjustments.
                    foreach (en_girlZombie type in Enum.GetValues(typeof(en_girlZombie)))
                    {
                        if ((_player.zlGirlZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_girlZombie)).Length - 2;
                }
                break;
            case en_zombieType.DogZombie:
                {
                    // Dog family: same counting over zlDogZombie.
                    foreach (en_dogZombie type in Enum.GetValues(typeof(en_dogZombie)))
                    {
                        if ((_player.zlDogZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_dogZombie)).Length - 2;
                }
                break;
            case en_zombieType.DoctorZombie:
                {
                    // Doctor family: same counting over zlDoctorZombie.
                    foreach (en_doctorZombie type in Enum.GetValues(typeof(en_doctorZombie)))
                    {
                        if ((_player.zlDoctorZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_doctorZombie)).Length - 2;
                }
                break;
            case en_zombieType.CrazyZombie:
                {
                    // Crazy family: same counting over zlCrazyZombie.
                    foreach (en_crazyZombie type in Enum.GetValues(typeof(en_crazyZombie)))
                    {
                        if ((_player.zlCrazyZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_crazyZombie)).Length - 2;
                }
                break;
            case en_zombieType.HungryZombie:
                {
                    // Hungry family: same counting over zlHungryZombie.
                    foreach (en_hungryZombie type in Enum.GetValues(typeof(en_hungryZombie)))
                    {
                        if ((_player.zlHungryZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_hungryZombie)).Length - 2;
                }
                break;
            case en_zombieType.BoxerZombie:
                {
                    // Boxer family: same counting over zlBoxerZombie.
                    foreach (en_boxerZombie type in Enum.GetValues(typeof(en_boxerZombie)))
                    {
                        if ((_player.zlBoxerZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_boxerZombie)).Length - 2;
                }
                break;
            case en_zombieType.GiantZombie:
                {
                    // Giant family: same counting over zlGiantZombie.
                    foreach (en_giantZombie type in Enum.GetValues(typeof(en_giantZombie)))
                    {
                        if ((_player.zlGiantZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_giantZombie)).Length - 2;
                }
                break;
            case en_zombieType.HunchbackZombie:
                {
                    // Hunchback family: same counting over zlHunchbackZombie.
                    foreach (en_hunchbackZombie type in Enum.GetValues(typeof(en_hunchbackZombie)))
                    {
                        if ((_player.zlHunchbackZombie).IsFlagSet(type))
                        {
                            getCount++;
                        }
                    }

                    if (getCount != 0)
                        getCount -= 1;

                    sumCount = Enum.GetNames(typeof(en_hunchbackZombie)).Length - 2;
                }
                break;
        }

        // Clearing Length reuses the builder's buffer, so repeated refreshes don't append to old
        // text.
        _countString.Length = 0;
        _countString.Append(Localization.Get("zombieSample"));
        _countString.Append(" ");
        // StringBuilder.Append(int) writes the number in decimal. For example, getCount 3 and
        // sumCount 6 give the suffix 3/6 after the localized word and a space.
        _countString.Append(getCount);
        _countString.Append("/");
        _countString.Append(sumCount);

        sampleCount.text = _countString.ToString();
    }
}
