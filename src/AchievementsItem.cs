/*
 * Drives one achievement row. It holds the counts given by InitCounts, shows progress toward the
 * current phase's target and handles claiming the diamond reward. The lifetime total minus the
 * summed targets of finished phases gives the progress within the current phase. OnReceiveButton
 * pays the reward, advances the phase, pushes the new state to the shared AchievementsManager and
 * redraws. It keeps the manager's isGetDiaAnim flag set for two real-time seconds.
 */
using System.Collections;
using UnityEngine;

public class AchievementsItem : MonoBehaviour
{
    public UILabel lb_progressText;
    public UILabel lb_dia;
    public UISlider _progressSlider;
    public GameObject receiveDiaGroup;
    public GameObject receiveDiaBG;
    public GameObject receiveDiaScale;
    public GameObject receiveDiamond;
    public Color[] successColor;

    public en_achievememtId achievementType;
    public BigNumbers.BigNumber totalCount;
    public int currentPhase;
    public BigNumbers.BigNumber currentMax;
    public int diaNum;

    AchievementsManager achieveManagerCompo;
    GameUtil utilCompo;

    BigNumbers.BigNumber part;
    BigNumbers.BigNumber sum;
    int times;


    float curInt;
    float maxInt;

    BigNumbers.BigNumber beforeMax = 0;

    void Awake()
    {
        // Both references come from Awake, so UpdateUI and OnReceiveButton fail if they are called
        // before this object has woken.
        achieveManagerCompo = Singleton<AchievementsManager>.GetInstance;
        utilCompo = Singleton<GameUtil>.GetInstance;
    }

    public void InitCounts(BigNumbers.BigNumber _totalCount, int _currentPhase, BigNumbers.BigNumber _currentMax, int _diaNum)//초기화
    {
        totalCount = _totalCount.ToIntString();
        currentPhase = _currentPhase;
        currentMax = _currentMax;
        diaNum = _diaNum;
    }

    public void UpdateUI()
    {
        // In phase 3 this subtracts the targets of phases 1 and 2. With targets 40 and 80 and a
        // total of 150, the slider shows 30 toward the current target.
        beforeMax = achieveManagerCompo.dataCompo.GetBeforeMaxTotal(achievementType, currentPhase - 1);
        SetProgress(totalCount - beforeMax, currentMax);
    }

    public void SuccessUpdateUI()
    {
        // Index 1 marks the claimable look and index 0 marks the look after claiming, so
        // successColor needs at least two entries.
        GetComponent<UISprite>().color = successColor[1];
        receiveDiaScale.GetComponent<UISprite>().alpha = 1f;
        receiveDiaGroup.GetComponent<UIWidget>().alpha = 1f;
        receiveDiaBG.GetComponent<UISprite>().alpha = 1f;
    }

    private void SetProgress(BigNumbers.BigNumber currentVal, BigNumbers.BigNumber maxVal)
    {
        // Targets under 100 give an exact ratio. Larger targets snap to 5% steps: the loop counts
        // how many 5% slices the value covers, and any positive value adds one more step. For a
        // target of 200 the slice is 10, and a value of 27 covers 10 and 20 but not 30. That gives
        // 2 steps, plus 1, so the slider shows 0.15.
        if (maxVal < 100)
        {
            curInt = System.Convert.ToSingle(currentVal.ToIntString());
            maxInt = System.Convert.ToSingle(maxVal.ToIntString());
            _progressSlider.value =  curInt / maxInt;
        }
        else
        {
            part = maxVal * 0.05f;
            sum = 0;
            times = 0;
            do
            {
                sum += part;
                if (currentVal >= sum)
                    times++;
                else
                    break;
            }
            while (true);

            if (currentVal > 0)
                times++;

            _progressSlider.value = 0.05f * times;
        }

        lb_progressText.text = utilCompo.GetNumberFormat(currentVal) + "/" + utilCompo.GetNumberFormat(maxVal);
    }

    void SetDiaLabel()//다이아 양 라벨 텍스트
    {
        lb_dia.text = diaNum.ToString();
    }


    public void OnReceiveButton()
    {
        Singleton<SoundManager>.GetInstance.PlaySFX(en_effectSound.getItem);
        achieveManagerCompo.isGetDiaAnim = true;
        receiveDiaBG.GetComponent<BoxCollider>().enabled = false;
        achieveManagerCompo.DiaEffectStart(receiveDiaScale.transform);
        receiveDiaGroup.GetComponent<UIWidget>().alpha = 0;//finish
        GetComponent<UISprite>().color = successColor[0];
        Singleton<Player>.GetInstance.AddDiamond(diaNum);
        // The phase is raised before the manager is updated, so the manager stores the next phase
        // and UpdateUI measures against the new phase's earlier targets.
        currentPhase += 1;
        achieveManagerCompo.UpdateAchievDict(achievementType, totalCount, currentPhase);
        achieveManagerCompo.InitAchieveItem(achievementType);
        UpdateUI();
        achieveManagerCompo.SetIconColor(false);
        achieveManagerCompo.CheckCompleteAchieveAll();
        achieveManagerCompo.UpdateScoreLabel();
        receiveDiamond.transform.localPosition = receiveDiamond.GetComponent<TweenPosition>().from;
        receiveDiaBG.GetComponent<BoxCollider>().enabled = true;
        StartCoroutine(ReceiveAnim());
    }

    IEnumerator ReceiveAnim()
    {
        // The wait is given as an end time two seconds ahead of realtimeSinceStartup, not as a
        // length.
        yield return StartCoroutine(GameUtil.WaitForRealSeconds(Time.realtimeSinceStartup + 2f));
        achieveManagerCompo.isGetDiaAnim = false;
    }
}
