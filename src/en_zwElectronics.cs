/// <summary>
/// Five electronics bits in a byte; All, 0x1F, sets every one.
/// </summary>
[System.Flags]
public enum en_zwElectronics : byte
{
     None           = 0
   , Cleaner        = 1<< 0
   , Laptop         = 1<< 1
   , Refrigerator   = 1<< 2
   , Smartphone     = 1<< 3
   , TV             = 1<< 4
   , All            = Cleaner | Laptop | Refrigerator | Smartphone | TV
}
