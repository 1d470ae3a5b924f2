/*
 * Gunner tab icon component: it defines a six-value enum for the icon types and exposes one public
 * field per type. OnClickGunnnerIcon branches on the type it is given, but every branch is empty,
 * so a call changes no state.
 */
using UnityEngine;

public class TabUIChracter : MonoBehaviour {
    public enum en_gunnerTabIconType
    {
        zombieSlicer,
        FamerPhil,
        LumberjackLarry,
        CheerleaderChelsey,
        BabyBen,
        DoctorDan
    }

    /// <summary>
    /// This field has no initializer, so it takes the enum's default, the first member,
    /// zombieSlicer. The other fields start at their matching member.
    /// </summary>
    public en_gunnerTabIconType zombieSlicer;
    public en_gunnerTabIconType FamerPhil = en_gunnerTabIconType.FamerPhil;
    public en_gunnerTabIconType LumberjackLarry = en_gunnerTabIconType.LumberjackLarry;
    public en_gunnerTabIconType CheerleaderChelsey = en_gunnerTabIconType.CheerleaderChelsey;
    public en_gunnerTabIconType BabyBen = en_gunnerTabIconType.BabyBen;
    public en_gunnerTabIconType DoctorDan = en_gunnerTabIconType.DoctorDan;

    public void OnClickGunnnerIcon(en_gunnerTabIconType gunnerType)
    {
        switch (gunnerType)
        {
            case en_gunnerTabIconType.zombieSlicer:
                break;
            case en_gunnerTabIconType.FamerPhil:
                break;
            case en_gunnerTabIconType.LumberjackLarry:
                break;
            case en_gunnerTabIconType.CheerleaderChelsey:
                break;
            case en_gunnerTabIconType.BabyBen:
                break;
            case en_gunnerTabIconType.DoctorDan:
                break;

        }
    }
}
