/*
 * Popup for a newly unlocked gunner. The caller sets the gunner with SetGunner before enabling the
 * popup. OnEnable then sets the localization key and a fixed icon sprite for that gunner, and the
 * OK button hides the popup.
 */
using UnityEngine;

public class GunnerUnlocked : MonoBehaviour
{
    [ReadOnly]
    public en_gunners gunner;
    public UILocalize nickName;
    public UISprite gunnerIcon;


    public void SetGunner(en_gunners gunner)
    {
        this.gunner = gunner;
    }

    void OnEnable()
    {
        // Each case sets its own sprite name with no grade suffix. Any value not listed leaves the
        // previous key and icon.
        switch (gunner)
        {
            case en_gunners.DoctorDan:
                nickName.key = "doctordan";
                gunnerIcon.spriteName = "icon_character5";
                break;
            case en_gunners.LumberjackLarry:
                nickName.key = "lumberjack";
                gunnerIcon.spriteName = "icon_character2";
                break;
            case en_gunners.FamerPhil:
                nickName.key = "famerphil";
                gunnerIcon.spriteName = "icon_character1";
                break;
            case en_gunners.CheerleaderChelsey:
                nickName.key = "cheerleader";
                gunnerIcon.spriteName = "icon_character3";
                break;
            case en_gunners.BabyBen:
                nickName.key = "babyben";
                gunnerIcon.spriteName = "icon_character4";
                break;
            default:
                break;
        }
    }

    public void OnClickButton_OK()
    {
        gameObject.SetActive(false);
    }
}
