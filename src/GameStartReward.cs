/*
 * Pays gold for time spent away from the game: RewardProc measures the time since the saved exit,
 * skips the reward under ten minutes, and otherwise shows a dialog with gold based on the current
 * day's base gold. The dialog is processed automatically after three real seconds if it is still
 * open. CompleteReward then pays the amount, doubled on request, and marks the reward used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BigNumbers;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameStartReward : MonoBehaviour
{
    public bool isRewardUse;
    public BigNumber  rewardGold;

    private double lastTime;

    void Awake()
    {
        isRewardUse = false;

        rewardGold = 0;

        lastTime = Time.realtimeSinceStartup;
    }

    public void RewardProc()
    {
        // Under 600 seconds away, or with no recorded exit time, the reward is marked used without
        // showing a dialog.
        if (IsMinimumBounusTime(GetRewardTime()))
        {
            isRewardUse = true;
            return;
        }
        
        rewardGold = GetBonusGold(GetRewardTime(), Singleton<StageController>.GetInstance.currentDay);

        if (Singleton<Player>.GetInstance.zwCount.ContainsKey(en_zwAccessorys.Headsets.ToString()))
        {
            var count = Singleton<Player>.GetInstance.zwCount[en_zwAccessorys.Headsets.ToString()];
            // Each Headsets adds 50%, so one gives 1.5 times the gold.
            rewardGold = rewardGold*(1+0.5f*count);
        }

        Singleton<DialogManager>.GetInstance.BackPressDialog();
        Singleton<DialogManager>.GetInstance.EnableBonusGold(Singleton<GameUtil>.GetInstance.GetNumberFormat(rewardGold));  
        StartCoroutine(AutoClose());
    }

    IEnumerator AutoClose()
    {
        // If the dialog is still open after three seconds of real time, ProcBonusGold is called on
        // it.
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 3));
        if (Singleton<DialogManager>.GetInstance.dialog_bonusGold.activeInHierarchy)
        {
            Singleton<DialogManager>.GetInstance.ProcBonusGold();
        }
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 3));
    }

    private bool IsMinimumBounusTime(double second)
    {
        double standardTime = 600;

        if (second < standardTime) return true;
        return false;
    }

    private double GetRewardTime()
    {
        long outTimeTick = Singleton<Player>.GetInstance.gameExitTime;
        long nowTimeTick = DateTime.Now.Ticks;
        long timeDiffTick = nowTimeTick - outTimeTick;

        // A zero exit time means no saved exit; returning 0 falls under the minimum and skips the
        // reward.
        if (outTimeTick == 0)
        {
            return outTimeTick;
        }

        TimeSpan elapsedTime = new TimeSpan(timeDiffTick);
        double elapsedSec = elapsedTime.TotalSeconds;

        // Time away counts for at most three hours.
        if (elapsedSec > 10800)
        {
            elapsedSec = 10800;
        }

        return elapsedSec;
    }

    public BigNumber GetBonusGold(double rewardSecond, int day)
    {
        BigNumber gold = Singleton<StageController>.GetInstance._stageInfo.GetBaseGold(Singleton<StageController>.GetInstance.currentDay);
        // Pays 100 times the base gold per hour; base gold 36 gives 1 per second, so the
        // three-hour cap pays 10800.
        BigNumber goldPerSecond = (gold * 100) / 3600;

        BigNumber bonusGold = rewardSecond * goldPerSecond;

        return bonusGold;
    }

    public void CompleteReward(bool isDuble)
    {
        if (isDuble) rewardGold *= 2;
        

        Player.GetInstance.AddGold(rewardGold.ToIntString());
        isRewardUse = true;
    }
}
