/// <summary>
/// Bit flags for thirteen en_boxerZombie variants, one bit each from 1&lt;&lt;0 to 1&lt;&lt;12, so
/// any set of them fits in one value combined with |.
/// </summary>
[System.Flags]
public enum en_boxerZombie
{
     /// <summary>
     /// None has no bit set, and All sets the low thirteen bits, value 8191.
     /// </summary>
     None           = 0
   , zombie01       = 1<< 0
   , zombie02       = 1<< 1
   , zombie03       = 1<< 2
   , zombie04       = 1<< 3
   , zombie05       = 1<< 4
   , zombie06       = 1<< 5
   , zombie07       = 1<< 6
   , zombie08       = 1<< 7
   , zombie09       = 1<< 8
   , zombie10       = 1<< 9
   , zombie11       = 1<<10
   , zombie12       = 1<<11
   , zombie13       = 1<<12  
   , All            = zombie01 | zombie02 | zombie03 | zombie04 | zombie05 | zombie06 | zombie07 | zombie08 | zombie09 | zombie10 | zombie11 | zombie12 | zombie13
}
