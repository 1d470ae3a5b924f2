/// <summary>
/// Each food takes one bit of a byte; All equals 0x1F, None 0.
/// </summary>
[System.Flags]
public enum en_zwFoods : byte
{
     None           = 0
   , CannedFood     = 1<< 0
   , Chicken        = 1<< 1
   , Coke           = 1<< 2
   , Curry          = 1<< 3
   , Pizza          = 1<< 4
   , All            = CannedFood | Chicken | Coke | Curry | Pizza
}
