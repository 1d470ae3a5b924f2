/*
 * Plays and rewinds a diamond reward animation made of NGUI tweens on an effect object and its
 * icon. ResetEffect stops iTween motion on the effect and its children, rewinds every tween and
 * hides the effect, so PlayEffect can run again from the first frame.
 */
using UnityEngine;

public class AchievementsDiaEffectControl : MonoBehaviour
{
    public GameObject diaEffect;
    public TweenScale diaEffectScale;
    public TweenAlpha diaEffectAlpha;
    public TweenRotation diaEffectRotation;
    public TweenPosition diaIconPosition;
    public TweenScale diaIconScale;

    public void PlayEffect()
    {
        diaEffect.SetActive(true);
        diaEffectScale.PlayForward();
        diaEffectAlpha.PlayForward();
        diaEffectRotation.PlayForward();
        diaIconPosition.PlayForward();
        diaIconScale.PlayForward();
    }

    public void ResetEffect()
    {
        iTween.Stop(diaEffect, true);
        diaEffectScale.ResetToBeginning();
        diaEffectAlpha.ResetToBeginning();
        diaEffectRotation.ResetToBeginning();
        diaIconPosition.ResetToBeginning();
        diaIconScale.ResetToBeginning();
        // The effect is hidden only after every tween is rewound.
        diaEffect.SetActive(false);
    }
}
