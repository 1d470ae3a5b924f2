/// <summary>
/// One bit per item of clothing; All is the five bits, 0x1F, in a byte.
/// </summary>
[System.Flags]
public enum en_zwCloths : byte
{
     None           = 0
   , Cap            = 1<< 0
   , Jeans          = 1<< 1
   , Tshirt         = 1<< 2
   , Tuxedo         = 1<< 3
   , Underwear      = 1<< 4
   , All            = Cap | Jeans | Tshirt | Tuxedo | Underwear
}
