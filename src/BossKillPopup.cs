/*
 * Shows the reward popup after a boss kill. It rolls a count for each slot, animates the slots in,
 * then runs a roulette that lights slots in turn and awards the one it stops on. Won slots move
 * from _itemList to _GetItemList, and that count also sets the next single-spin price. After each
 * roll a 30-second countdown runs; buying a paid spin stops it by name, the end of that spin
 * restarts it, and when it finishes it saves the game and closes the dialog. isGambling keeps the
 * buttons from starting overlapping spins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;

public class BossKillPopup : MonoBehaviour
{
    public UISprite touchBlack;
    public GameObject touchBlack_front;
    public TweenScale titleObj;
    public TweenScale label_desc;
    public GameObject buttonGroup;
    public GameObject bonusButtonGroup;
    public GameObject button_bonus_all;
    public UILabel label_day;
    public UILabel countDown;
    public UILabel label_dia;
    public BossKillCompensationItem[] itemArray;
    public UILabel oneBonusPriceLabel;
    public UILabel allBonusPriceLabel;

    List<BossKillCompensationItem> _itemList;
    List<BossKillCompensationItem> _GetItemList;
    /// <summary>
    /// Seconds shown by CountDownTimer; SetTimer(_countDownMax) restores the full count before each
    /// paid roll.
    /// </summary>
    readonly int _countDownMax = 30;
    /// <summary>
    /// The price actually charged by OnClickBonus_all; UpdateDiamond computes its label separately.
    /// </summary>
    readonly BigNumber _bonusAllPrice = 25;
    readonly BigNumber _bonusBasePrice = 5;

    int _downTime;
    System.Text.StringBuilder _timerString;
    GameUtil _gameUtil;
    Player _player;
    SoundManager _soundManager;

    /// <summary>
    /// True while a paid roll is being bought or run; the bonus handlers ignore clicks while it is
    /// set, and CountDownTimer stops looping.
    /// </summary>
    public bool isGambling;

    void Awake()
    {
        _gameUtil = Singleton<GameUtil>.GetInstance;
        _player = Singleton<Player>.GetInstance;
        _soundManager = Singleton<SoundManager>.GetInstance;
    }

    void OnEnable()
    {
        // InitGamble runs first because UpdateDiamond, called from InitAnimUI, reads _GetItemList,
        // which InitGamble creates.
        InitGamble();
        InitAnimUI();
        StartCoroutine(AnimBossKillPopup());
    }

    void InitAnimUI()
    {
        touchBlack_front.SetActive(false);
        _timerString = new System.Text.StringBuilder();
        touchBlack.alpha = 0;
        titleObj.gameObject.SetActive(false);
        label_desc.gameObject.SetActive(false);
        button_bonus_all.SetActive(true);
        bonusButtonGroup.GetComponent<UITable>().padding = Vector2.right * 20f;
        bonusButtonGroup.GetComponent<UITable>().repositionNow = true;
        buttonGroup.gameObject.SetActive(false);
        countDown.gameObject.SetActive(false);

        _downTime = _countDownMax;

        for (int i = 0; i < itemArray.Length; i++)
        {
            // Slots start shrunk and hidden; AnimBossKillPopup pops them in one by one.
            itemArray[i].transform.localScale = Vector3.one * 0.1f;
            itemArray[i].gameObject.SetActive(false);
        }
        label_day.text = "DAY " + Singleton<StageController>.GetInstance.currentDay.ToString();
        UpdateDiamond();
    }

    public void UpdateDiamond()
    {
        label_dia.text = _gameUtil.GetNumberFormat(_player.diamond);
        // The label is the base price times the slot count, so 5 slots show x25.
        allBonusPriceLabel.text = "x" + _gameUtil.GetNumberFormat(_bonusBasePrice * itemArray.Length);
        // The single-spin price grows by 2 per won slot: 1 won shows 5, 2 won show 7, 3 won show
        // 9. With none won, as on first open, it reads 3.
        oneBonusPriceLabel.text = "x" + _gameUtil.GetNumberFormat(_bonusBasePrice + (((_GetItemList.Count) - 1) * 2));
    }

    IEnumerator AnimBossKillPopup()
    {
        _soundManager.StopBGM();

        TweenAlpha.Begin(touchBlack.gameObject, 1f, 1f);
        yield return new WaitForSeconds(0.5f);

        titleObj.gameObject.SetActive(true);
        titleObj.ResetToBeginning();
        titleObj.PlayForward();
        _soundManager.PlaySFX(en_effectSound.bossResult);
        yield return new WaitForSeconds(titleObj.duration);

        label_desc.gameObject.SetActive(true);
        label_desc.ResetToBeginning();
        label_desc.PlayForward();

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < itemArray.Length; i++)
        {
            itemArray[i].gameObject.SetActive(true);
            iTween.ScaleTo(itemArray[i].gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
            TweenAlpha.Begin(itemArray[i].gameObject, 0.1f, 1f);
            _soundManager.PlaySFX(en_effectSound.bubble);
            yield return new WaitForSeconds (0.2f);
        }

        yield return new WaitForSeconds(0.5f);
        // Random.Range with int bounds excludes the upper bound, so the free roll takes 1 to 5
        // slow steps.
        StartCoroutine(PlayGamble(UnityEngine.Random.Range(1, 6)));
        yield return null;
    }

    /// <summary>
    /// Consumes inputList: it ends up empty, and its items come back in random order in a new list.
    /// </summary>
    List<E> ShuffleList<E>(List<E> inputList)
    {
        List<E> randomList = new List<E>();
        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
            randomList.Add(inputList[randomIndex]); //add it to the new, random list
            inputList.RemoveAt(randomIndex); //remove to avoid duplicates
        }

        return randomList; //return the new random list
    }

    public void InitGamble()
    {
        buttonGroup.gameObject.SetActive(false);
        _itemList = new List<BossKillCompensationItem>();
        _GetItemList = new List<BossKillCompensationItem>();
        int day = Singleton<StageController>.GetInstance.currentDay;
        int minGold = day + 5;
        int maxGold = (1 * day) + 25;

        for (int i = 0; i < itemArray.Length; i++)
        {
            // min is day+5 and max is day+25, so the spread is always 20 and 20*0.2 gives
            // Range(0,5). Each count is therefore min plus 0, 5, 10, 15 or 20; day 10 gives counts
            // from 15 to 35.
            itemArray[i].itemCount = (UnityEngine.Random.Range(0, (int)((maxGold - minGold) * 0.2f) + 1) * 5) + minGold;
            itemArray[i].label_itemCount.text = itemArray[i].itemCount.ToIntString();

            _itemList.Add(itemArray[i]);
        }

        // Lights the first slot's marker as the roulette's starting position.
        _itemList[0].item_get.gameObject.SetActive(true);
    }

    BigNumber MakeCompensationGold(int compensationLevel)
    {
        BigNumber baseNum = 2;
        BigNumber stageBaseGold = Singleton<StageController>.GetInstance._stageInfo.GetBaseGold(Singleton<StageController>.GetInstance.currentDay);

        // Doubles with each level: level 3 gives 8 times the day's base gold.
        return stageBaseGold * baseNum.Pow(compensationLevel);
    }
    BigNumber MakeCompensationZombieBrain(int compensationLevel)
    {
        // Grows linearly with level: day 12 at level 3 gives 36.
        return (BigNumber)Singleton<StageController>.GetInstance.currentDay * compensationLevel;
    }

    public IEnumerator PlayGamble(int numberOfRound)
    {
        // With one slot left there is nothing to spin, so that slot is awarded at once.
        if (_itemList.Count == 1)
        {
            yield return StartCoroutine(GetItem(_itemList[0]));
        }
        else
        {
            float currentDelay = 0;
            // The fast phase makes four laps over the remaining slots. The delay starts at
            // 0.1/count and grows by half that after each full lap; with 5 slots it goes 0.02,
            // 0.03, 0.04, then 0.05 seconds.
            float delay = 0.1f / _itemList.Count;
            currentDelay = delay;
            for (int i = 0; i < _itemList.Count * 4; i++)
            {
                _itemList[i % _itemList.Count].item_get.gameObject.SetActive(true);
                _soundManager.PlaySFX(en_effectSound.se_itemSlot_result);
                yield return new WaitForSeconds(currentDelay);
                _itemList[i % _itemList.Count].item_get.gameObject.SetActive(false);
                if (i != 0 && i % _itemList.Count == 0)
                {
                    currentDelay += delay / 2;
                }
            }
            currentDelay = 0.25f;

            // The slow phase restarts at index 0 with 0.25-second steps. The last step stays lit
            // and is awarded, so the prize is _itemList[(numberOfRound-1) % Count]; for example, 5
            // rounds over 3 slots lands on index 1.
            for (int i = 0; i < numberOfRound; i++)
            {
                _soundManager.PlaySFX(en_effectSound.se_itemSlot_result);
                _itemList[i % _itemList.Count].item_get.gameObject.SetActive(true);
                if (i != numberOfRound - 1)
                {
                    yield return new WaitForSeconds(currentDelay);
                    _itemList[i % _itemList.Count].item_get.gameObject.SetActive(false);
                }
                else
                {
                    yield return StartCoroutine(GetItem(_itemList[i % _itemList.Count]));
                }
            }
        }
        isGambling = false;
        // The bonus buttons stay only while unwon slots remain, and the price labels are refreshed
        // for the new won count.
        if (_itemList.Count <= 0)
            bonusButtonGroup.SetActive(false);
        else
        {
            bonusButtonGroup.SetActive(true);
            UpdateDiamond();
        }
        buttonGroup.gameObject.SetActive(true);
        // Started by name so the bonus handlers can stop it with StopCoroutine("CountDownTimer").
        StartCoroutine("CountDownTimer");
    }

    IEnumerator CountDownTimer()
    {
        countDown.gameObject.SetActive(true);
        // Each pass shows the value and then counts down. OnClickConfirm sets the value to 0, so
        // the loop ends within about two more one-second ticks.
        while (_downTime >= 0 && !isGambling)
        {
            SetTimer(_downTime);
            _downTime--;
            yield return new WaitForSeconds(1f);
        }

        yield return null;
        // However the loop ends, it saves the game and closes the dialog through DialogManager.
        Singleton<GameManager>.GetInstance.SaveCurrentData();
        Singleton<DialogManager>.GetInstance.BossKillDialog_Button_NO();
    }

    public IEnumerator GetItem(BossKillCompensationItem item)
    {
        item.item_get.gameObject.SetActive(true);
        TweenScale tw_scale = item.item_get.GetComponent<TweenScale>();
        tw_scale.ResetToBeginning();
        tw_scale.PlayForward();
        // The waits are given absolute end times built from Time.realtimeSinceStartup.
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + tw_scale.duration));

        item.highLight.SetActive(true);
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 0.1f));
        item.highLight.SetActive(false);

        // The reward is credited after the animation, and the slot then moves to _GetItemList,
        // which raises the next single-spin price.
        item.GiveCompensationItem();
        _GetItemList.Add(item);

        _itemList.Remove(item);
    }

    public void OnClickConfirm()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        if (!isGambling)
        {
            // Covers the popup to block further clicks and zeroes the timer so CountDownTimer ends
            // and closes it; during a roll the timer is left alone.
            touchBlack_front.SetActive(true);
            SetTimer(0);
        }
        _soundManager.bgmSource.UnPause();

        // The rating dialog is offered at most once per client version, because ratingVersion is
        // updated right after it is shown.
        if (ConfigGame.clientVersion != Singleton<StageController>.GetInstance.ratingVersion)
        {
            Singleton<DialogManager>.GetInstance.EnableAssess();
            Singleton<StageController>.GetInstance.ratingVersion = ConfigGame.clientVersion;
        }
    }

    public void OnClickBonus_One()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        if (!isGambling)
        {
            isGambling = true;
            // The countdown pauses during the purchase and the roll, and its time is put back to
            // the full 30 seconds.
            StopCoroutine("CountDownTimer");
            SetTimer(_countDownMax);
            // Same formula as the single-spin label in UpdateDiamond.
            BigNumber price = _bonusBasePrice + (((_GetItemList.Count) - 1) * 2);
            if (_player.diamond < price)
            {
                // isGambling stays true while the shop is open; OnDisableShopDialog clears it.
                EnableAskCashShop();
            }
            else
            {
                // After the first single spin, the buy-all button is hidden and the table padding
                // is dropped.
                button_bonus_all.SetActive(false);
                bonusButtonGroup.GetComponent<UITable>().padding = Vector2.zero;
                bonusButtonGroup.GetComponent<UITable>().repositionNow = true;
                _player.UseDiamond(price);
                UpdateDiamond();
                StartCoroutine(PlayGamble(UnityEngine.Random.Range(1, 6)));
            }
        }
    }

    public void OnClickBonus_all()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        if (!isGambling)
        {
            isGambling = true;
            StopCoroutine("CountDownTimer");
            SetTimer(_countDownMax);
            BigNumber price = _bonusAllPrice;
            if (_player.diamond < price)
            {
                EnableAskCashShop();
            }
            else
            {
                _player.UseDiamond(price);
                UpdateDiamond();
                // All remaining slots are awarded at once. The GetItem coroutines are not awaited,
                // so isGambling clears and the countdown restarts while their animations still
                // play.
                for (int i = 0; i < _itemList.Count; i++)
                {
                    StartCoroutine(GetItem(_itemList[i]));
                }
                isGambling = false;
                bonusButtonGroup.SetActive(false);
                UpdateDiamond();
                StartCoroutine("CountDownTimer");
            }
        }
    }

    void EnableAskCashShop()
    {
        CashShop shop = Singleton<DialogManager>.GetInstance.EnableDialogShop();
        // Subscribes to the shop's close event; the handler unsubscribes itself, so one close
        // triggers exactly one resume.
        shop.ActiveDisable += OnDisableShopDialog;
    }

    public void OnDisableShopDialog(CashShop shop)
    {
        Singleton<DialogManager>.GetInstance.DisableDialogShop();

        shop.ActiveDisable -= OnDisableShopDialog;
        isGambling = false;
        UpdateDiamond();
        // _downTime was reset to the full count before the shop opened, so the countdown restarts
        // from 30.
        StartCoroutine("CountDownTimer");
    }

    void SetTimer(int time)
    {
        _downTime = time;
        _timerString.Length = 0;
        _timerString.Append("00:");
        // Produces MM:SS-style text with two-digit seconds, so 5 becomes 00:05 and 30 becomes
        // 00:30.
        _timerString.Append(string.Format("{0:00.#}", _downTime));
        countDown.text = _timerString.ToString();
    }
}
