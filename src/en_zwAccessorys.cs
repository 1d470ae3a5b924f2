/// <summary>
/// One bit per accessory, six in all, so a byte holds the set; All is 0x3F.
/// </summary>
[System.Flags]
public enum en_zwAccessorys : byte
{
     None           = 0
   , Bag            = 1<< 0
   , CoupleRing     = 1<< 1
   , Earring        = 1<< 2
   , Headsets       = 1<< 3
   , Wallet         = 1<< 4
   , Watch          = 1<< 5
   , All            = Bag | CoupleRing | Earring | Headsets | Wallet | Watch
}
