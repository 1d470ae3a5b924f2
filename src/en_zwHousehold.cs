/// <summary>
/// Five household items, one bit each; All is 0x1F, None is 0.
/// </summary>
[System.Flags]
public enum en_zwHousehold : byte
{
     None           = 0
   , Battery        = 1<< 0
   , Flash          = 1<< 1
   , Lighter        = 1<< 2
   , Lotion         = 1<< 3
   , ToothbrushAndToothpaste = 1<< 4
   , All            = Battery | Flash | Lighter | Lotion | ToothbrushAndToothpaste
}
