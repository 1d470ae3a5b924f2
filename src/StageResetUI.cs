/*
 * Plays the day-restart overlay. ShowRestartDay picks a random tip and starts a coroutine that
 * fades in the background, the tip, the top background and the zombie in turn; a separate timer
 * shows the restart effect after three seconds. HideRestDay fades out and deactivates these. All
 * waits come from the tween durations.
 */
using UnityEngine;
using System.Collections;


public class StageResetUI : Singleton<StageResetUI>
{
    public TweenAlpha tweenAlphaBG;
    public GameObject zombie;
    public GameObject restartEffect;
    public GameObject topBG;
    public GameObject resetTIP;
    public UILabel resetTIP_label;

    private TweenAlpha topBG_alpha;
    private readonly int tipCount = 25;

    void Awake()
    {
        topBG_alpha = topBG.GetComponent<TweenAlpha>();
    }

    public void ShowRestartDay()
    {
        // Integer Random.Range excludes its maximum, so the keys run from die_tip0 to die_tip24.
        resetTIP_label.text = Localization.Get("die_tip" + Random.Range(0, tipCount));

        StartCoroutine(StartRestartDay());
        // This timer runs independently of the coroutine, so long tween durations can make the
        // effect appear before the zombie.
        Invoke("ShowEffect", 3);
    }

    public IEnumerator StartRestartDay()
    {
        yield return new WaitForSeconds(tweenAlphaBG.duration);

        tweenAlphaBG.gameObject.SetActive(true);

        //--- 메인 컨트롤러 탭 바의 탭을 초기화 한다. (이동중이었으면 정지)
        Singleton<BottomUIController>.GetInstance.ResetTab();

        tweenAlphaBG.ResetToBeginning();
        tweenAlphaBG.from = 0f;
        tweenAlphaBG.to = 1f;
        tweenAlphaBG.PlayForward();

        yield return new WaitForSeconds(tweenAlphaBG.duration);

        TweenAlpha.Begin(resetTIP, tweenAlphaBG.duration, 1f);

        topBG.SetActive(true);
        yield return null;


        zombie.SetActive(true);
        topBG_alpha.ResetToBeginning();
        topBG_alpha.PlayForward();
    }

    public void ShowEffect()
    {
        restartEffect.gameObject.SetActive(true);
    }

    public IEnumerator HideRestDay()
    {
        topBG_alpha.PlayReverse();

        TweenAlpha.Begin(resetTIP, tweenAlphaBG.duration, 0f);

        yield return new WaitForSeconds(topBG_alpha.duration + 0.1f);

        zombie.SetActive(false);
        tweenAlphaBG.gameObject.SetActive(false);
        restartEffect.gameObject.SetActive(false);

        topBG_alpha.PlayForward();

        yield return new WaitForSeconds(topBG_alpha.duration + 0.1f);

        topBG.SetActive(false);
    }

}
