/// <summary>
/// One bit per medicine, five in a byte; All combines them as 0x1F.
/// </summary>
[System.Flags]
public enum en_zwMedicines : byte
{
     None           = 0
   , Band           = 1<< 0
   , Injection      = 1<< 1
   , Ointment       = 1<< 2
   , Pill           = 1<< 3
   , TransfusionPack = 1<< 4
   , All            = Band | Injection | Ointment | Pill | TransfusionPack
}
