/// <summary>The six statue pieces, in the order of TopUIController's goldZombiePiece array.</summary>
[System.Flags]
public enum en_goldZombie : byte
{
     None           = 0
   , Stand          = 1<< 0
   , Arms           = 1<< 1
   , Body           = 1<< 2
   , Face           = 1<< 3
   , Eyes           = 1<< 4
   , Brain          = 1<< 5
   , All            = Stand | Arms | Body | Face | Eyes | Brain
}
